/*
 * Shows the detail lines of one schedule, identified by the id given to the constructor, in a
 * read-only grid filled from an asynchronous request and reply. OnLoad gives the message client a
 * per-window identity, connects it, builds the empty grid schema in InitView, binds the
 * still-empty source through InitViewData, then sends query 19006 through
 * RefreshScheduleDetailData and shows the loading circle. The reply arrives in
 * Message_MessageReceived, is posted to the UI thread as MsgResponse, replaces the source table
 * and is copied again into a fresh view table that is rebound to the grid. m_dtDataTable holds the
 * last reply as received, while m_dtViewTable only holds the column layout that each rebuild
 * copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using HolyskyComm.message;
using HolyskyComm.library;
using HolyskyComm.tool;
using DockForm;

namespace MemberRiskClient
{
    public partial class ScheduleDetailForm : DockContent, IFormSetting, IMessageDeal
    {
        /// <summary>
        /// Used for both sending the detail query and receiving its reply; it is disposed when the
        /// form closes or when OnLoad fails.
        /// </summary>
        HSMessageClient m_oMessageClient = new HSMessageClient();
        /// <summary>
        /// Stays empty until OnLoad fills it, so no request should be sent before OnLoad has run,
        /// because it becomes the Sender of each request.
        /// </summary>
        string m_szIdentity = string.Empty;
        #region 变量定义

        /// <summary>
        /// Sent unchanged as the schedule id in every detail query; it is only set once, in the
        /// constructor.
        /// </summary>
        long m_Sdid = 0; //排期单id
        /// <summary>
        /// Null until the first reply arrives; DataTable_Source replaces it with an empty
        /// eight-column table while it is null or has no columns.
        /// </summary>
        DataTable m_dtDataTable = null;

        #endregion

        #region 构造析构
        /// <summary>
        /// 排期单明细
        /// </summary>
        /// <param name="sdid">排期单id</param>
        public ScheduleDetailForm(long sdid)
        {
            // Must run first, because SetFormStyle reads and changes view_main, which only exists
            // after this call.
            InitializeComponent();
            m_Sdid = sdid; 
            SetFormStyle();
            SetLanguage();
        }

        #endregion

        #region 成员变量及函数

        /// <summary>
        /// 获取源数据当前选中数据行
        /// </summary>
        DataRow SelectedRow
        {
            get
            {
                // With MultiSelect off and FullRowSelect on, there is at most one selected row, so
                // the first entry is the whole selection.
                if (view_main.SelectedRows != null && view_main.SelectedRows.Count > 0)
                {
                    // The grid is bound to a DataTable, so each bound item is a DataRowView and
                    // its Row is a row of the current view table, not of the source table.
                    return ((DataRowView)view_main.SelectedRows[0].DataBoundItem).Row;
                }
                return null;
            }
        }

        /// <summary>
        /// datagridview的数据源
        /// </summary>
        DataTable DataTable_Source
        {
            get
            {
                // A reply table with at least one column is kept as it is; its columns are not
                // checked against the names used in InitViewData.
                if (m_dtDataTable != null && m_dtDataTable.Columns.Count > 0)
                {
                    return m_dtDataTable;
                }
                // Columns added by name only are typed as string, so this empty table lets
                // InitViewData run before any reply has arrived and simply produce no rows.
                m_dtDataTable = new DataTable();
                //项目.
                m_dtDataTable.Columns.Add(MyKeys.Schedule_detail_res_id);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_detail_res_sdid);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_detail_res_ctid);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_detail_res_bsflag);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_detail_res_ctname);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_detail_res_qty);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_detail_res_fee);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_detail_res_time);
                return m_dtDataTable;
            }
            set
            {
                // Accepts any table, including null; the next read then falls back to a new empty
                // table.
                m_dtDataTable = value;
            }
        }
        #endregion

        #region 窗体及消息函数

        /// <summary>
        /// Serves as a schema template: InitViewData copies it and clears the copy, so this table
        /// itself never receives rows.
        /// </summary>
        DataTable m_dtViewTable = new DataTable();  //视图数据
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (m_oMessageClient != null)
            {
                // Stops the client after the base closing logic; the reference is kept, so later
                // code still sees a non-null but disposed client.
                m_oMessageClient.Dispose();
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // Reading Handle creates the window handle if needed; its value makes the identity
                // unique for each open window of this form.
                m_szIdentity = this.ToString() + "_" + this.Handle.ToString(); //必须唯一.
                m_oMessageClient.Identity = m_szIdentity;
                m_oMessageClient.MessageReceived += Message_MessageReceived;
                // Connect comes after the identity and handler are set, so replies addressed to
                // this identity can reach Message_MessageReceived.
                m_oMessageClient.Connect(HSMessageServer.ServerSite);
                // InitView has to run before InitViewData, because InitViewData copies the schema
                // that InitView puts into m_dtViewTable.
                InitView();
                InitViewData();
                // Passing true shows the loading circle until MsgResponse handles the reply.
                RefreshScheduleDetailData(true);
            }
            catch (System.Exception ex)
            {
                // Any failure during loading disposes the client, so no reply can arrive and the
                // grid stays empty; the error is only logged.
                if (m_oMessageClient != null)
                {
                    m_oMessageClient.Dispose();
                }
                Program.g_HSLog.Write(ex);
            }

        }

        /// <summary>
        /// 初始化view,显示字段
        /// </summary>
        void InitView()
        {
            try
            {
                // Every column is string-typed because it is added by name only; bsflagstr holds
                // the display text for the raw bsflag value.
                m_dtViewTable = new DataTable();
                m_dtViewTable.Columns.Add(MyKeys.Schedule_detail_res_id);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_detail_res_sdid);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_detail_res_ctid);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_detail_res_ctname);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_detail_res_qty);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_detail_res_fee);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_detail_res_bsflag);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_detail_res_bsflagstr);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_detail_res_time);
                //
                this.view_main.DataSource = m_dtViewTable;

                //
                view_main.Columns[MyKeys.Schedule_detail_res_id].HeaderText = "id";
                // These indexers work only because the DataSource assignment above has just
                // generated one grid column for each table column, named after it.
                view_main.Columns[MyKeys.Schedule_detail_res_sdid].HeaderText = "排期id";
                view_main.Columns[MyKeys.Schedule_detail_res_ctid].HeaderText = "商品id";
                view_main.Columns[MyKeys.Schedule_detail_res_bsflag].HeaderText = "买/卖";
                view_main.Columns[MyKeys.Schedule_detail_res_bsflagstr].HeaderText = "买/卖";
                view_main.Columns[MyKeys.Schedule_detail_res_ctname].HeaderText = "商品名称";
                view_main.Columns[MyKeys.Schedule_detail_res_qty].HeaderText = "数量";
                view_main.Columns[MyKeys.Schedule_detail_res_fee].HeaderText = "费用";
                view_main.Columns[MyKeys.Schedule_detail_res_time].HeaderText = "履约时间";
                //
                view_main.Columns[MyKeys.Schedule_detail_res_id].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                view_main.Columns[MyKeys.Schedule_detail_res_id].MinimumWidth = 80;
                view_main.Columns[MyKeys.Schedule_detail_res_sdid].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                view_main.Columns[MyKeys.Schedule_detail_res_sdid].MinimumWidth = 140;
                view_main.Columns[MyKeys.Schedule_detail_res_ctid].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                view_main.Columns[MyKeys.Schedule_detail_res_ctid].MinimumWidth = 150;
                view_main.Columns[MyKeys.Schedule_detail_res_ctname].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                view_main.Columns[MyKeys.Schedule_detail_res_ctname].MinimumWidth = 150;
                view_main.Columns[MyKeys.Schedule_detail_res_qty].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                view_main.Columns[MyKeys.Schedule_detail_res_qty].MinimumWidth = 150;
                view_main.Columns[MyKeys.Schedule_detail_res_fee].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                view_main.Columns[MyKeys.Schedule_detail_res_fee].MinimumWidth = 80;
                view_main.Columns[MyKeys.Schedule_detail_res_time].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                view_main.Columns[MyKeys.Schedule_detail_res_time].MinimumWidth = 100;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflag].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflag].MinimumWidth = 100;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflagstr].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflagstr].MinimumWidth = 100;
                //
                view_main.Columns[MyKeys.Schedule_detail_res_id].Visible = false;
                view_main.Columns[MyKeys.Schedule_detail_res_sdid].Visible = false;
                view_main.Columns[MyKeys.Schedule_detail_res_ctid].Visible = false;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflag].Visible = false;
                //
                view_main.Columns[MyKeys.Schedule_detail_res_id].Tag = 0;
                view_main.Columns[MyKeys.Schedule_detail_res_sdid].Tag = 0;
                view_main.Columns[MyKeys.Schedule_detail_res_ctid].Tag = 0;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflag].Tag = 0;
                //
                view_main.Columns[MyKeys.Schedule_detail_res_id].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_detail_res_sdid].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_detail_res_ctid].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_detail_res_ctname].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_detail_res_qty].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_detail_res_fee].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflag].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflagstr].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_detail_res_time].SortMode = DataGridViewColumnSortMode.Programmatic;
                //
                view_main.Columns[MyKeys.Schedule_detail_res_id].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_detail_res_sdid].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_detail_res_ctid].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_detail_res_ctname].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_detail_res_qty].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_detail_res_fee].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_detail_res_time].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflag].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                view_main.Columns[MyKeys.Schedule_detail_res_bsflagstr].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                //
                new HSDataGridViewColumnSelector(this.view_main);
                //
                this.view_main.AutoGenerateColumns = false;
                // AutoGenerateColumns is turned off only after the first binding has created the
                // columns, so the rebinds in InitViewData do not generate new columns but reuse
                // the ones set up here.
                MyDataGridView.KeepColumns(this.view_main);
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 初始化该视图的数据，从源数据到视图数据
        /// </summary>
        void InitViewData()
        {
            try
            { 
                // Select with no filter returns every row of the source; before a reply this is
                // the empty fallback table, so no rows are added.
                DataRow[] tempRows = DataTable_Source.Select(); 
                if (tempRows != null)
                {
                    // Copy takes both schema and rows of the template, and Clear keeps the
                    // columns, so each rebuild starts as an empty table with the view columns.
                    DataTable tempViewTable = this.m_dtViewTable.Copy();
                    tempViewTable.Rows.Clear();
                    foreach (DataRow dataRow in tempRows)
                    {
                        DataRow rowView = tempViewTable.NewRow();
                        // A column missing from a reply table makes this indexer throw; the catch
                        // then logs the error and leaves the previous binding in place.
                        rowView[MyKeys.Schedule_detail_res_id] = dataRow[MyKeys.Schedule_detail_res_id]; 
                        rowView[MyKeys.Schedule_detail_res_sdid] = dataRow[MyKeys.Schedule_detail_res_sdid];
                        rowView[MyKeys.Schedule_detail_res_ctid] = dataRow[MyKeys.Schedule_detail_res_ctid]; 
                        rowView[MyKeys.Schedule_detail_res_ctname] = dataRow[MyKeys.Schedule_detail_res_ctname];
                        rowView[MyKeys.Schedule_detail_res_qty] = dataRow[MyKeys.Schedule_detail_res_qty];
                        rowView[MyKeys.Schedule_detail_res_fee] = dataRow[MyKeys.Schedule_detail_res_fee];
                        rowView[MyKeys.Schedule_detail_res_time] = dataRow[MyKeys.Schedule_detail_res_time];
                        //
                        rowView[MyKeys.Schedule_detail_res_bsflag] = dataRow[MyKeys.Schedule_detail_res_bsflag];
                        int bsflag = 1;
                        // TryParse overwrites bsflag even when it fails, so the initial 1 is never
                        // used: "2" gives 2, while an empty or non-numeric value gives 0.
                        int.TryParse(dataRow[MyKeys.Schedule_detail_res_bsflag].ToString(), out bsflag);
                        // Known codes get their text from GlobalInfo.dir_BSType; for example, when
                        // dir_BSType has no key 0, a blank flag is shown as 0.
                        if (GlobalInfo.dir_BSType.ContainsKey(bsflag))
                        {
                            rowView[MyKeys.Schedule_detail_res_bsflagstr] = GlobalInfo.dir_BSType[bsflag];
                        }
                        else
                        {
                            // An unknown code is shown as its number, turned into text by the
                            // string-typed column.
                            rowView[MyKeys.Schedule_detail_res_bsflagstr] = bsflag;
                        }
                        

                        //
                        tempViewTable.Rows.Add(rowView);
                    }
                    //------------------------
                    tempViewTable.DefaultView.Sort = string.Format("{0} desc", MyKeys.Schedule_detail_res_time); //按时间从大到小排序
                    //给控件绑定数据源
                    this.view_main.DataSource = tempViewTable;
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        #endregion

        #region 通讯函数

        /// <summary>
        /// 刷新当前排期信息
        /// </summary>
        void RefreshScheduleDetailData(bool showwait)
        {
            try
            {
                HSMessageStruct hsMessageStruct = new HSMessageStruct(); 
                // Builds the message sign from id 19006 marked as a request, with the GlobalInfo
                // message quantity as the third argument of the format.
                hsMessageStruct.Sign = string.Format(GlobalInfo.g_MsgFormat, 19006, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity); //排期单明细查询
                hsMessageStruct.Sender = m_szIdentity;
                hsMessageStruct.Receiver = Program.g_BizComm.ServiceIdentity;
                Dictionary<string, object> content = new Dictionary<string, object>();
                // The query carries the logged-in trader's did and this form's schedule id; the
                // reply is matched only by message id in MsgResponse.
                content.Add(MyKeys.Schedule_detail_req_did, GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_lDid);
                content.Add(MyKeys.Schedule_detail_req_sdid, this.m_Sdid);
                hsMessageStruct.Content = content;
                // Notify only sends the request; the result comes back later through
                // Message_MessageReceived, so nothing here waits for data.
                m_oMessageClient.Notify(hsMessageStruct.Receiver, hsMessageStruct.oMessageDocument);
                if(showwait)
                {
                    // The circle fills the form and, having been added to Controls before the
                    // grid, lies above it, hiding the grid until MsgResponse hides it.
                    this.ntLoadingCircle.Visible = true;
                    this.ntLoadingCircle.Active = true;
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        #endregion


        #region 事件处理函数
 
        public void SetLanguage()
        { 
        }

        /// <summary>
        /// Description:设置窗口的皮肤以及图标等的显示风格.
        /// </summary>
        public void SetFormStyle()
        {
            
            // Double buffering for the form, with the grid's own buffering turned on below, keeps
            // repainting from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // DoubleBuffered is a protected property of Control, so it can only be set from here
            // through reflection with NonPublic binding.
            this.view_main.GetType()
            .GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(this.view_main, true, null); //开启DataGridView的双缓冲： 
            this.Icon = Program.g_Picture.GetIcon("fico_closeorder");
            SetGridViewStytle();
        }

        /// <summary>
        /// 初始化数据列表显示样式
        /// </summary>
        void SetGridViewStytle()
        {
            //表头风格
            this.view_main.BackgroundColor = GlobalInfo.g_cDataGridViewSkin.m_cBackgroundColor;
            // These skin values replace the colours set by the designer, since SetFormStyle runs
            // after InitializeComponent.
            this.view_main.AlternatingRowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cAlternatingRowsBackColor;
            this.view_main.GridColor = GlobalInfo.g_cDataGridViewSkin.m_cGridColor;
            this.view_main.RowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cRowsDefaultBackColor;
            this.view_main.RowsDefaultCellStyle.SelectionBackColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsBackColor;
            this.view_main.RowsDefaultCellStyle.SelectionForeColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsForeColor;
            this.view_main.RowsDefaultCellStyle.Font = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont;
            // Overrides the designer's AutoSize header height mode, so headers keep a fixed
            // height.
            this.view_main.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.view_main.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.view_main.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            this.view_main.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        }
        public void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                HSMessageStruct msg = e.Message.Annex as HSMessageStruct;
                GlobalInfo.Del_MessageResponse d = new GlobalInfo.Del_MessageResponse(MsgResponse);
                // BeginInvoke needs a window handle; a message received before the handle exists
                // or after it is destroyed is dropped.
                if (this.IsHandleCreated)
                {
                    // BeginInvoke returns at once and runs MsgResponse later on the UI thread,
                    // where the grid and loading circle can be changed.
                    this.BeginInvoke(d, new object[] { msg });
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 处理交易服务消息
        /// </summary>
        /// <param name="msg"></param>
        public void MsgResponse(HSMessageStruct msg)
        {
            try
            {
                // An Annex that is not an HSMessageStruct gives a null msg here; reading MsgId
                // then throws and the exception is only logged.
                if (19006 == msg.MsgId) //排期单明细查询
                {
                    if (msg.MsgType == enHSMessageType.Response)
                    {
                        // A reply whose Content is not a DataTable keeps the old data, but the
                        // loading circle below is still hidden.
                        DataTable dtSource = msg.Content as DataTable;
                        if (dtSource != null)
                        {
                            this.DataTable_Source = dtSource;
                            InitViewData();
                        }
                    }
                    // The circle is hidden for any message 19006, whether it is a reply or not, so
                    // a refresh never leaves it spinning after an answer.
                    this.ntLoadingCircle.Visible = false;
                    this.ntLoadingCircle.Active = false;
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

      

        /// <summary>
        ///点击右键菜单，实现功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu_view_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {

                // Items are matched by Name, not by reference; refresh shows the loading circle
                // again until the next reply.
                if (e.ClickedItem.Name.Equals(this.menuitem_refresh.Name)) //刷新排期单明细
                {
                    RefreshScheduleDetailData(true);
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
 
        private void view_main_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                this.view_main.Cursor = Cursors.Arrow;
                // The ContextMenuStrip is swapped before the right button is released, which is
                // when the menu is shown, so the choice made here decides whether it opens.
                if (e.Button == MouseButtons.Right)
                {
                    DataGridView.HitTestInfo hit = this.view_main.HitTest(e.X, e.Y);
                    // A right click on a column header or the top-left corner cell gets no refresh
                    // menu; any other point in the grid gets it back.
                    if (hit.Type == DataGridViewHitTestType.ColumnHeader || hit.Type == DataGridViewHitTestType.TopLeftHeader)
                    {
                        this.view_main.ContextMenuStrip = null;
                    }
                    else
                    {
                        this.view_main.ContextMenuStrip = this.menu_view;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 行绘制完成后调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void view_main_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                //显示行索引
                using (SolidBrush b = new SolidBrush(this.view_main.RowHeadersDefaultCellStyle.ForeColor))
                {
                    int rowsPaintIndex = 0;
                    // Rows are numbered from the bottom: with 5 rows, row index 0 shows 5 and row
                    // index 4 shows 1.
                    rowsPaintIndex = this.view_main.RowCount - e.RowIndex;
                    //
                    string strRowNumber = rowsPaintIndex.ToString();
                    // The number is drawn in the row header, 10 pixels right and 5 down from the
                    // row's top-left corner, in the column header font.
                    e.Graphics.DrawString(strRowNumber, this.view_main
                        .ColumnHeadersDefaultCellStyle.Font, b, e.RowBounds.Location.X + 10,
                        e.RowBounds.Location.Y + 5);
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void view_main_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

        }

        private void view_main_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (GlobalInfo.g_iconGridViewLayOut != null) 
                {

                    // With the designer's row header width of 40 the icon is drawn at x 11, y 3,
                    // inside the top-left header cell.
                    e.Graphics.DrawIcon(GlobalInfo.g_iconGridViewLayOut, (this.view_main.RowHeadersWidth / 2) - 9, 3);
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void menu_view_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                int selectedCount = this.view_main.SelectedRows.Count;

            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        #endregion
    }

}
