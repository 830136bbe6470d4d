/*
 * Shows a paged grid of online login accounts reported by a business service, and polls that
 * service on a timer while monitoring is on. On load the form connects its own message client
 * under an identity built from its window handle, then subscribes to the online-account post key.
 * Starting monitoring sends a filter request and keeps that filter in m_dirCondition. Each
 * online-account reply is marshalled to the UI thread, drawn by InitViewData, and restarts
 * timer_monitor. The timer's tick resends the same filter and stops the timer. Paging edits that
 * shared filter, so later polls ask for the new page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using HolyskyComm.library;
using HolyskyComm.message;
using HolyskyComm.tool;

namespace MemberRiskClient
{
    public class OnLineAccountForm : DockForm.DockContent, IFormSetting, IMessageDeal
    {
        /// <summary>
        /// Last raw result table from the service. The getter rebuilds an empty six-column table
        /// whenever this is null or has no columns, so setting it to null, as starting monitoring
        /// does, resets it.
        /// </summary>
        private DataTable m_dtDataTable;

        private DataTable DataTable
        {
            get
            {
                if (m_dtDataTable != null && m_dtDataTable.Columns.Count > 0)
                {
                    return m_dtDataTable;
                }
                m_dtDataTable = new DataTable();
                m_dtDataTable.Columns.Add(MyKeys.OnLineAccount_account);
                m_dtDataTable.Columns.Add(MyKeys.OnLineAccount_name);
                m_dtDataTable.Columns.Add(MyKeys.OnLineAccount_accounttype);
                m_dtDataTable.Columns.Add(MyKeys.OnLineAccount_sourcetype);
                m_dtDataTable.Columns.Add(MyKeys.OnLineAccount_ip);
                m_dtDataTable.Columns.Add(MyKeys.OnLineAccount_time);
                return m_dtDataTable;
            }
            set
            {
                m_dtDataTable = value;
            }
        }

        /// <summary>
        /// True while monitoring is on. MsgResponse restarts the poll timer only when this is set,
        /// and the click handler flips it only after its own request has been sent.
        /// </summary>
        private bool m_bIsMonitor = false;
        /// <summary>
        /// Filter and paging request shared by the timer tick and page changes. It stays null until
        /// monitoring is first started, so paging before that sends nothing.
        /// </summary>
        private Dictionary<string, object> m_dirCondition;

        private HSMessageClient m_oMessageClient = new HSMessageClient();
        /// <summary>
        /// Sender identity for outgoing requests and for the message client; it is filled in on
        /// load.
        /// </summary>
        private string m_szIdentity = string.Empty;

        /// <summary>
        /// Empty table that holds only the grid's column schema. Each refresh binds a copy of it,
        /// so rows added for one page never pile up in this template.
        /// </summary>
        private DataTable m_dtViewTable = new DataTable();

        public OnLineAccountForm()
        {
            InitializeComponent();
            // Overrides the designer's page size of 50, so it must stay after InitializeComponent.
            // Requests and row numbering both use this value.
            ntViewTool.PageRecordCount = 100;
        }

        private void OnLineAccountForm_Load(object sender, EventArgs e)
        {
            // The window handle makes the identity distinct for each open instance of this form.
            m_szIdentity = this.ToString() + "_" + this.Handle.ToString();
            m_oMessageClient.Identity = m_szIdentity;
            m_oMessageClient.MessageReceived += Message_MessageReceived;
            m_oMessageClient.Connect(HSMessageServer.ServerSite);
            // Subscription key built from the online-account category and post code. MsgResponse
            // filters again by category, so other traffic on this client is ignored.
            var key = string.Format(GlobalInfo.g_MsgFormat_Post, (int)DataPacket_cate.OnLineAccount_cate, (int)DataPacket_code.OnLineAccount_code_post);
            m_oMessageClient.Subscibe(key);

            // Styling and the combo boxes are set up before InitView binds the grid.
            SetFormStyle();
            SetLanguage();
            InitControl();
            InitView();
        }

        private void OnLineAccountForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the message connection. Dispose below releases only the designer
            // components.
            if (m_oMessageClient != null)
            {
                m_oMessageClient.Dispose();
            }
        }

        /// <summary>
        /// 控件初始化
        /// </summary>
        private void InitControl()
        {
            try
            {
                // Account-type choices come from a global key/value dictionary, and the key
                // becomes SelectedValue, which the request sends. With no entries the combo is
                // left unbound, so SelectedItem stays null and the request falls back to -1.
                if (GlobalInfo.g_dirLoginAccountType != null && GlobalInfo.g_dirLoginAccountType.Count > 0)
                {
                    var bsAccountType = new System.Windows.Forms.BindingSource();
                    bsAccountType.DataSource = GlobalInfo.g_dirLoginAccountType;
                    this.cb_loginaccounttype.DataSource = bsAccountType;
                    this.cb_loginaccounttype.DisplayMember = "Value";
                    this.cb_loginaccounttype.ValueMember = "Key";
                    if (cb_loginaccounttype.Items.Count > 0)
                    {
                        cb_loginaccounttype.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.cb_loginaccounttype.DataSource = null;
                }
                if (GlobalInfo.g_dirLoginSourceType != null && GlobalInfo.g_dirLoginSourceType.Count > 0)
                {
                    var bsSourceType = new BindingSource();
                    bsSourceType.DataSource = GlobalInfo.g_dirLoginSourceType;
                    this.cb_loginsourcetype.DataSource = bsSourceType;
                    this.cb_loginsourcetype.DisplayMember = "Value";
                    this.cb_loginsourcetype.ValueMember = "Key";
                    if (cb_loginsourcetype.Items.Count > 0)
                    {
                        cb_loginsourcetype.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.cb_loginsourcetype.DataSource = null;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 视图初始化
        /// </summary>
        private void InitView()
        {
            try
            {
                // Same six columns as the DataTable property. Binding this empty table generates
                // one grid column per key, which the lines below then caption, size and configure.
                m_dtViewTable = new DataTable();
                m_dtViewTable.Columns.Add(MyKeys.OnLineAccount_account);
                m_dtViewTable.Columns.Add(MyKeys.OnLineAccount_name);
                m_dtViewTable.Columns.Add(MyKeys.OnLineAccount_accounttype);
                m_dtViewTable.Columns.Add(MyKeys.OnLineAccount_sourcetype);
                m_dtViewTable.Columns.Add(MyKeys.OnLineAccount_ip);
                m_dtViewTable.Columns.Add(MyKeys.OnLineAccount_time);
                view_main.DataSource = m_dtViewTable;
                view_main.Columns[MyKeys.OnLineAccount_account].HeaderText = "登录账号";
                view_main.Columns[MyKeys.OnLineAccount_name].HeaderText = "账号名称";
                view_main.Columns[MyKeys.OnLineAccount_accounttype].HeaderText = "账号类型";
                view_main.Columns[MyKeys.OnLineAccount_sourcetype].HeaderText = "来源类型";
                view_main.Columns[MyKeys.OnLineAccount_ip].HeaderText = "登录IP";
                view_main.Columns[MyKeys.OnLineAccount_time].HeaderText = "登录时间";
                //alias
                view_main.Columns[MyKeys.OnLineAccount_account].Tag = 0;
                //style
                view_main.Columns[MyKeys.OnLineAccount_account].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                view_main.Columns[MyKeys.OnLineAccount_account].Width = 140;
                view_main.Columns[MyKeys.OnLineAccount_name].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                view_main.Columns[MyKeys.OnLineAccount_name].Width = 120;
                view_main.Columns[MyKeys.OnLineAccount_accounttype].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                view_main.Columns[MyKeys.OnLineAccount_accounttype].Width = 120;
                view_main.Columns[MyKeys.OnLineAccount_sourcetype].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                view_main.Columns[MyKeys.OnLineAccount_sourcetype].Width = 120;
                view_main.Columns[MyKeys.OnLineAccount_ip].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                view_main.Columns[MyKeys.OnLineAccount_ip].Width = 120;
                // Only the time column fills the leftover width, and it is kept at least 140
                // pixels wide.
                view_main.Columns[MyKeys.OnLineAccount_time].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                view_main.Columns[MyKeys.OnLineAccount_time].MinimumWidth = 140;
                //sortmode
                view_main.Columns[MyKeys.OnLineAccount_account].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.OnLineAccount_name].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.OnLineAccount_accounttype].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.OnLineAccount_sourcetype].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.OnLineAccount_ip].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.OnLineAccount_time].SortMode = DataGridViewColumnSortMode.Programmatic;
                //表格列可选择
                new HSDataGridViewColumnSelector(this.view_main);
                // Turned off after the columns exist, so later DataSource swaps to table copies
                // bind to these configured columns instead of regenerating them.
                view_main.AutoGenerateColumns = false;
                MyDataGridView.KeepColumns(view_main);
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void InitViewData(MyPage page, DataTable data)
        {
            try
            {
                // The selected row is remembered by position, not by account, so after a refresh
                // the same position is reselected even if a different account now sits there.
                int rowindex = 0;
                //当前选择行
                if (view_main.SelectedRows.Count > 0)
                {
                    rowindex = view_main.SelectedRows[0].Index;
                }
                //是否赋值
                if (page != null && data != null)
                {
                    //赋值变量
                    DataTable = data;
                    //赋值页数信息
                    ntViewTool.CurPage = page.page + 1;
                    // CurPage, set on the line before, is one-based while the server page is
                    // zero-based; for example, page.page 2 shows as page 3.
                    ntViewTool.RecordTotalCount = page.tlcount;
                    //刷新列表
                    var tmpTable = m_dtViewTable.Copy();
                    // Copy takes the template's schema, and clearing its rows leaves an empty
                    // table of the same shape to fill from the reply.
                    tmpTable.Rows.Clear();
                    foreach (DataRow r in data.Rows)
                    {
                        var tmpRow = tmpTable.NewRow();
                        tmpRow[MyKeys.OnLineAccount_account] = r[MyKeys.OnLineAccount_account];
                        tmpRow[MyKeys.OnLineAccount_name] = r[MyKeys.OnLineAccount_name];
                        tmpRow[MyKeys.OnLineAccount_ip] = r[MyKeys.OnLineAccount_ip];
                        tmpRow[MyKeys.OnLineAccount_time] = r[MyKeys.OnLineAccount_time];
                        // int.TryParse sets the out value to 0 when parsing fails, so an
                        // unparsable type becomes 0 rather than the initial 1. A type found in the
                        // dictionary shows its display text; any other type shows the raw number,
                        // for example 7 when 7 is not a key.
                        int accountType = 1;
                        int.TryParse(r[MyKeys.OnLineAccount_accounttype].ToString(), out accountType);
                        if (GlobalInfo.g_dirLoginAccountType != null && GlobalInfo.g_dirLoginAccountType.ContainsKey(accountType))
                        {
                            tmpRow[MyKeys.OnLineAccount_accounttype] = GlobalInfo.g_dirLoginAccountType[accountType];
                        }
                        else
                        {
                            tmpRow[MyKeys.OnLineAccount_accounttype] = accountType;
                        }
                        // The source type is translated the same way, with its own dictionary.
                        int sourceType = 1;
                        int.TryParse(r[MyKeys.OnLineAccount_sourcetype].ToString(), out sourceType);
                        if (GlobalInfo.g_dirLoginSourceType != null && GlobalInfo.g_dirLoginSourceType.ContainsKey(sourceType))
                        {
                            tmpRow[MyKeys.OnLineAccount_sourcetype] = GlobalInfo.g_dirLoginSourceType[sourceType];
                        }
                        else
                        {
                            tmpRow[MyKeys.OnLineAccount_sourcetype] = sourceType;
                        }
                        tmpTable.Rows.Add(tmpRow);
                    }
                    // Binding a fresh table for each reply replaces the whole page rather than
                    // merging rows into it.
                    view_main.DataSource = tmpTable;
                }
                else
                {
                    // A missing page or data clears the grid to an empty copy of the schema.
                    view_main.DataSource = m_dtViewTable.Copy();
                }
                //滚动到相应行
                view_main.ClearSelection();
                // Selection is restored only if the old index still exists. Row 7 stays selected
                // when the new page has 10 rows, but with 5 rows nothing is selected.
                if (view_main.RowCount > 0 && rowindex < view_main.RowCount)
                {
                    view_main.Rows[rowindex].Selected = true;
                    view_main.FirstDisplayedScrollingRowIndex = rowindex;
                    view_main.CurrentCell = view_main.Rows[rowindex].Cells[MyKeys.OnLineAccount_account];
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        #region IFormSetting 成员

        /// <summary>
        /// Empty, because the captions are fixed in InitView and in the designer.
        /// </summary>
        public void SetLanguage()
        {
        }

        public void SetFormStyle()
        {
            // Double buffering on the form, the tool panel and the grid reduces flicker during
            // repeated refreshes. Panel and DataGridView expose DoubleBuffered only as a
            // non-public property, hence the reflection.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);//双缓冲
            typeof(Panel).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(p_tool, true, null);//双缓冲
            typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(view_main, true, null);//双缓冲
            this.BackColor = GlobalInfo.g_cVistaFormColor;
            this.Icon = global::MemberRiskClient.Program.g_Picture.GetIcon("fico_online");
            //gridview
            SetGridViewStytle();
        }

        /// <summary>
        /// Skin colours and the cell font from global settings replace the designer's colours;
        /// SetFormStyle calls this on load.
        /// </summary>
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
            view_main.EnableHeadersVisualStyles = false;
        }

        #endregion IFormSetting 成员

        #region IMessageDeal 成员

        public void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                // Annex is cast with as, so a payload of another type becomes null.
                var msg = e.Message.Annex as HSMessageStruct;

                // BeginInvoke queues MsgResponse on the form's UI thread, so MsgResponse touches
                // controls only on that thread. Before the handle exists, the message is dropped.
                GlobalInfo.Del_MessageResponse del = this.MsgResponse;
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(del, msg);
                }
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
                // Unknown message ids map to the error category and fall through to the default
                // case, which does nothing.
                var msgCate = DataPacket_cate.DataPacket_cate_ERROR;
                if (Enum.IsDefined(typeof(DataPacket_cate), msg.MsgId))
                {
                    msgCate = (DataPacket_cate)msg.MsgId;
                }
                switch (msgCate)
                {
                    case DataPacket_cate.OnLineAccount_cate:
                        // Only responses that carry both the page and the result table refresh the
                        // grid. Other message types of this category skip straight to the timer
                        // check.
                        if (msg.MsgType == enHSMessageType.Response)
                        {
                            var dir = msg.Content as Dictionary<string, object>;
                            if (dir.ContainsKey(MyKeys.DataPacket_body_monitor) && dir.ContainsKey(MyKeys.DataPacket_body_page))
                            {
                                InitViewData(dir[MyKeys.DataPacket_body_page] as MyPage, dir[MyKeys.DataPacket_body_monitor] as DataTable);
                            }
                        }
                        // Restarting the timer here, after each reply, makes the next poll wait
                        // the chosen interval from the last reply. Because the tick stops the
                        // timer, it does not fire again until another reply arrives. A reply that
                        // comes after monitoring stopped still updates the grid but does not
                        // restart polling.
                        if (m_bIsMonitor)
                        {
                            this.timer_monitor.Start();
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        #endregion IMessageDeal 成员

        #region 业务层相关函数

        private void timer_monitor_Tick(object sender, EventArgs e)
        {
            try
            {
                // Resends the stored filter unchanged, including whatever page the tool bar last
                // selected.
                if (m_dirCondition != null)
                {
                    var postmsg = new HSMessageStruct();
                    postmsg.Sign = string.Format(GlobalInfo.g_MsgFormat, (int)DataPacket_cate.OnLineAccount_cate, (int)DataPacket_code.OnLineAccount_code_getdata,
                        GlobalInfo.g_iMsgQuantity);
                    postmsg.Sender = m_szIdentity;
                    postmsg.Receiver = Program.g_BizComm.ServiceIdentity;
                    postmsg.Content = m_dirCondition;
                    m_oMessageClient.Notify(postmsg.Receiver, postmsg.oMessageDocument);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            // Stopped outside the try, so the timer stops even when sending throws. Only
            // MsgResponse starts it again.
            this.timer_monitor.Stop();
        }

        #endregion 业务层相关函数

        private void ntViewTool_PageChangeEvent(int page)
        {
            try
            {
                // Nothing is sent before monitoring has been started once. After that, paging also
                // works while monitoring is off, because the stored filter persists.
                if (m_dirCondition != null)
                {
                    var postmsg = new HSMessageStruct();
                    postmsg.Sign = string.Format(GlobalInfo.g_MsgFormat, (int)DataPacket_cate.OnLineAccount_cate, (int)DataPacket_code.OnLineAccount_code_getdata,
                        GlobalInfo.g_iMsgQuantity);
                    postmsg.Sender = m_szIdentity;
                    postmsg.Receiver = Program.g_BizComm.ServiceIdentity;
                    //分页变更信息
                    m_dirCondition[MyKeys.View_page] = page - 1;
                    m_dirCondition[MyKeys.View_pagecount] = ntViewTool.PageRecordCount;
                    postmsg.Content = m_dirCondition;
                    m_oMessageClient.Notify(postmsg.Receiver, postmsg.oMessageDocument);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        #region 界面事件
        private void b_monitor_Click(object sender, EventArgs e)
        {
            try
            {
                // Stopping re-enables the filters and halts the timer. m_dirCondition is kept.
                if (m_bIsMonitor)
                {
                    b_monitor.Text = "开启监控";
                    b_monitor.BackColor = System.Drawing.SystemColors.Control;
                    tb_account.Enabled = true;
                    cb_loginaccounttype.Enabled = true;
                    cb_loginsourcetype.Enabled = true;
                    nud_interval.Enabled = true;
                    b_reset.Enabled = true;
                    timer_monitor.Stop();
                }
                else
                {
                    // Starting locks the filter controls, so they cannot be edited while polling.
                    b_monitor.Text = "停止监控";
                    b_monitor.BackColor = GlobalInfo.g_cVistaFormColor;
                    tb_account.Enabled = false;
                    cb_loginaccounttype.Enabled = false;
                    cb_loginsourcetype.Enabled = false;
                    nud_interval.Enabled = false;
                    b_reset.Enabled = false;

                    HSMessageStruct postmsg = new HSMessageStruct();
                    postmsg.Sign = string.Format(GlobalInfo.g_MsgFormat, (int)DataPacket_cate.OnLineAccount_cate, (int)DataPacket_code.OnLineAccount_code_getdata,
                        GlobalInfo.g_iMsgQuantity);
                    postmsg.Sender = m_szIdentity;
                    postmsg.Receiver = Program.g_BizComm.ServiceIdentity;
                    // New filter: page 0 with the current page size, the account text as typed,
                    // and each combo's key, or -1 when nothing is selected.
                    Dictionary<string, object> dir = new Dictionary<string, object>();
                    dir.Add(MyKeys.View_pagecount, ntViewTool.PageRecordCount);
                    dir.Add(MyKeys.View_page, 0);
                    dir.Add(MyKeys.OnLineAccount_req_account, tb_account.Text);
                    if (cb_loginaccounttype.SelectedItem != null)
                    {
                        dir.Add(MyKeys.OnLineAccount_req_accounttype, cb_loginaccounttype.SelectedValue);
                    }
                    else
                    {
                        dir.Add(MyKeys.OnLineAccount_req_accounttype, -1);
                    }
                    if (cb_loginsourcetype.SelectedItem != null)
                    {
                        dir.Add(MyKeys.OnLineAccount_req_sourcetype, cb_loginsourcetype.SelectedValue);
                    }
                    else
                    {
                        dir.Add(MyKeys.OnLineAccount_req_sourcetype, -1);
                    }
                    postmsg.Content = dir;
                    // The first request goes out immediately. The timer is not started here but by
                    // MsgResponse once the reply arrives.
                    m_oMessageClient.Notify(postmsg.Receiver, postmsg.oMessageDocument);

                    //数据初始化
                    this.DataTable = null;
                    m_dirCondition = dir;
                    ntViewTool.CurPage = 0;
                    ntViewTool.RecordTotalCount = 0;
                    view_main.DataSource = m_dtViewTable.Copy();
                    // The interval box counts seconds with a minimum of 1, so 5 becomes 5000 ms.
                    timer_monitor.Interval = Convert.ToInt32(nud_interval.Value) * 1000;
                }
                // Flipped after the request is sent. The reply is handled through BeginInvoke on
                // this same UI thread, so it cannot run before this assignment, and it sees
                // monitoring as on.
                m_bIsMonitor = !m_bIsMonitor;
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void view_main_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                using (SolidBrush drawBrush = new SolidBrush(view_main.RowHeadersDefaultCellStyle.ForeColor))
                {
                    int index = 0;
                    // Row numbers continue across pages: with CurPage 3, 100 rows per page and
                    // RowIndex 4, the header shows 205. CurPage is 0 before any reply, so page is
                    // clamped to 0 and numbering starts at 1.
                    int page = ntViewTool.CurPage - 1;
                    if (page < 0)
                    {
                        page = 0;
                    }

                    index = page * ntViewTool.PageRecordCount + e.RowIndex + 1;

                    // Mono hands RowPostPaint an empty inherited style, so the rows' own font stands in.
                    e.Graphics.DrawString(index.ToString(), e.InheritedRowStyle.Font ?? view_main.RowsDefaultCellStyle.Font, drawBrush, e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 5);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void view_main_MouseDown(object sender, MouseEventArgs e)
        {
            // Each press in the grid resets its cursor to the arrow.
            view_main.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Restores each combo to its first choice and the interval to the designer's 5 seconds.
        /// The button is disabled while monitoring, so the sent filter is not affected.
        /// </summary>
        private void b_reset_Click(object sender, EventArgs e)
        {
            tb_account.Text = "";
            if (cb_loginaccounttype.Items.Count > 0)
            {
                cb_loginaccounttype.SelectedIndex = 0;
            }
            else
            {
                cb_loginaccounttype.Text = "";
            }

            if (cb_loginsourcetype.Items.Count > 0)
            {
                cb_loginsourcetype.SelectedIndex = 0;
            }
            else
            {
                cb_loginsourcetype.Text = "";
            }
            
            nud_interval.Value = 5;
        }

        private void view_main_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (GlobalInfo.g_iconGridViewLayOut != null)
                {
                    // Draws the global layout icon in the top-left header corner, offset from the
                    // row-header centre; with the 40-pixel row header it sits at x 11. Any drawing
                    // error is swallowed without logging.
                    e.Graphics.DrawIcon(GlobalInfo.g_iconGridViewLayOut, view_main.RowHeadersWidth / 2 - 9, 3);
                }
            }
            catch
            { }
        }

        #endregion 界面事件

        #region Windows 窗体设计器生成的代码

        private IContainer components = null;
        private DataGridView view_main;
        /// <summary>
        /// Owned by components, so it is disposed with the form. Its designer interval of 1000 ms
        /// is replaced when monitoring starts.
        /// </summary>
        private Timer timer_monitor;
        private Panel p_tool;
        private NumericUpDown nud_interval;
        private Label l_interval;
        private TextBox tb_account;
        private Label l_account;
        private Button b_monitor;
        /// <summary>
        /// Paging tool bar. Its PageChangeEvent drives ntViewTool_PageChangeEvent, and its CurPage
        /// drives row numbering.
        /// </summary>
        private HSViewTool ntViewTool;
        private Label l_loginaccounttype;
        private ComboBox cb_loginaccounttype;
        private ComboBox cb_loginsourcetype;
        private Label l_loginsourcetype;
        private Button b_reset;

        /// <summary>
        /// Releases designer-owned components such as the timer; the message client is disposed in
        /// FormClosing instead.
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
        /// Builds the tool panel docked at the top, the paging bar docked at the bottom and the
        /// grid filling the rest, and wires every event handler used above. The interval box has a
        /// minimum of 1, and the account box accepts at most 15 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            this.view_main = new DataGridView();
            this.timer_monitor = new Timer(this.components);
            this.p_tool = new Panel();
            this.b_reset = new Button();
            this.cb_loginsourcetype = new ComboBox();
            this.l_loginsourcetype = new Label();
            this.cb_loginaccounttype = new ComboBox();
            this.l_loginaccounttype = new Label();
            this.nud_interval = new NumericUpDown();
            this.l_interval = new Label();
            this.tb_account = new TextBox();
            this.l_account = new Label();
            this.b_monitor = new Button();
            this.ntViewTool = new HSViewTool();
            ((ISupportInitialize)(this.view_main)).BeginInit();
            this.p_tool.SuspendLayout();
            ((ISupportInitialize)(this.nud_interval)).BeginInit();
            this.SuspendLayout();
            // 
            // view_main
            // 
            this.view_main.AllowUserToAddRows = false;
            this.view_main.AllowUserToDeleteRows = false;
            this.view_main.AllowUserToOrderColumns = true;
            this.view_main.AllowUserToResizeRows = false;
            alternatingCellStyle.BackColor = SystemColors.Menu;
            this.view_main.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
            this.view_main.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.view_main.BackgroundColor = Color.WhiteSmoke;
            this.view_main.BorderStyle = BorderStyle.None;
            this.view_main.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersCellStyle.BackColor = Color.WhiteSmoke;
            columnHeadersCellStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            columnHeadersCellStyle.ForeColor = SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.view_main.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.view_main.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.WhiteSmoke;
            defaultCellStyle.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.HotTrack;
            defaultCellStyle.SelectionForeColor = SystemColors.ButtonHighlight;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.view_main.DefaultCellStyle = defaultCellStyle;
            this.view_main.Dock = DockStyle.Fill;
            this.view_main.EnableHeadersVisualStyles = false;
            this.view_main.GridColor = Color.White;
            this.view_main.Location = new Point(0, 24);
            this.view_main.Margin = new Padding(0);
            this.view_main.MultiSelect = false;
            this.view_main.Name = "view_main";
            this.view_main.ReadOnly = true;
            this.view_main.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.view_main.RowHeadersWidth = 40;
            this.view_main.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsCellStyle.BackColor = Color.WhiteSmoke;
            rowsCellStyle.SelectionBackColor = SystemColors.GradientActiveCaption;
            rowsCellStyle.SelectionForeColor = Color.Black;
            this.view_main.RowsDefaultCellStyle = rowsCellStyle;
            this.view_main.RowTemplate.Height = 23;
            this.view_main.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.view_main.Size = new Size(882, 306);
            this.view_main.TabIndex = 8;
            this.view_main.MouseDown += new MouseEventHandler(this.view_main_MouseDown);
            this.view_main.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.view_main_RowPostPaint);
            this.view_main.Paint += new PaintEventHandler(this.view_main_Paint);
            // 
            // timer_monitor
            // 
            this.timer_monitor.Interval = 1000;
            this.timer_monitor.Tick += new EventHandler(this.timer_monitor_Tick);
            // 
            // p_tool
            // 
            this.p_tool.BackColor = SystemColors.Control;
            this.p_tool.Controls.Add(this.b_reset);
            this.p_tool.Controls.Add(this.cb_loginsourcetype);
            this.p_tool.Controls.Add(this.l_loginsourcetype);
            this.p_tool.Controls.Add(this.cb_loginaccounttype);
            this.p_tool.Controls.Add(this.l_loginaccounttype);
            this.p_tool.Controls.Add(this.nud_interval);
            this.p_tool.Controls.Add(this.l_interval);
            this.p_tool.Controls.Add(this.tb_account);
            this.p_tool.Controls.Add(this.l_account);
            this.p_tool.Controls.Add(this.b_monitor);
            this.p_tool.Dock = DockStyle.Top;
            this.p_tool.Location = new Point(0, 0);
            this.p_tool.Name = "p_tool";
            this.p_tool.Size = new Size(882, 24);
            this.p_tool.TabIndex = 9;
            // 
            // b_reset
            // 
            this.b_reset.FlatStyle = FlatStyle.Popup;
            this.b_reset.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.b_reset.ForeColor = Color.Black;
            this.b_reset.Location = new Point(810, 1);
            this.b_reset.Margin = new Padding(0);
            this.b_reset.Name = "b_reset";
            this.b_reset.Size = new Size(56, 24);
            this.b_reset.TabIndex = 28;
            this.b_reset.Text = "重置";
            this.b_reset.UseVisualStyleBackColor = true;
            this.b_reset.Click += new EventHandler(this.b_reset_Click);
            // 
            // cb_loginsourcetype
            // 
            this.cb_loginsourcetype.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_loginsourcetype.FlatStyle = FlatStyle.Popup;
            this.cb_loginsourcetype.Font = new Font("宋体", 8.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.cb_loginsourcetype.FormattingEnabled = true;
            this.cb_loginsourcetype.Location = new Point(433, 2);
            this.cb_loginsourcetype.Name = "cb_loginsourcetype";
            this.cb_loginsourcetype.Size = new Size(112, 20);
            this.cb_loginsourcetype.TabIndex = 3;
            // 
            // l_loginsourcetype
            // 
            this.l_loginsourcetype.AutoSize = true;
            this.l_loginsourcetype.ForeColor = Color.DimGray;
            this.l_loginsourcetype.Location = new Point(375, 4);
            this.l_loginsourcetype.Name = "l_loginsourcetype";
            this.l_loginsourcetype.Size = new Size(53, 12);
            this.l_loginsourcetype.TabIndex = 27;
            this.l_loginsourcetype.Text = "来源类型";
            // 
            // cb_loginaccounttype
            // 
            this.cb_loginaccounttype.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_loginaccounttype.FlatStyle = FlatStyle.Popup;
            this.cb_loginaccounttype.Font = new Font("宋体", 8.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.cb_loginaccounttype.FormattingEnabled = true;
            this.cb_loginaccounttype.Location = new Point(247, 2);
            this.cb_loginaccounttype.Name = "cb_loginaccounttype";
            this.cb_loginaccounttype.Size = new Size(112, 20);
            this.cb_loginaccounttype.TabIndex = 2;
            // 
            // l_loginaccounttype
            // 
            this.l_loginaccounttype.AutoSize = true;
            this.l_loginaccounttype.ForeColor = Color.DimGray;
            this.l_loginaccounttype.Location = new Point(179, 4);
            this.l_loginaccounttype.Name = "l_loginaccounttype";
            this.l_loginaccounttype.Size = new Size(65, 12);
            this.l_loginaccounttype.TabIndex = 25;
            this.l_loginaccounttype.Text = "交易商类型";
            // 
            // nud_interval
            // 
            this.nud_interval.Location = new Point(639, 1);
            this.nud_interval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nud_interval.Name = "nud_interval";
            this.nud_interval.Size = new Size(49, 21);
            this.nud_interval.TabIndex = 4;
            this.nud_interval.TextAlign = HorizontalAlignment.Center;
            this.nud_interval.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // l_interval
            // 
            this.l_interval.AutoSize = true;
            this.l_interval.ForeColor = Color.DimGray;
            this.l_interval.Location = new Point(563, 4);
            this.l_interval.Name = "l_interval";
            this.l_interval.Size = new Size(77, 12);
            this.l_interval.TabIndex = 24;
            this.l_interval.Text = "监控频率(秒)";
            // 
            // tb_account
            // 
            this.tb_account.Location = new Point(68, 1);
            this.tb_account.MaxLength = 15;
            this.tb_account.Name = "tb_account";
            this.tb_account.Size = new Size(106, 21);
            this.tb_account.TabIndex = 1;
            this.tb_account.TextAlign = HorizontalAlignment.Right;
            // 
            // l_account
            // 
            this.l_account.AutoSize = true;
            this.l_account.ForeColor = Color.DimGray;
            this.l_account.Location = new Point(12, 4);
            this.l_account.Name = "l_account";
            this.l_account.Size = new Size(53, 12);
            this.l_account.TabIndex = 22;
            this.l_account.Text = "登录账号";
            // 
            // b_monitor
            // 
            this.b_monitor.FlatStyle = FlatStyle.Popup;
            this.b_monitor.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.b_monitor.ForeColor = Color.Black;
            this.b_monitor.Location = new Point(724, 1);
            this.b_monitor.Margin = new Padding(0);
            this.b_monitor.Name = "b_monitor";
            this.b_monitor.Size = new Size(65, 24);
            this.b_monitor.TabIndex = 5;
            this.b_monitor.Text = "开启监控";
            this.b_monitor.UseVisualStyleBackColor = true;
            this.b_monitor.Click += new EventHandler(this.b_monitor_Click);
            // 
            // ntViewTool
            // 
            this.ntViewTool.BackColor = SystemColors.Menu;
            this.ntViewTool.CurPage = 0;
            this.ntViewTool.Dock = DockStyle.Bottom;
            this.ntViewTool.Location = new Point(0, 330);
            this.ntViewTool.Margin = new Padding(0);
            this.ntViewTool.MaxPage = 0;
            this.ntViewTool.Name = "ntViewTool";
            this.ntViewTool.OperateRight = 0;
            this.ntViewTool.PageRecordCount = 50;
            this.ntViewTool.Size = new Size(882, 23);
            this.ntViewTool.TabIndex = 10;
            this.ntViewTool.PageChangeEvent += new HSViewTool.PageChange(this.ntViewTool_PageChangeEvent);
            // 
            // OnLineAccountForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(882, 353);
            this.Controls.Add(this.view_main);
            this.Controls.Add(this.ntViewTool);
            this.Controls.Add(this.p_tool);
            this.DockAreas = DockForm.DockAreas.DockLeft | DockForm.DockAreas.DockRight | DockForm.DockAreas.DockTop | DockForm.DockAreas.DockBottom | DockForm.DockAreas.Document;
            this.Name = "OnLineAccountForm";
            this.TabText = "在线监控";
            this.Text = "在线监控";
            this.Load += new EventHandler(this.OnLineAccountForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.OnLineAccountForm_FormClosing);
            ((ISupportInitialize)(this.view_main)).EndInit();
            this.p_tool.ResumeLayout(false);
            this.p_tool.PerformLayout();
            ((ISupportInitialize)(this.nud_interval)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
