/*
 * Shows a paged grid of pending in/out storage records for the logged-in trader and keeps a
 * floating profit/loss column current from pushed quotes. A query built from the toolbar is sent
 * with message id 19002 and stored in m_dirCondition, which paging and the monitor timer reuse.
 * Each 19002 reply goes through MsgResponse to InitViewData, which keeps the raw rows in
 * DataTable_Source and binds a formatted copy to view_main. Pushed quotes and the global quote
 * list feed m_QuoteQueue; a background thread drains it, prices matching raw rows, and posts the
 * results to UpdateViewData on the UI thread. m_bIsRefresh is set while the grid is rebound, and
 * during that window pushed quotes and P/L writes are skipped.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DockForm;
using HolyskyComm;
using HolyskyComm.library;
using System.Data;
using System.Threading;
using System.Reflection;

namespace MemberRiskClient
{
    public partial class WaitInOutStorageForm : DockContent, IFormSetting, IMessageDeal
    {
        #region 私有成员

        /// <summary>
        /// 消息客户端
        /// </summary>
        private HolyskyComm.message.HSMessageClient m_oMessageClient = new HolyskyComm.message.HSMessageClient();

        /// <summary>
        /// 持久连接标识
        /// </summary>
        private string m_szIdentity = string.Empty;

        /// <summary>
        /// Grid数据表:源数据
        /// </summary>
        private DataTable m_dtDataTable;
        /// <summary>
        /// Gird数据表:显示数据
        /// </summary>
        private DataTable m_dtViewTable = new DataTable();

        /// <summary>
        /// 是否正在刷新Grid
        /// </summary>
        private bool m_bIsRefresh = false;

        /// <summary>
        /// 行情消息队列
        /// </summary>
        private Queue<Quote> m_QuoteQueue = new Queue<Quote>();
        /// <summary>
        /// 线程:运算行情
        /// </summary>
        private Thread m_DealQuoteThread;
        /// <summary>
        /// 是否在进行监控
        /// </summary>
        private bool m_bIsMonitor = false;
        /// <summary>
        /// 停止G处理行情消息线程
        /// </summary>
        private bool m_bStopDealQuoteThread = true;
        /// <summary>
        /// 请求条件
        /// </summary>
        private Dictionary<string, object> m_dirCondition;

        #endregion

        #region 属性

        /// <summary>
        /// Returns the DataRow behind the first selected grid row, or null when nothing is
        /// selected. That row belongs to the bound display table, so its quantity and price cells
        /// hold the "n0" formatted strings written by InitViewData, not raw numbers. MultiSelect is
        /// off in the designer, so at most one row is selected.
        /// </summary>
        private DataRow SelectedRow
        {
            get
            {
                if (view_main.SelectedRows != null && view_main.SelectedRows.Count > 0)
                {
                    // DataBoundItem is a DataRowView because view_main is always bound to a
                    // DataTable, whose DefaultView supplies the rows; .Row reaches the underlying
                    // DataRow.
                    return ((((DataRowView)(view_main.SelectedRows[0].DataBoundItem)).Row));
                }
                return null;
            }
        }

        /// <summary>
        /// Holds the raw, unformatted rows of the last 19002 reply. The quote thread reads the
        /// backing field directly rather than this property.
        /// </summary>
        private DataTable DataTable_Source
        {
            get
            {
                // A null field, left by RefreshWaitInoutStorageData, or a table with no columns is
                // replaced by an empty table with the thirteen source columns, so UI-thread
                // callers always get a usable schema.
                if (this.m_dtDataTable == null || this.m_dtDataTable.Columns.Count <= 0)
                {
                    this.m_dtDataTable = new DataTable();

                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_did);//交易商ID
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_rcid);//结算会员ID
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_id);//id
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_dcode);//交易商编号
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_dname);//交易商名称
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_dcateid);//交易商类型
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_ctid);//商品ID
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_ctname);//商品名称
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_bsflag);//买卖方向
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_qty);//数量
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_freezeqty);//冻结数量
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_price);//持仓价格
                    this.m_dtDataTable.Columns.Add(MyKeys.WaitInOutStorage_res_time);//履约日期
                }

                return this.m_dtDataTable;
            }
            set
            {
                // Null may be assigned; the next get builds an empty schema again.
                this.m_dtDataTable = value;
            }
        }
        #endregion

        #region 构造函数

        /// <summary>
        /// Sets the page size to 100, which overrides the 50 from the designer, then applies
        /// styling. Nothing here touches the network; the connection and the quote thread start in
        /// OnLoad.
        /// </summary>
        public WaitInOutStorageForm()
        {
            // This must run first, because ntViewTool and view_main, which the next lines
            // configure, are created inside it.
            InitializeComponent();
            //每页记录数
            ntViewTool.PageRecordCount = 100;
            //设置Form样式
            SetFormStyle();
            //设置Form语言
            SetLanguage();
        }

        #endregion

        #region 父类重载

        /// <summary>
        /// 重载OnClosing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Ends the quote thread's loop, so no thread is left invoking on the closed form.
            this.m_bStopDealQuoteThread = false;
            // The client connected in OnLoad is disposed when the form closes.
            if (this.m_oMessageClient != null)
            {
                this.m_oMessageClient.Dispose();
            }
        }
        /// <summary>
        /// 重载OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // Reading Handle creates the window handle if it does not exist yet. Combined with
                // ToString(), it gives each open instance its own identity, which is sent as
                // Sender on every request this form makes.
                m_szIdentity = this.ToString() + "_" + this.Handle.ToString();
                m_oMessageClient.Identity = m_szIdentity;
                //事件注册
                m_oMessageClient.MessageReceived += new EventHandler<HolyskyComm.message.MessageEventArgs>(this.Message_MessageReceived);

                // Connects first, then subscribes to NoticeGoodsChange push messages. Those
                // messages arrive in Message_MessageReceived and become quotes for the P/L thread.
                m_oMessageClient.Connect(HolyskyComm.message.HSMessageServer.ServerSite);
                m_oMessageClient.Subscibe(string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeGoodsChange, (int)enHSMessageType.Push));


                //初始化界面
                InitView();
                //初始化控件
                InitControl();

                // The thread is created at most once per form. It starts after InitView and
                // InitControl, with a null source table, so it idles until quotes are queued and
                // data has loaded.
                if (m_DealQuoteThread == null)
                {
                    m_DealQuoteThread = new Thread(new ThreadStart(DealQuoteMenthd));
                }
                m_DealQuoteThread.IsBackground = true;
                m_DealQuoteThread.Start();

            }
            catch (Exception ex)
            {
                // On any setup failure the client is disposed and the error is logged. The form
                // stays open, and if the failure came before Start, it has no quote thread.
                if (this.m_oMessageClient != null)
                {
                    this.m_oMessageClient.Dispose();
                }

                Program.g_HSLog.Write(ex);
            }
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// Reduces the picker value to a day boundary; the round trip through "yyyy-MM-dd" drops
        /// the time of day. With isfirst true it returns 00:00:00 of the chosen day, otherwise
        /// 23:59:59 of it, which is the next midnight minus one second. For example, a picker at
        /// 14:30 gives 00:00:00 or 23:59:59 on the same day. RefreshWaitInoutStorageData calls it
        /// with true.
        /// </summary>
        private DateTime GetDTPTime(DateTimePicker dtp, bool isfirst)
        {
            DateTime dt;
            dt = DateTime.Parse(dtp.Value.ToString("yyyy-MM-dd"));
            if (isfirst)
            {
                return dt;
            }
            else
            {
                return dt.AddDays(1).AddSeconds(-1);
            }
        }


        /// <summary>
        /// Builds the display schema: the thirteen source columns plus bsflagstr, canqty and
        /// floatpl, sixteen in all. It binds the schema once so the grid generates one column per
        /// field, and the rest of the method then configures those columns by name.
        /// </summary>
        private void InitView()
        {
            try
            {
                m_dtViewTable = new DataTable();

                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_did);//交易商ID
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_rcid);//结算会员ID
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_id);//id
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_dcode);//交易商编号
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_dname);//交易商名称
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_dcateid);//交易商类型
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_ctid);//商品ID
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_ctname);//商品名称
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_bsflag);//买卖方向
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_bsflagstr);//买卖方向
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_qty);//数量
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_freezeqty);//冻结数量
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_canqty);//可排期数量
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_price);//持仓价格
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_floatpl);//浮动盈亏
                this.m_dtViewTable.Columns.Add(MyKeys.WaitInOutStorage_res_time);//履约日期

                this.view_main.DataSource = m_dtViewTable;



                // bsflag and bsflagstr share a header. Only bsflagstr stays visible, showing the
                // mapped direction text.
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_did].HeaderText = "交易商id";//交易商ID
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_rcid].HeaderText = "结算会员id";//结算会员ID
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_id].HeaderText = "id";//id
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcode].HeaderText = "交易商编号";//交易商编号
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dname].HeaderText = "交易商名称";//交易商名称
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcateid].HeaderText = "交易商类型";//交易商类型
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctid].HeaderText = "商品id";//商品ID
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctname].HeaderText = "商品名称";//商品名称
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflag].HeaderText = "履约方向";//买卖方向
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflagstr].HeaderText = "履约方向";//买卖方向
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_qty].HeaderText = "履约数量";//数量
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_freezeqty].HeaderText = "冻结数量";//冻结数量
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_canqty].HeaderText = "可排期数量";//可排期数量
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_price].HeaderText = "价格";//持仓价格
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_floatpl].HeaderText = "浮动盈亏";//浮动盈亏
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_time].HeaderText = "履约日期";//履约日期


                // DisplayedCells sizes each column to its visible cells, and these minimum widths
                // act as a floor.
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_did].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_did].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_rcid].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_rcid].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_id].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_id].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcode].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcode].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dname].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dname].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcateid].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcateid].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctid].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctid].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctname].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctname].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflag].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflag].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflagstr].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflagstr].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_qty].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_qty].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_freezeqty].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_freezeqty].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_canqty].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_canqty].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_price].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_price].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_floatpl].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_floatpl].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_time].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_time].MinimumWidth = 150;

                // The raw ids, raw direction and frozen quantity stay in the grid but hidden.
                // UpdateViewData matches rows on the hidden id cell, and the schedule menu reads
                // ctid, freezeqty and id through SelectedRow.
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_did].Visible = false;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_rcid].Visible = false;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_id].Visible = false;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctid].Visible = false;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflag].Visible = false;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_freezeqty].Visible = false;



                this.view_main.Columns[MyKeys.WaitInOutStorage_res_did].Tag = 0;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_rcid].Tag = 0;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_id].Tag = 0;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctid].Tag = 0;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflag].Tag = 0;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_freezeqty].Tag = 0;

                // Programmatic mode stops a header click from sorting on its own. The order shown
                // comes from the time-descending sort that InitViewData sets.
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_did].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_rcid].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_id].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcode].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dname].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcateid].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctid].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctname].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflag].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflagstr].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_qty].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_freezeqty].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_canqty].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_price].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_floatpl].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_time].SortMode = DataGridViewColumnSortMode.Programmatic;


                // Text columns are left-aligned, numeric columns right-aligned, and the date is
                // centred.
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_did].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_rcid].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_id].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcode].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dname].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_dcateid].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctid].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_ctname].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflag].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_bsflagstr].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_qty].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_freezeqty].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_canqty].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_price].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_floatpl].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.WaitInOutStorage_res_time].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;


                new HolyskyComm.tool.HSDataGridViewColumnSelector(view_main);
                // This is turned off after the first binding. Later DataSource swaps in
                // InitViewData and b_monitor_Click use tables with the same column names, and they
                // map onto these configured columns instead of regenerating plain ones.
                this.view_main.AutoGenerateColumns = false;
                MyDataGridView.KeepColumns(this.view_main);

            }
            catch (Exception ex)
            {
                // Errors here are only logged, and the grid may be left partly configured.
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread for each 19002 reply. m_bIsRefresh stays raised for the whole
        /// rebuild, so MsgResponse drops pushed quotes and UpdateViewData skips rows being
        /// replaced. The finally block always lowers it, even when a conversion below throws.
        /// </summary>
        private void InitViewData(MyPage page, DataTable data)
        {
            this.m_bIsRefresh = true;
            try
            {
                // The raw table is stored first, so the quote thread prices against the new rows.
                // A null data stores null, and the getter then returns an empty schema.
                this.DataTable_Source = data;


                int index = 0;
                // The position of the selected row is kept, not its identity. After the rebind the
                // same index is reselected, which may now hold a different record.
                if (this.view_main.SelectedRows.Count > 0)
                {
                    index = this.view_main.SelectedRows[0].Index;
                }

                if (page != null && data != null)
                {
                    // The server page is zero-based and the pager is one-based, so page 0 shows as
                    // 1. ntViewTool_PageChangeEvent reverses this by subtracting 1.
                    this.ntViewTool.CurPage = page.page + 1;
                    this.ntViewTool.RecordTotalCount = page.tlcount;

                    // Select() with no filter returns every row as an array, in table order.
                    DataRow[] rows = this.DataTable_Source.Select();
                    if (rows != null)
                    {
                        // Copy then Clear yields an empty table with the sixteen display columns.
                        // m_dtViewTable is never filled and stays an empty template.
                        DataTable dt = this.m_dtViewTable.Copy();
                        dt.Rows.Clear();
                        foreach (DataRow row in rows)
                        {
                            DataRow rr = dt.NewRow();
                            rr[MyKeys.WaitInOutStorage_res_did] = row[MyKeys.WaitInOutStorage_res_did];
                            rr[MyKeys.WaitInOutStorage_res_rcid] = row[MyKeys.WaitInOutStorage_res_rcid];
                            rr[MyKeys.WaitInOutStorage_res_id] = row[MyKeys.WaitInOutStorage_res_id];
                            rr[MyKeys.WaitInOutStorage_res_ctid] = row[MyKeys.WaitInOutStorage_res_ctid];
                            rr[MyKeys.WaitInOutStorage_res_ctname] = row[MyKeys.WaitInOutStorage_res_ctname];
                            rr[MyKeys.WaitInOutStorage_res_bsflag] = row[MyKeys.WaitInOutStorage_res_bsflag];
                            // Quantities and price are shown with "n0", which adds group
                            // separators and no decimals; for example, 12000 shows as "12,000" in
                            // a culture that groups with commas. The raw values stay in
                            // DataTable_Source for the P/L calculation.
                            rr[MyKeys.WaitInOutStorage_res_qty] = Convert.ToDecimal(row[MyKeys.WaitInOutStorage_res_qty]).ToString("n0");
                            rr[MyKeys.WaitInOutStorage_res_freezeqty] = Convert.ToDecimal(row[MyKeys.WaitInOutStorage_res_freezeqty]).ToString("n0");
                            rr[MyKeys.WaitInOutStorage_res_price] = Convert.ToDecimal(row[MyKeys.WaitInOutStorage_res_price]).ToString("n0");
                            // floatpl starts as the global blank marker until the quote thread
                            // posts a value for this record's id.
                            rr[MyKeys.WaitInOutStorage_res_floatpl] = GlobalInfo.g_szPriceBlankFlag;
                            rr[MyKeys.WaitInOutStorage_res_time] = row[MyKeys.WaitInOutStorage_res_time];
                            rr[MyKeys.WaitInOutStorage_res_dcode] = row[MyKeys.WaitInOutStorage_res_dcode];
                            rr[MyKeys.WaitInOutStorage_res_dname] = row[MyKeys.WaitInOutStorage_res_dname];

                            // int.TryParse always writes its out value, so an unparsable type
                            // becomes 0, not -1, before it is used as the dictionary key.
                            int iDType = -1;//1现货账户 2现货交易商 3现货结算 4现货会员 5非现货会员
                            int.TryParse(row[MyKeys.WaitInOutStorage_res_dcateid].ToString(), out iDType);
                            rr[MyKeys.WaitInOutStorage_res_dcateid] = GlobalInfo.g_dirLoginAccountType[iDType];

                            int bsflag = 1;
                            // As above, an unparsable direction becomes 0. A code found in
                            // dir_BSType is shown as its text; any other code is shown as the
                            // number itself, so an unknown 3 appears as "3".
                            int.TryParse(row[MyKeys.WaitInOutStorage_res_bsflag].ToString(), out bsflag);//1-买 2-卖
                            if (GlobalInfo.dir_BSType.ContainsKey(bsflag))
                            {
                                rr[MyKeys.WaitInOutStorage_res_bsflagstr] = GlobalInfo.dir_BSType[bsflag];//1-买 2-卖
                            }
                            else
                            {
                                rr[MyKeys.WaitInOutStorage_res_bsflagstr] = bsflag;
                            }
                            //计算可排期数量：可排期数量=数量-冻结
                            decimal qty = Convert.ToDecimal(row[MyKeys.WaitInOutStorage_res_qty]);
                            decimal freezeqty = Convert.ToDecimal(row[MyKeys.WaitInOutStorage_res_freezeqty]);
                            // For example, quantity 10 with 3 frozen gives 7. The decimal is
                            // stored in a column added without a type, so it is kept as text.
                            rr[MyKeys.WaitInOutStorage_res_canqty] = qty - freezeqty;

                            dt.Rows.Add(rr);
                        }

                        // A bound DataTable shows its DefaultView, so this sort puts rows in
                        // descending fulfilment-date order.
                        dt.DefaultView.Sort = string.Format("{0} desc",MyKeys.WaitInOutStorage_res_time);
                        this.view_main.DataSource = dt;

                        //运算行情
                        if (GlobalInfo.g_oQuoteList != null)
                        {
                            // Every quote already held globally is queued, so new rows get a P/L
                            // without waiting for the next push. These are queued as they are,
                            // while pushed quotes are queued through Copy().
                            foreach (Quote item in GlobalInfo.g_oQuoteList)
                            {
                                lock (m_QuoteQueue)
                                {
                                    this.m_QuoteQueue.Enqueue(item);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no page or no data, the grid shows an empty table and the pager is left
                    // as it was.
                    this.view_main.DataSource = this.m_dtViewTable.Copy();
                }

                // Restores the selection by position. For example, with index 4 and 10 rows, row 4
                // is selected and scrolled to the top; with only 3 rows, nothing is selected.
                this.view_main.ClearSelection();
                if (this.view_main.RowCount > 0 && index < this.view_main.RowCount)
                {
                    this.view_main.Rows[index].Selected = true;
                    this.view_main.FirstDisplayedScrollingRowIndex = index;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            finally
            {
                this.m_bIsRefresh = false;
            }
        }


        /// <summary>
        /// 初始化控件data
        /// </summary>
        private void InitControl()
        {
            try
            {
                // Filters start at today. The combo binds the direction dictionary, displaying
                // each Value and returning its Key. Index 0 is selected, and
                // RefreshWaitInoutStorageData treats index 0 as no direction filter.
                dtp_time.Value = DateTime.Now;
                if (GlobalInfo.dir_BSType != null && GlobalInfo.dir_BSType.Count > 0)
                {
                    BindingSource oBindingSource = new BindingSource();
                    oBindingSource.DataSource = GlobalInfo.dir_BSType;
                    this.cb_buysellflag.DataSource = oBindingSource;
                    this.cb_buysellflag.DisplayMember = "Value";//Value
                    this.cb_buysellflag.ValueMember = "Key";//Key

                    if (cb_buysellflag.Items.Count > 0)
                    {
                        cb_buysellflag.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.cb_buysellflag.DataSource = null;
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }


        /// <summary>
        /// b_monitor_Click locks the query inputs while monitoring. This keeps the stored
        /// m_dirCondition, which the timer keeps resending, matching what the toolbar shows.
        /// </summary>
        private void enableControl(bool enable)
        {
            this.dtp_time.Enabled = enable;
            this.cb_buysellflag.Enabled = enable;
            t_qty.Enabled = enable;
            this.nud_interval.Enabled = enable;
            this.b_reset.Enabled = enable;

        }


        /// <summary>
        /// Builds a 19002 query for page 0 from the toolbar, sends it, and keeps the same
        /// dictionary in m_dirCondition for paging and the monitor timer. Only b_monitor_Click
        /// calls it. The reply arrives later through Message_MessageReceived.
        /// </summary>
        private void RefreshWaitInoutStorageData()
        {
            try
            {
                HSMessageStruct oRequest = new HSMessageStruct();
                // The Sign is formatted from id 19002, the Request type and a global quantity.
                // MsgResponse picks the reply up by the same id 19002 with the Response type.
                oRequest.Sign = string.Format(GlobalInfo.g_MsgFormat, 19002, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                oRequest.Sender = this.m_szIdentity;
                oRequest.Receiver = Program.g_BizComm.ServiceIdentity;

                Dictionary<string, object> dir = new Dictionary<string, object>();

                // The rcid filter is the did of the logged-in trader.
                dir.Add(MyKeys.WaitInOutStorage_req_rcid, GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_lDid);
                dir.Add(MyKeys.View_page, 0);
                dir.Add(MyKeys.View_pagecount, this.ntViewTool.PageRecordCount);
                //时间参数
                dir.Add(MyKeys.WaitInOutStorage_req_stdate, GetDTPTime(dtp_time, true).ToString("yyyy-MM-dd HH:mm:ss"));
                //买卖方向
                if (cb_buysellflag.SelectedIndex > 0)
                {
                    // Only an index above 0 adds a direction. The first entry sends no bsflag key
                    // at all. SelectedValue is the dictionary key bound in InitControl.
                    dir.Add(MyKeys.WaitInOutStorage_req_bsflag, this.cb_buysellflag.SelectedValue);
                }

                int qty = 0;
                // Empty text, or text that does not parse as an int, leaves qty at 0, and a value
                // of 0 or less adds no quantity filter. For example, an empty box sends no qty
                // key, while "50" sends 50.
                int.TryParse(t_qty.Text, out qty);
                if (qty > 0)
                {
                    dir.Add(MyKeys.WaitInOutStorage_req_qty, qty);
                }

                oRequest.Content = dir;
                // The same dictionary object is both sent and stored, and paging later changes its
                // page entries in place.
                m_dirCondition = dir;
                this.m_oMessageClient.Notify(oRequest.Receiver, oRequest.oMessageDocument);

                // This drops the old rows. Until the reply is loaded, the getter returns a fresh
                // empty table with the source columns, and the quote thread, which reads the
                // field, finds nothing to price.
                this.DataTable_Source = null;
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        #endregion

        #region IFormSetting 成员
        /// <summary>
        /// Has no body; the form's texts come from the designer.
        /// </summary>
        public void SetLanguage()
        {
        }

        /// <summary>
        /// 设置Form样式
        /// </summary>
        public void SetFormStyle()
        {
            // Enables form-level double buffering. DataGridView.DoubleBuffered is protected, so it
            // is set through reflection with NonPublic instance binding, which cuts flicker while
            // P/L cells repaint.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.view_main.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this.view_main, true, null);

            this.Icon = Program.g_Picture.GetIcon("fico_inoutstorage");

            SetGridViewStytle();
        }

        /// <summary>
        /// 设置datagridview的grid skin
        /// </summary>
        private void SetGridViewStytle()
        {
            // Colours and font come from the global grid skin and replace the designer values.
            // Header height resizing is switched off here, overriding the designer's AutoSize.
            this.view_main.BackgroundColor = GlobalInfo.g_cDataGridViewSkin.m_cBackgroundColor;
            this.view_main.AlternatingRowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cAlternatingRowsBackColor;
            this.view_main.GridColor = GlobalInfo.g_cDataGridViewSkin.m_cGridColor;
            this.view_main.RowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cRowsDefaultBackColor;
            this.view_main.RowsDefaultCellStyle.SelectionBackColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsBackColor;
            this.view_main.RowsDefaultCellStyle.SelectionForeColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsForeColor;
            this.view_main.RowsDefaultCellStyle.Font = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont;
            this.view_main.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            this.view_main.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.view_main.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            this.view_main.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        }
        #endregion

        #region IMessageDeal 成员

        /// <summary>
        /// Runs on whatever thread the message client raises events on, and only forwards the
        /// message to MsgResponse on the UI thread. BeginInvoke needs a window handle, so messages
        /// arriving before the handle exists or after it is gone are dropped. The as cast passes
        /// null on when the annex is not an HSMessageStruct.
        /// </summary>
        public void Message_MessageReceived(object sender, HolyskyComm.message.MessageEventArgs e)
        {
            try
            {
                HSMessageStruct oResponse = e.Message.Annex as HSMessageStruct;
                GlobalInfo.Del_MessageResponse dlgMsg = new GlobalInfo.Del_MessageResponse(MsgResponse);
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(dlgMsg, oResponse);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread. Two message ids are handled, and any other id is ignored.
        /// </summary>
        public void MsgResponse(HSMessageStruct msg)
        {
            try
            {
                switch (msg.MsgId)
                {
                    //主菜单动态行情获取
                    case (int)enMessageId.NoticeGoodsChange:
                        // Pushed quotes are dropped while InitViewData is rebuilding the grid,
                        // because that method queues the whole global quote list itself.
                        if (msg.MsgType == HolyskyComm.library.enHSMessageType.Push && !this.m_bIsRefresh)
                        {
                            Quote oQuote = msg.Content as Quote;
                            if (oQuote != null)
                            {
                                lock (m_QuoteQueue)
                                {
                                    this.m_QuoteQueue.Enqueue(oQuote.Copy());
                                }
                            }
                        }
                        break;

                    case 19002:
                        // Only the Response type is handled. The page and the body must both be
                        // present, or the grid stays unchanged; the timer can still restart either
                        // way.
                        if (msg.MsgType == HolyskyComm.library.enHSMessageType.Response)
                        {
                            Dictionary<string, object> dir = msg.Content as Dictionary<string, object>;
                            if (dir.ContainsKey(MyKeys.WaitInOutStorage_res_body) && dir.ContainsKey(MyKeys.DataPacket_body_page))
                            {
								InitViewData(dir[MyKeys.DataPacket_body_page] as MyPage, dir[MyKeys.WaitInOutStorage_res_body] as DataTable);
                            }

                            // This keeps the monitor cycle going. The timer starts only after a
                            // reply, and each Tick sends one request and stops the timer, so the
                            // interval counts from each reply. For example, with 5 s, a reply at
                            // time t leads to a request at t+5, and its reply starts the timer
                            // again.
                            if (m_bIsMonitor)
                            {
                                this.timer_monitor.Start();
                            }
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

        }

        #endregion

        #region GridView
        /// <summary>
        /// Opens the schedule dialog for the selected record, passing its contract, its schedulable
        /// quantity and its id. Nothing happens when no row is selected or when ctid does not parse
        /// to a positive value.
        /// </summary>
        private void menu_view_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Name.Equals("menuitem_schedule") && this.SelectedRow != null)
                {
                    long ctid = -1;
                    long.TryParse(this.SelectedRow[MyKeys.WaitInOutStorage_res_ctid].ToString(), out ctid);
                    if (ctid > 0)
                    {
                        ContractInfo oContract = GlobalInfo.g_oContractList.GetLock(ctid);
                        decimal qty = 0;
                        // The display row holds "n0" strings. decimal.TryParse with the default
                        // number style accepts group separators, so "1,200" minus a frozen "200"
                        // passes 1000 to the dialog.
                        decimal.TryParse(this.SelectedRow[MyKeys.WaitInOutStorage_res_qty].ToString(), out qty);
                        decimal freqty = 0;
                        decimal.TryParse(this.SelectedRow[MyKeys.WaitInOutStorage_res_freezeqty].ToString(), out freqty);
                        long storageid = -1;//--入库单id【无需显示】
                        long.TryParse(this.SelectedRow[MyKeys.WaitInOutStorage_res_id].ToString(), out storageid);

                        ScheduleApplyForm frm = new ScheduleApplyForm(oContract, (qty - freqty), storageid);
                        // On OK the timer is stopped and started, which restarts its countdown.
                        // The next Tick, and the reload of m_dirCondition that comes with it, then
                        // happens one full interval after the dialog closes.
                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            this.timer_monitor.Stop();
                            this.timer_monitor.Start();
                        }
                        // Under Mono, message boxes the dialog owns lay it out from the finalizer
                        // once its fonts are freed, which ends the program; disposing detaches them.
                        frm.Dispose();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Resets the cursor. On a right-click it decides whether the grid's menu applies: over the
        /// column header row or the top-left corner the menu is detached, so none opens there, and
        /// anywhere else it is put back. MouseDown comes before the context-menu request.
        /// </summary>
        private void view_main_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                this.view_main.Cursor = Cursors.Arrow;

                if (e.Button == MouseButtons.Right)
                {
                    DataGridView.HitTestInfo oSelectedCell = this.view_main.HitTest(e.X, e.Y);
                    if (oSelectedCell.Type == DataGridViewHitTestType.ColumnHeader || oSelectedCell.Type == DataGridViewHitTestType.TopLeftHeader)
                    {
                        this.view_main.ContextMenuStrip = null;
                    }
                    else
                    {
                        this.view_main.ContextMenuStrip = this.menu_view;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }


        /// <summary>
        /// Draws a row number in each row header, counting down from the bottom. With 5 rows, index
        /// 0 shows "5" and index 4 shows "1". The text is placed 10 px right of and 5 px below the
        /// row's top-left corner, in the column header font.
        /// </summary>
        private void view_main_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                using (SolidBrush b = new SolidBrush(this.view_main.RowHeadersDefaultCellStyle.ForeColor))
                {
                    int rowNumber = 0;
                    rowNumber = (this.view_main.RowCount - e.RowIndex);
                    string strRowNumber = rowNumber.ToString();
                    e.Graphics.DrawString(strRowNumber, this.view_main.ColumnHeadersDefaultCellStyle.Font, b, e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 5);
                }
            }
            catch (Exception ex)
            {

                Program.g_HSLog.Write(ex);
            }
        }


        /// <summary>
        /// Has no body; cell colouring is done in view_main_CellPainting.
        /// </summary>
        private void view_main_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

        }

        /// <summary>
        /// Draws the global layout icon in the top-left header cell. With RowHeadersWidth 40, x =
        /// 40/2 - 9 = 11, and y = 3. Nothing is drawn when the icon is null.
        /// </summary>
        private void view_main_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (GlobalInfo.g_iconGridViewLayOut != null)
                {
                    e.Graphics.DrawIcon(GlobalInfo.g_iconGridViewLayOut, this.view_main.RowHeadersWidth / 2 - 9, 3);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// The schedule item is hidden when no row is selected, which leaves the opened menu
        /// without it.
        /// </summary>
        private void menu_view_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                menuitem_schedule.Visible = this.view_main.SelectedRows.Count > 0;
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        #endregion

        #region 合约行情计算
        /// <summary>
        /// Each pass handles at most one quote. It finds every source row whose ctid equals the
        /// quote's id, computes each row's floating P/L, collects the results by order id, and
        /// posts them to UpdateViewData.
        /// </summary>
        private void DealQuoteMenthd()
        {
            // The loop keeps running while this flag is true: the field starts as true and
            // OnClosing clears it. This is a background thread, so it does not keep the process
            // alive on exit.
            while (this.m_bStopDealQuoteThread)
            {
                try
                {
                    // A fresh dictionary is made each pass, and it is posted only when it is not
                    // empty.
                    Dictionary<string, HoldFloatInfo> dir = new Dictionary<string, HoldFloatInfo>();

                    Quote quote = null;
                    lock (m_QuoteQueue)
                    {
                        if (m_QuoteQueue.Count > 0)
                        {
                            quote = m_QuoteQueue.Dequeue();
                        }
                    }

                    if (quote != null)
                    {
                        // This reads a copy of the source table, so InitViewData swapping
                        // DataTable_Source on the UI thread does not change the rows iterated
                        // here. The field is read, not the getter: its empty table, made on this
                        // thread, could replace the data the UI thread has just loaded. While a
                        // reload is pending, or the table has no columns, quotes match nothing.
                        DataTable dt = this.m_dtDataTable;
                        // The filter matches on the quote's id as text; for example, a quote with
                        // id 12 selects rows where ctid='12'.
                        DataRow[] rows = dt == null || dt.Columns.Count <= 0 ? new DataRow[0] : dt.Copy().Select(string.Format("{0}='{1}'", MyKeys.WaitInOutStorage_res_ctid, quote.id));
                        foreach (DataRow row in rows)
                        {
                            //合约id
                            int ctid = -1;
                            // A ctid that does not parse becomes 0.
                            int.TryParse(row[MyKeys.WaitInOutStorage_res_ctid].ToString(), out ctid);
                            //合约
                            ContractInfo contract = GlobalInfo.g_oContractList.GetLock(ctid);
                            if (contract != null)
                            {
                                // The quote is stored on the shared contract object from this
                                // background thread, before the contract's last price is read
                                // below.
                                contract.QuoteInfo = quote;

                                HoldFloatInfo oHoldFloatInfo = new HoldFloatInfo();
                                oHoldFloatInfo.m_lContractId = ctid;
                                // The record id becomes the order id. UpdateViewData matches grid
                                // rows on this value as text.
                                long.TryParse(row[MyKeys.WaitInOutStorage_res_id].ToString(), out oHoldFloatInfo.m_lOrderId);
                                int iBSType = 1;
                                int.TryParse(row[MyKeys.WaitInOutStorage_res_bsflag].ToString(), out iBSType);
                                oHoldFloatInfo.m_iBSType = iBSType;
                                decimal dbQty = 0;
                                // Quantity and price are read from the raw source rows, not from
                                // the formatted display copy.
                                decimal.TryParse(row[MyKeys.WaitInOutStorage_res_qty].ToString(), out dbQty);
                                oHoldFloatInfo.m_dbQty = dbQty;
                                decimal dbHoldPrice = 0;
                                decimal.TryParse(row[MyKeys.WaitInOutStorage_res_price].ToString(), out dbHoldPrice);
                                oHoldFloatInfo.m_dbHoldPrice = dbHoldPrice;
                                int bsflag = 1;
                                // Both branches read the same latest price; the direction only
                                // sets the sign. Buy gives 1, and any other value gives -1,
                                // including 0 from an unparsable direction.
                                if (oHoldFloatInfo.m_iBSType == Convert.ToInt32(enCtBuySellFlag.Buy))//买持有方向
                                {
                                    decimal.TryParse(contract.GetCurLastPrice_sz(), out oHoldFloatInfo.m_dbClosePrice);//平仓价格以当前合约的最新价为准
                                }
                                else
                                {
                                    decimal.TryParse(contract.GetCurLastPrice_sz(), out oHoldFloatInfo.m_dbClosePrice);//平仓价格以当前合约的最新价为准
                                    bsflag = -1;
                                }
                                // For example, hold 100, last 105, quantity 3 and unit 10 give
                                // (105-100)×3×10 = 150 for a buy and -150 for anything else.
                                oHoldFloatInfo.m_dbFloat = (oHoldFloatInfo.m_dbClosePrice - oHoldFloatInfo.m_dbHoldPrice) * oHoldFloatInfo.m_dbQty * contract.m_iAgreeUnit * bsflag;

                                // When two rows share an order id, only the first is kept.
                                if (!dir.ContainsKey(oHoldFloatInfo.m_lOrderId.ToString()))
                                {
                                    dir.Add(oHoldFloatInfo.m_lOrderId.ToString(), oHoldFloatInfo);
                                }
                            }
                        }
                    }

                    lock (m_QuoteQueue)
                    {
                        // When more than 100 quotes are waiting, the 100 oldest are discarded. For
                        // example, 150 waiting leaves 50, and 101 leaves one. Without this, pushes
                        // arriving faster than one quote per pass would grow the queue without
                        // limit.
                        if (m_QuoteQueue.Count > 100)
                        {
                            for (int i = 0; i < 100; i++)
                            {
                                m_QuoteQueue.Dequeue();
                            }
                        }
                    }

                    if (dir != null && dir.Count > 0)
                    {
                        UpdateViewFloat dlg = new UpdateViewFloat(this.UpdateViewData);
                        // BeginInvoke does not wait, so the loop goes on while the UI thread
                        // writes the values.
                        this.BeginInvoke(dlg, dir);
                    }
                }
                catch (Exception ex)
                {
                    Program.g_HSLog.Write(ex);
                }

                // The 1 ms sleep runs on every pass, whether or not a quote was taken, so an empty
                // queue does not keep the loop spinning.
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// The signature used to post P/L results from the quote thread to UpdateViewData.
        /// </summary>
        public delegate void UpdateViewFloat(Dictionary<string, HoldFloatInfo> dir);
        /// <summary>
        /// Writes each posted P/L into the grid row whose id matches, formatted with two decimals,
        /// so 150 shows as "150.00". During PreOpen, PreClose and Break the blank marker is shown
        /// instead. Results posted while m_bIsRefresh is set are discarded, not retried.
        /// </summary>
        private void UpdateViewData(Dictionary<string, HoldFloatInfo> dir)
        {
            try
            {
                if (!m_bIsRefresh)
                {
                    string orderid;
                    foreach (DataGridViewRow row in this.view_main.Rows)
                    {
                        // The hidden id cell's text must equal the order id string built in
                        // DealQuoteMenthd for a row to match.
                        orderid = row.Cells[MyKeys.WaitInOutStorage_res_id].Value.ToString();

                        if (dir.ContainsKey(orderid))
                        {
                            HoldFloatInfo oHold = dir[orderid];
                            if (oHold != null)
                            {
                                if (GlobalInfo.g_iMarketStatus == Convert.ToInt32(enMarketStatus.PreOpen) || GlobalInfo.g_iMarketStatus == Convert.ToInt32(enMarketStatus.PreClose) || GlobalInfo.g_iMarketStatus == Convert.ToInt32(enMarketStatus.Break))
                                {
                                    row.Cells[MyKeys.WaitInOutStorage_res_floatpl].Value = GlobalInfo.g_szPriceBlankFlag;
                                }
                                else
                                {
                                    row.Cells[MyKeys.WaitInOutStorage_res_floatpl].Value = oHold.m_dbFloat.ToString("n2");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }




        /// <summary>
        /// Colours P/L cells by sign: negative green, positive red, zero black. The blank marker
        /// does not parse, so it keeps the default colour. Direction cells get a grey background.
        /// Only data cells are handled, since header cells have an index of -1.
        /// </summary>
        private void view_main_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    //设置着色
                    if (this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.WaitInOutStorage_res_floatpl))
                    {
                        decimal db = 0;
                        if (decimal.TryParse(this.view_main.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out db))
                        {
                            if (db < 0)
                            {
                                e.CellStyle.ForeColor = Color.Green;
                                e.CellStyle.SelectionForeColor = Color.Green;
                            }
                            else if (db > 0)
                            {
                                e.CellStyle.ForeColor = Color.Red;
                                e.CellStyle.SelectionForeColor = Color.Red;
                            }
                            else
                            {
                                e.CellStyle.ForeColor = Color.Black;
                                e.CellStyle.SelectionForeColor = Color.Black;
                            }
                        }
                    }
                    else if (this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.WaitInOutStorage_res_bsflag))
                    {
                        e.CellStyle.BackColor = Color.Gainsboro;
                        e.CellStyle.SelectionBackColor = Color.Gainsboro;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        #endregion
        /// <summary>
        /// Pager callback. It resends the stored query with a new page, so paging keeps the filters
        /// of the last search even if the toolbar has been edited since. It does nothing before the
        /// first query. For example, pager page 3 requests server page 2.
        /// </summary>
        private void ntViewTool_PageChangeEvent(int page)
        {
            try
            {
                if (this.m_dirCondition != null)
                {
                    HSMessageStruct oRequest = new HSMessageStruct();
                    oRequest.Sign = string.Format(GlobalInfo.g_MsgFormat, 19002, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                    oRequest.Sender = this.m_szIdentity;
                    oRequest.Receiver = Program.g_BizComm.ServiceIdentity;

                    // This writes into m_dirCondition itself, so later timer requests also ask for
                    // this page.
                    this.m_dirCondition[MyKeys.View_page] = page - 1;
                    this.m_dirCondition[MyKeys.View_pagecount] = this.ntViewTool.PageRecordCount;

                    oRequest.Content = this.m_dirCondition;

                    this.m_oMessageClient.Notify(oRequest.Receiver, oRequest.oMessageDocument);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 监控频率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_monitor_Tick(object sender, EventArgs e)
        {
            try
            {
                // Resends the stored query unchanged, including the last page requested.
                if (this.m_dirCondition != null)
                {
                    HSMessageStruct oRequest = new HSMessageStruct();
                    oRequest.Sign = string.Format(GlobalInfo.g_MsgFormat, 19002, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                    oRequest.Sender = this.m_szIdentity;
                    oRequest.Receiver = Program.g_BizComm.ServiceIdentity;

                    oRequest.Content = this.m_dirCondition;

                    this.m_oMessageClient.Notify(oRequest.Receiver, oRequest.oMessageDocument);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            // Stopping the timer after the send makes each Tick one-shot; MsgResponse starts it
            // again when a 19002 reply arrives while monitoring. The stop also runs when the send
            // fails, so monitoring then pauses until the timer is started again.
            this.timer_monitor.Stop();
        }

        /// <summary>
        /// Toggles monitoring. Starting locks the inputs, sends the query, clears the pager and
        /// grid, and converts the seconds box to milliseconds; for example, 5 becomes 5000 ms, and
        /// the minimum of 1 becomes 1000 ms. The timer is not started here. The reply is handled on
        /// the UI thread after this handler returns, and by then m_bIsMonitor is true, so the reply
        /// starts the timer. Stopping unlocks the inputs and stops the timer, and a reply arriving
        /// later no longer restarts it.
        /// </summary>
        private void b_monitor_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_bIsMonitor)
                {
                    this.b_monitor.Text = "开启监控";
                    this.b_monitor.BackColor = SystemColors.Control;
                    enableControl(true);
                    this.timer_monitor.Stop();
                }
                else
                {
                    this.b_monitor.Text = "停止监控";
                    this.b_monitor.BackColor = GlobalInfo.g_cVistaFormColor;
                    enableControl(false);
                    RefreshWaitInoutStorageData();

                    this.ntViewTool.CurPage = 0;
                    this.ntViewTool.RecordTotalCount = 0;
                    // The grid is emptied while the reply is awaited, and InitViewData rebinds it
                    // when data arrives.
                    this.view_main.DataSource = this.m_dtViewTable.Copy();

                    this.timer_monitor.Interval = (Convert.ToInt32(nud_interval.Value)) * 1000;
                }

                // The flag flips last, after either branch has finished.
                m_bIsMonitor = !m_bIsMonitor;
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Restores the toolbar defaults: today, the first direction (no filter), an empty
        /// quantity, and 5 seconds as in the designer. No query is sent, and the button is disabled
        /// while monitoring.
        /// </summary>
        private void b_reset_Click(object sender, EventArgs e)
        {
            this.dtp_time.Value = DateTime.Now;

            if (cb_buysellflag.Items.Count > 0)
            {
                cb_buysellflag.SelectedIndex = 0;
            }

            this.t_qty.Text = string.Empty;

            this.nud_interval.Value = 5;
        }

        /// <summary>
        /// Lets only digits and backspace (character 8) into the quantity box, and swallows any
        /// other key. Pasted text does not pass through this handler; RefreshWaitInoutStorageData
        /// parses the box with int.TryParse.
        /// </summary>
        private void t_qty_KeyPress(object sender, KeyPressEventArgs e)
        {
            //数字
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }
    }
}
