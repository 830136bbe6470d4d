/*
 * Shows a read-only grid of stored notice messages for one chosen day, read from a per-date XML
 * file in a folder built from the current service and trader account. On load it sets a
 * message-client identity, subscribes and connects, applies styling, builds the three-column view
 * table and grid layout, then loads today's file. The search button reloads the grid for the
 * picker's date. InitView must run before InitViewData, because the columns it creates are the
 * template every reload copies. Incoming messages are handed to the UI thread with BeginInvoke
 * before they reach MsgResponse.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using HolyskyComm;
using HolyskyComm.message;
using HolyskyComm.library;

namespace MemberRiskClient
{
    public class NoticeMsgHisForm : Form, IFormSetting, IMessageDeal
    {
        private IContainer components = null;
        private DataGridView view_main;
        private Panel p_main;
        private Panel p_tool;
        private Button b_search;
        private DateTimePicker dtp_date;
        private Label l_date;

        /// <summary>
        /// Holds only the column schema; rows are never added here, and each reload binds a fresh
        /// copy instead.
        /// </summary>
        private DataTable m_dtViewTable = new DataTable("noticeinfo");
        private DataTable m_dtDataTable = new DataTable();
        private HSMessageClient m_oMessageClient = new HSMessageClient();
        /// <summary>
        /// Built in Load from ToString plus the window handle, so each open window of this form
        /// gets its own identity.
        /// </summary>
        private String m_szIdentity = String.Empty;
        /// <summary>
        /// Folder of per-day XML files; it is set in Load before the first InitViewData call.
        /// </summary>
        private String m_szFilePath = String.Empty;

        public NoticeMsgHisForm()
        {
            InitializeComponent();
        }

        private void NoticeMsgHisForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPreview is true in InitializeComponent, so the form sees key presses before the
            // focused control, and character code 27 closes it.
            if (e.KeyChar == 27)
            {
                this.Close();
            }
        }

        private void NoticeMsgHisForm_Load(object sender, EventArgs e)
        {
            try
            {
                m_szIdentity = this.ToString() + "_" + this.Handle;
                m_oMessageClient.Identity = m_szIdentity;
                m_oMessageClient.MessageReceived += new EventHandler<MessageEventArgs>(Message_MessageReceived);
                m_oMessageClient.Connect(HSMessageServer.ServerSite);
                this.SetLanguage();
                this.SetFormStyle();
                m_szFilePath = String.Format(@"{0}\userconfig\{1}_{2}\{3}\servicemsg", GlobalInfo.g_szDomainPath, GlobalInfo.g_oCurSelService.m_szName,
                                  GlobalInfo.g_oCurSelService.m_lId, GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount);
                this.InitView();
                this.InitViewData(DateTime.Now.ToString("yyyyMMdd"));
            }
            catch (Exception ex)
            {
                // Any load failure disposes the client and logs the error; the form still opens,
                // possibly without columns or data.
                if (m_oMessageClient != null)
                {
                    m_oMessageClient.Dispose();
                }
                Program.g_HSLog.Write(ex);
            }
        }

        private void NoticeMsgHisForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_oMessageClient != null)
            {
                m_oMessageClient.Dispose();
            }
        }

        private void InitView()
        {
            try
            {
                // Recreated so it holds exactly these three untyped columns, which makes every
                // value a string.
                m_dtViewTable = new DataTable("noticeinfo");

                m_dtViewTable.Columns.Add(MyKeys.NoticeMsg_title);
                m_dtViewTable.Columns.Add(MyKeys.NoticeMsg_descript);
                m_dtViewTable.Columns.Add(MyKeys.NoticeMsg_time);
                // Binding auto-generates grid columns named after the table columns, which the
                // lines below index by name.
                view_main.DataSource = m_dtViewTable;

                view_main.Columns[MyKeys.NoticeMsg_title].HeaderText = "类型";
                view_main.Columns[MyKeys.NoticeMsg_descript].HeaderText = "内容";
                view_main.Columns[MyKeys.NoticeMsg_time].HeaderText = "时间";
                view_main.Columns[MyKeys.NoticeMsg_title].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                view_main.Columns[MyKeys.NoticeMsg_title].Width = 150;
                view_main.Columns[MyKeys.NoticeMsg_time].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                view_main.Columns[MyKeys.NoticeMsg_time].Width = 150;
                view_main.Columns[MyKeys.NoticeMsg_descript].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                view_main.Columns[MyKeys.NoticeMsg_descript].MinimumWidth = 200;

                view_main.Columns[MyKeys.NoticeMsg_title].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                view_main.Columns[MyKeys.NoticeMsg_descript].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.NoticeMsg_time].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                // Programmatic mode means header clicks do not re-sort; the order comes from the
                // Select in InitViewData.
                view_main.Columns[MyKeys.NoticeMsg_title].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.NoticeMsg_descript].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.NoticeMsg_time].SortMode = DataGridViewColumnSortMode.Programmatic;
                // Mono drops auto-generated columns when DataSource changes; kept, InitViewData's
                // table reuses them by name with their headers and widths.
                MyDataGridView.KeepColumns(view_main);
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void InitViewData(String filename)
        {
            try
            {
                // Copy then Clear gives an empty table with the same column names, so the bound
                // grid keeps its configured columns.
                DataTable dtSource = m_dtViewTable.Copy();
                dtSource.Rows.Clear();
                // The argument is a yyyyMMdd string, so the file read is <folder>\yyyyMMdd.xml; if
                // it does not exist, the grid gets an empty table.
                filename = String.Format("{0}\\{1}.xml", m_szFilePath, filename);
                if (System.IO.File.Exists(filename))
                {
                    DataTable dtTemplate = m_dtViewTable.Copy();
                    dtTemplate.ReadXml(filename);
                    if (dtTemplate != null && dtTemplate.Columns.Count > 0)
                    {
                        // "1=1" matches every row; the time column holds strings, so the
                        // descending sort is textual and puts the newest first only when times
                        // share one fixed-width format.
                        DataRow[] drsRes = dtTemplate.Select("1=1", String.Format("{0} desc", MyKeys.NoticeMsg_time));
                        foreach (DataRow dr in drsRes)
                        {
                            // Only the three named fields are copied, so the bound table keeps
                            // exactly the view's columns.
                            DataRow tdr = dtSource.NewRow();
                            tdr[MyKeys.NoticeMsg_title] = dr[MyKeys.NoticeMsg_title];
                            tdr[MyKeys.NoticeMsg_descript] = dr[MyKeys.NoticeMsg_descript];
                            tdr[MyKeys.NoticeMsg_time] = dr[MyKeys.NoticeMsg_time];
                            dtSource.Rows.Add(tdr);
                        }
                    }
                }
                // Rebinding runs even when no file was found, clearing the previous day's rows; on
                // an exception the old rows stay.
                view_main.DataSource = dtSource;
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        public void SetLanguage()
        {
        }

        public void SetFormStyle()
        {
            // DoubleBuffered is protected on DataGridView, so it is set through reflection to cut
            // redraw flicker.
            view_main.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view_main, true, null);

            view_main.BackColor = GlobalInfo.g_cVistaFormColor;
            this.Icon = Program.g_Picture.GetIcon("mainicon");

            // Skin colours and font replace the designer defaults; this runs in Load, after
            // InitializeComponent.
            this.SetGridViewStytle();
        }

        private void SetGridViewStytle()
        {
            view_main.BackgroundColor = GlobalInfo.g_cDataGridViewSkin.m_cBackgroundColor;
            view_main.AlternatingRowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cAlternatingRowsBackColor;
            view_main.GridColor = GlobalInfo.g_cDataGridViewSkin.m_cGridColor;
            view_main.RowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cRowsDefaultBackColor;
            view_main.RowsDefaultCellStyle.SelectionBackColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsBackColor;
            view_main.RowsDefaultCellStyle.SelectionForeColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsForeColor;
            view_main.RowsDefaultCellStyle.Font = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont;
            view_main.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            view_main.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            view_main.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            view_main.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        }

        public void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                // The as-cast yields null when Annex is not an HSMessageStruct, and that null is
                // still forwarded.
                HSMessageStruct msg = e.Message.Annex as HSMessageStruct;
                GlobalInfo.Del_MessageResponse d_messageresponse = new GlobalInfo.Del_MessageResponse(MsgResponse);
                // BeginInvoke queues MsgResponse on the UI thread and returns at once; it needs
                // the window handle to exist, and any exception is logged.
                this.BeginInvoke(d_messageresponse, new Object[] { msg });
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        public void MsgResponse(HSMessageStruct msg)
        {
            try
            {
                int id = msg.MsgId;
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void b_search_Click(object sender, EventArgs e)
        {
            // Uses the same yyyyMMdd format as Load, so both look up the same file name for a
            // given day.
            InitViewData(dtp_date.Value.ToString("yyyyMMdd"));
        }

        /// <summary>
        /// Only designer components are released here; the message client is disposed in
        /// FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// p_tool is added to p_main after view_main, so it is docked first at the top with a
        /// height of 40, and the Fill grid takes the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NoticeMsgHisForm));
            this.view_main = new DataGridView();
            this.p_main = new Panel();
            this.p_tool = new Panel();
            this.b_search = new Button();
            this.dtp_date = new DateTimePicker();
            this.l_date = new Label();
            ((ISupportInitialize)(this.view_main)).BeginInit();
            this.p_main.SuspendLayout();
            this.p_tool.SuspendLayout();
            this.SuspendLayout();
            // 
            // view_main
            // 
            this.view_main.AllowUserToAddRows = false;
            this.view_main.AllowUserToDeleteRows = false;
            this.view_main.AllowUserToOrderColumns = true;
            this.view_main.AllowUserToResizeColumns = false;
            this.view_main.AllowUserToResizeRows = false;
            this.view_main.BackgroundColor = SystemColors.Window;
            this.view_main.BorderStyle = BorderStyle.None;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.view_main.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.view_main.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.view_main.Dock = DockStyle.Fill;
            this.view_main.Location = new Point(0, 40);
            this.view_main.Margin = new Padding(0);
            this.view_main.MultiSelect = false;
            this.view_main.Name = "view_main";
            this.view_main.ReadOnly = true;
            this.view_main.RowHeadersVisible = false;
            this.view_main.RowHeadersWidth = 20;
            rowsCellStyle.SelectionBackColor = SystemColors.GradientActiveCaption;
            rowsCellStyle.SelectionForeColor = Color.Black;
            this.view_main.RowsDefaultCellStyle = rowsCellStyle;
            this.view_main.RowTemplate.Height = 23;
            this.view_main.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.view_main.Size = new Size(759, 387);
            this.view_main.TabIndex = 0;
            // 
            // p_main
            // 
            this.p_main.BackColor = SystemColors.Control;
            this.p_main.Controls.Add(this.view_main);
            this.p_main.Controls.Add(this.p_tool);
            this.p_main.Dock = DockStyle.Fill;
            this.p_main.Location = new Point(0, 0);
            this.p_main.Name = "p_main";
            this.p_main.Size = new Size(759, 427);
            this.p_main.TabIndex = 2;
            // 
            // p_tool
            // 
            this.p_tool.BackColor = SystemColors.Control;
            this.p_tool.Controls.Add(this.b_search);
            this.p_tool.Controls.Add(this.dtp_date);
            this.p_tool.Controls.Add(this.l_date);
            this.p_tool.Dock = DockStyle.Top;
            this.p_tool.Location = new Point(0, 0);
            this.p_tool.Margin = new Padding(0);
            this.p_tool.Name = "p_tool";
            this.p_tool.Size = new Size(759, 40);
            this.p_tool.TabIndex = 1;
            // 
            // b_search
            // 
            this.b_search.Location = new Point(192, 5);
            this.b_search.Name = "b_search";
            this.b_search.Size = new Size(70, 27);
            this.b_search.TabIndex = 2;
            this.b_search.Text = "查询";
            this.b_search.UseVisualStyleBackColor = true;
            this.b_search.Click += new EventHandler(this.b_search_Click);
            // 
            // dtp_date
            // 
            this.dtp_date.CustomFormat = "yyyy-MM-dd";
            this.dtp_date.Format = DateTimePickerFormat.Custom;
            this.dtp_date.Location = new Point(61, 9);
            this.dtp_date.Name = "dtp_date";
            this.dtp_date.Size = new Size(102, 21);
            this.dtp_date.TabIndex = 1;
            // 
            // l_date
            // 
            this.l_date.AutoSize = true;
            this.l_date.ForeColor = Color.DimGray;
            this.l_date.Location = new Point(29, 12);
            this.l_date.Name = "l_date";
            this.l_date.Size = new Size(29, 12);
            this.l_date.TabIndex = 0;
            this.l_date.Text = "日期";
            // 
            // NoticeMsgHisForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(759, 427);
            this.Controls.Add(this.p_main);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(466, 427);
            this.Name = "NoticeMsgHisForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "通知消息历史记录";
            this.Load += new EventHandler(this.NoticeMsgHisForm_Load);
            this.KeyPress += new KeyPressEventHandler(this.NoticeMsgHisForm_KeyPress);
            this.FormClosing += new FormClosingEventHandler(this.NoticeMsgHisForm_FormClosing);
            ((ISupportInitialize)(this.view_main)).EndInit();
            this.p_main.ResumeLayout(false);
            this.p_tool.ResumeLayout(false);
            this.p_tool.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
