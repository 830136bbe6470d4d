/*
 * Shows schedule listing rows that match the filters in the header bar, in a paged, read-only
 * grid, and can poll the server for them again and again. OnLoad connects an HSMessageClient under
 * an identity built from the window, then fills the filter combos and builds the grid's column
 * schema. The search button switches monitoring on and off. Turning it on sends message 19004 with
 * a filter dictionary; paging and timer ticks send that same dictionary again from m_dirCondition.
 * Replies are moved to the UI thread with BeginInvoke and drawn by InitViewData. While monitoring
 * is on, each reply restarts timer_monitor, and each tick sends one request and stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Resources;

using DockForm;
using HolyskyComm.library;
using HolyskyComm.message;
using HolyskyComm.tool;
using System.ComponentModel;
using System.Windows.Forms.VisualStyles;

namespace MemberRiskClient
{
    public class ScheduleTotalForm : DockForm.DockContent, IFormSetting, IMessageDeal
    {
        #region 成员变量

        /// <summary>消息中心通信
        private HolyskyComm.message.HSMessageClient m_oMessageClient = new HolyskyComm.message.HSMessageClient();
        /// <summary>
        /// Sender name put on every outgoing request and given to the message client as its
        /// identity; set in OnLoad once the window handle exists.
        /// </summary>
        private string m_szIdentity = string.Empty;
        /// <summary>表格表头
        DataTable m_dtViewTable = new DataTable();
        /// <summary>
        /// 数据源
        /// </summary>
        private DataTable m_dtDataTable;

        /// <summary>
        /// True while monitoring is on. b_search_Click flips it; MsgResponse reads it to decide
        /// whether to restart the poll timer after a reply.
        /// </summary>
        bool m_bIsMonitor;
        /// <summary>
        /// The last request body built by RefreshScheduleData. It is the same dictionary object, so
        /// a page change written into it stays for every later timer tick. It is null until the
        /// first search, and the page and timer handlers send nothing while it is null.
        /// </summary>
        System.Collections.Generic.Dictionary<string, object> m_dirCondition = null;
        #endregion

        #region Construct

        public ScheduleTotalForm()
        {
            // Runs first so the designer's page size of 50 is then overridden by the 100 set
            // below.
            InitializeComponent();
            this.ntViewTool.PageRecordCount = 100;
            SetFormStyle();
            SetLanguage();
        }

        #endregion

        #region 属性

        /// <summary>
        /// Bound row behind the first selected grid row, or null when nothing is selected;
        /// MultiSelect is off, so at most one row can be selected.
        /// </summary>
        private DataRow SelectedRow
        {
            get
            {
                if (this.view_main.SelectedRows != null && this.view_main.SelectedRows.Count > 0)
                {
                    return ((DataRowView)this.view_main.SelectedRows[0].DataBoundItem).Row;
                }
                return null;
            }
        }

        /// <summary>
        /// Lazily gives a table with the nine result columns when no table is held or the held one
        /// has no columns; the setter replaces it with whatever the server sent, unchanged.
        /// </summary>
        private DataTable DataTable_Source
        {
            get
            {
                if (m_dtDataTable != null && m_dtDataTable.Columns.Count > 0)
                {
                    return m_dtDataTable;
                }
                m_dtDataTable = new DataTable();
                m_dtDataTable.Columns.Add(MyKeys.Schedule_total_res_sdid);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_total_res_ctid);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_total_res_ctname);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_total_res_qty);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_total_res_fee);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_total_res_intervaldays);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_total_res_days);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_total_res_sttime);
                m_dtDataTable.Columns.Add(MyKeys.Schedule_total_res_edtime);
                return m_dtDataTable;
            }
            set
            {
                m_dtDataTable = value;
            }
        }
        #endregion

        #region 生命周期事件

        /// <summary>
        /// 窗口关闭，执行这里面的代码 可以在这里做关闭前的关闭、保存动作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The message client is disposed after the base close handling, so no more replies are
            // delivered to this window.
            base.OnClosing(e);
            if (this.m_oMessageClient != null)
            {
                m_oMessageClient.Dispose();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // Reading Handle forces the window handle to be created, so the identity differs
                // for each open instance of this form.
                m_szIdentity = this.ToString() + "_" + this.Handle.ToString();
                m_oMessageClient.Identity = this.m_szIdentity;
                m_oMessageClient.MessageReceived += Message_MessageReceived;
                // Connecting happens before the combos and grid are set up, so replies can be
                // received as soon as a search is made.
                m_oMessageClient.Connect(HolyskyComm.message.HSMessageServer.ServerSite);
                //初始产品列表
                InitContract();
                //状态
                InitStatus();
                //时间
                InitTime();
                //初始化报单列表
                InitView();
            }
            catch (Exception ex)
            {
                // Any failure during setup, including a duplicate contract id in InitContract,
                // lands here. The remaining Init steps are then skipped and the client is
                // disposed.
                if (this.m_oMessageClient != null)
                {
                    m_oMessageClient.Dispose();
                }
                Program.g_HSLog.Write(ex);
            }
        }

        #endregion

        #region 方法
        /// <summary>
        /// 禁用控件
        /// </summary>
        /// <param name="enable"></param>
        private void enableControl(bool enable)
        {
            // The search button is left out on purpose so it stays clickable and can turn
            // monitoring off again.
            this.cbb_contract.Enabled = enable;
            this.cbb_status.Enabled = enable;
            this.dtp_begintime.Enabled = enable;
            this.t_dayinterval.Enabled = enable;
            this.t_dayscount.Enabled = enable;
            this.b_reset.Enabled = enable;
            this.nud_interval.Enabled = enable;
        }

        //初始化下拉列表
        private void InitContract()
        {
            // Entry -1 "全部" comes first, so index 0 means no contract filter; RefreshScheduleData
            // only sends a contract id when the index is above 0. Dictionary.Add throws on a
            // repeated m_lId.
            if (GlobalInfo.g_oContractList.Count > 0)
            {
                //初始化产品列表
                System.Collections.Generic.Dictionary<long, string> ContractDic = new System.Collections.Generic.Dictionary<long, string>();
                ContractDic.Add(-1, "全部");
                foreach (ContractInfo item in GlobalInfo.g_oContractList)
                {
                    ContractDic.Add(item.m_lId, item.m_szName);
                }

                // The dictionary is wrapped in a BindingSource so the combo can bind to its
                // KeyValuePair entries, showing Value and returning Key as SelectedValue.
                BindingSource source = new BindingSource();

                source.DataSource = ContractDic;
                this.cbb_contract.DisplayMember = "Value";
                this.cbb_contract.ValueMember = "Key";
                this.cbb_contract.DataSource = source;
                if (ContractDic != null && ContractDic.Count > 0)
                {
                    this.cbb_contract.SelectedIndex = 0;
                }

            }
            else
            {
                // With no contracts the combo stays unbound and empty, and b_reset then skips
                // setting its index.
                this.cbb_contract.Items.Clear();
            }
        }

        private void InitStatus()
        {
            // This is gated on the contract list being non-empty, the same check as InitContract,
            // not on dir_ScheduleStatus. Index 0 of the status list is treated as no filter.
            if (GlobalInfo.g_oContractList.Count > 0)
            {
                BindingSource source = new BindingSource();

                source.DataSource = GlobalInfo.dir_ScheduleStatus;
                this.cbb_status.DisplayMember = "Value";
                this.cbb_status.ValueMember = "Key";
                this.cbb_status.DataSource = source;
                if (GlobalInfo.dir_ScheduleStatus != null && GlobalInfo.dir_ScheduleStatus.Count > 0)
                {
                    this.cbb_status.SelectedIndex = 0;
                }
            }
            else
            {
                this.cbb_status.Items.Clear();
            }
        }

        private void InitTime()
        {
            // Formatting to a date string and parsing it back removes the time part, so the picker
            // starts at midnight today.
            DateTime now = System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd"));
            this.dtp_begintime.Value = now;
        }
        /// <summary>
        /// 从dtp中获取时间，
        /// </summary>
        /// <param name="dtp"></param>
        /// <param name="isfirst">是否是开始，是传00:00:00，否传23:59:59</param>
        /// <returns></returns>
        private DateTime GetDTPTime(DateTimePicker dtp, bool isfirst)
        {
            DateTime temp;
            // Same truncation as InitTime. For a picker showing 14:30, isfirst true gives 00:00:00
            // of that day; false gives the next midnight minus one second, 23:59:59 of the same
            // day.
            temp = System.DateTime.Parse(dtp.Value.ToString("yyyy-MM-dd"));
            if (isfirst)
            {
                return temp;
            }
            else
            {
                return temp.AddDays(1).AddSeconds(-1);
            }
        }
        private bool ValidateFrom(out string errorMsg)
        {
            errorMsg = string.Empty;
            //履约日期间隔验证
            int gotdinterval;
            // Empty or blank input is allowed and means no filter. Non-empty text that
            // int.TryParse rejects fails validation; this includes pasted non-digits and digit
            // strings too large for int, such as 99999999999.
            if (!string.IsNullOrEmpty(this.t_dayinterval.Text.Trim()) && !int.TryParse(this.t_dayinterval.Text, out gotdinterval))
            {
                errorMsg = "履约日期间隔格式不正确";
                return false;
            }
            //履约日期数量验证
            int gotdcount;
            if (!string.IsNullOrEmpty(this.t_dayscount.Text.Trim()) && !int.TryParse(this.t_dayscount.Text, out gotdcount))
            {
                errorMsg = "履约日期数量格式不正确";
                return false;
            }


            // A true result is what lets RefreshScheduleData call int.Parse on these boxes without
            // a guard.
            return true;
        }

        #region 报单信息表格

        /// <summary>
        /// 初始化表头字段列表
        /// </summary>
        private void InitView()
        {
            try
            {
                // m_dtViewTable is the grid's template. Its columns have no type, so they hold
                // strings, and every later grid table is a Copy of it.
                m_dtViewTable = new DataTable();
                m_dtViewTable.Columns.Add(MyKeys.Schedule_total_res_sdid);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_total_res_ctid);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_total_res_ctname);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_total_res_qty);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_total_res_fee);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_total_res_intervaldays);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_total_res_days);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_total_res_sttime);
                m_dtViewTable.Columns.Add(MyKeys.Schedule_total_res_edtime);
                // The table is bound before the column setup below, because binding is what
                // creates the grid columns that the code then looks up by key.
                this.view_main.DataSource = m_dtViewTable;
                view_main.Columns[MyKeys.Schedule_total_res_sdid].HeaderText = "排期id";
                view_main.Columns[MyKeys.Schedule_total_res_ctid].HeaderText = "商品id";
                view_main.Columns[MyKeys.Schedule_total_res_ctname].HeaderText = "商品名称";
                view_main.Columns[MyKeys.Schedule_total_res_qty].HeaderText = "数量";
                view_main.Columns[MyKeys.Schedule_total_res_fee].HeaderText = "费用";
                view_main.Columns[MyKeys.Schedule_total_res_intervaldays].HeaderText = "履约日间隔";
                view_main.Columns[MyKeys.Schedule_total_res_days].HeaderText = "履约日数量";
                view_main.Columns[MyKeys.Schedule_total_res_sttime].HeaderText = "起始履约日期";
                view_main.Columns[MyKeys.Schedule_total_res_edtime].HeaderText = "最后履约日期";

                //设置显示宽度自适应
                this.view_main.Columns[MyKeys.Schedule_total_res_sdid].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Schedule_total_res_sdid].MinimumWidth = 140;
                this.view_main.Columns[MyKeys.Schedule_total_res_ctid].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Schedule_total_res_ctid].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.Schedule_total_res_ctname].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Schedule_total_res_ctname].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.Schedule_total_res_qty].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Schedule_total_res_qty].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.Schedule_total_res_fee].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Schedule_total_res_fee].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.Schedule_total_res_intervaldays].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Schedule_total_res_intervaldays].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.Schedule_total_res_days].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Schedule_total_res_days].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.Schedule_total_res_sttime].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Schedule_total_res_sttime].MinimumWidth = 150;
                this.view_main.Columns[MyKeys.Schedule_total_res_edtime].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Schedule_total_res_edtime].MinimumWidth = 150;

                //隐藏字段
                view_main.Columns[MyKeys.Schedule_total_res_sdid].Visible = false;
                view_main.Columns[MyKeys.Schedule_total_res_ctid].Visible = false;

                view_main.Columns[MyKeys.Schedule_total_res_sdid].Tag = 0;
                view_main.Columns[MyKeys.Schedule_total_res_ctid].Tag = 0;
                //排序
                view_main.Columns[MyKeys.Schedule_total_res_sdid].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_total_res_ctid].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_total_res_ctname].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_total_res_qty].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_total_res_fee].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_total_res_intervaldays].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_total_res_days].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_total_res_sttime].SortMode = DataGridViewColumnSortMode.Programmatic;
                view_main.Columns[MyKeys.Schedule_total_res_edtime].SortMode = DataGridViewColumnSortMode.Programmatic;


                view_main.Columns[MyKeys.Schedule_total_res_sdid].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_total_res_ctid].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_total_res_ctname].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_total_res_qty].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_total_res_fee].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_total_res_intervaldays].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_total_res_days].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                view_main.Columns[MyKeys.Schedule_total_res_sttime].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                view_main.Columns[MyKeys.Schedule_total_res_edtime].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                new HolyskyComm.tool.HSDataGridViewColumnSelector(view_main);
                // With auto generation off after the first bind, later DataSource swaps keep these
                // configured columns instead of rebuilding them.
                this.view_main.AutoGenerateColumns = false;
                MyDataGridView.KeepColumns(this.view_main);
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

        }
        /// <summary>
        /// 绑定数据至数据表格中
        /// </summary>
        /// <param name="page"></param>
        /// <param name="data"></param>
        private void InitViewData(MyPage page, DataTable data)
        {
            try
            {
                // The selected row index is saved before the DataSource is replaced, so the user's
                // place in the grid survives a refresh.
                int selectIndex = 0;
                if (this.view_main.SelectedRows.Count > 0)
                {
                    selectIndex = this.view_main.SelectedRows[0].Index;
                }
                if (page != null && data != null)
                {
                    this.DataTable_Source = data;
                    // The server's page number counts from 0 and the toolbar's from 1. A reply for
                    // server page 1 shows as page 2, matching the page - 1 conversion in
                    // ntViewTool_PageChangeEvent.
                    this.ntViewTool.CurPage = page.page + 1;
                    this.ntViewTool.RecordTotalCount = page.tlcount;

                    DataRow[] drows = this.DataTable_Source.Select();

                    if (drows != null)
                    {
                        // Each received row is copied column by column into a fresh copy of the
                        // template. A reply table without one of these nine columns throws here;
                        // the exception is caught and logged, and the grid is left unchanged.
                        DataTable dttable = m_dtViewTable.Copy();
                        dttable.Rows.Clear();
                        foreach (DataRow drow in drows)
                        {
                            DataRow dr = dttable.NewRow();
                            dr[MyKeys.Schedule_total_res_sdid] = drow[MyKeys.Schedule_total_res_sdid];
                            dr[MyKeys.Schedule_total_res_ctid] = drow[MyKeys.Schedule_total_res_ctid];
                            dr[MyKeys.Schedule_total_res_ctname] = drow[MyKeys.Schedule_total_res_ctname];
                            dr[MyKeys.Schedule_total_res_qty] = drow[MyKeys.Schedule_total_res_qty];
                            dr[MyKeys.Schedule_total_res_fee] = drow[MyKeys.Schedule_total_res_fee];
                            dr[MyKeys.Schedule_total_res_intervaldays] = drow[MyKeys.Schedule_total_res_intervaldays];
                            dr[MyKeys.Schedule_total_res_days] = drow[MyKeys.Schedule_total_res_days];
                            dr[MyKeys.Schedule_total_res_sttime] = drow[MyKeys.Schedule_total_res_sttime];
                            dr[MyKeys.Schedule_total_res_edtime] = drow[MyKeys.Schedule_total_res_edtime];
                            dttable.Rows.Add(dr);
                        }
                        // The columns are untyped, so the descending sort on the start-time column
                        // compares text, not dates.
                        dttable.DefaultView.Sort = string.Format("{0} desc", MyKeys.Schedule_total_res_sttime);
                        view_main.DataSource = dttable;
                    }
                }
                else
                {
                    //初始清除
                    view_main.DataSource = m_dtViewTable.Copy();
                }
                this.view_main.ClearSelection();
                // The old index is restored only if it still fits. If a row at index 7 was
                // selected and the new page has 5 rows, the grid stays with nothing selected.
                if (this.view_main.RowCount > 0 && selectIndex < this.view_main.RowCount)
                {
                    this.view_main.Rows[selectIndex].Selected = true;
                    this.view_main.FirstDisplayedScrollingRowIndex = selectIndex;
                    // CurrentCell points at the name column because the two id columns are hidden,
                    // and DataGridView rejects an invisible cell as the current cell.
                    view_main.CurrentCell = this.view_main.Rows[selectIndex].Cells[MyKeys.Schedule_total_res_ctname];
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

        }

        #endregion



        #region 数据请求


        /// <summary>
        /// 查询数据
        /// </summary>
        private void RefreshScheduleData()
        {
            try
            {
                //构建报文
                HolyskyComm.library.HSMessageStruct reqMessage = new HolyskyComm.library.HSMessageStruct();
                // Message 19004 is the request whose response MsgResponse handles; the same Sign
                // is rebuilt in the page-change and timer handlers.
                reqMessage.Sign = String.Format(GlobalInfo.g_MsgFormat, 19004, ((int)enHSMessageType.Request), GlobalInfo.g_iMsgQuantity);
                reqMessage.Sender = m_szIdentity;
                reqMessage.Receiver = Program.g_BizComm.ServiceIdentity;
                System.Collections.Generic.Dictionary<string, object> content = new System.Collections.Generic.Dictionary<string, object>();
                //商户ID
                content.Add(MyKeys.WaitInOutStorage_req_rcid, GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_lDid);
                //商品
                if (this.cbb_contract.SelectedIndex > 0)
                {
                    content.Add(MyKeys.Schedule_total_req_ctid, this.cbb_contract.SelectedValue);
                }
                //状态
                if (this.cbb_status.SelectedIndex > 0)
                {
                    content.Add(MyKeys.Schedule_total_req_status, this.cbb_status.SelectedValue);
                }
                //履约日间隔
                if (!string.IsNullOrEmpty(this.t_dayinterval.Text.Trim()))
                {
                    // int.Parse is only safe here because b_search_Click calls ValidateFrom first.
                    content.Add(MyKeys.Schedule_total_req_daysinterval, int.Parse(this.t_dayinterval.Text.Trim()));
                }
                //数量
                if (!string.IsNullOrEmpty(this.t_dayscount.Text.Trim()))
                {
                    content.Add(MyKeys.Schedule_total_req_days, int.Parse(this.t_dayscount.Text.Trim()));
                }
                //时间
                content.Add(MyKeys.Schedule_total_req_stdate, this.GetDTPTime(dtp_begintime, true).ToString("yyyy-MM-dd HH:mm:ss"));
                //分页
                content.Add(MyKeys.View_page, 0);
                content.Add(MyKeys.View_pagecount, ntViewTool.PageRecordCount);
                reqMessage.Content = content;
                // The body is kept so that paging and timer ticks can send it again. Changes made
                // to it later also change this request's Content, since both refer to the same
                // dictionary.
                m_dirCondition = content;
                m_oMessageClient.Notify(reqMessage.Receiver, reqMessage.oMessageDocument);
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        #endregion

        #endregion

        #region implement IFormSetting

        public void SetLanguage()
        {

        }
        public void SetFormStyle()
        {
            //双缓冲处理
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // DoubleBuffered is protected on DataGridView, so it is set through reflection to cut
            // flicker when the grid is redrawn.
            view_main.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view_main, true, null);
            this.Icon = Program.g_Picture.GetIcon("fico_closeorder");
            SetGridViewStytle();
        }
        /// <summary>
        /// 设置表格样式
        /// </summary>
        private void SetGridViewStytle()
        {
            // Colours and font come from the shared skin and local settings, replacing the
            // designer's cell styles.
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
        #endregion

        #region 消息处理

        public void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                HolyskyComm.library.HSMessageStruct data = e.Message.Annex as HolyskyComm.library.HSMessageStruct;
                GlobalInfo.Del_MessageResponse myResponse = new GlobalInfo.Del_MessageResponse(MsgResponse);
                // The event may be raised off the UI thread, so the reply is posted to the UI
                // thread. If the handle does not exist yet, the reply is dropped. BeginInvoke also
                // means the reply runs only after the handler that sent the request has returned.
                if (this.IsHandleCreated) this.BeginInvoke(myResponse, data);
            }
            catch (System.Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        public void MsgResponse(HolyskyComm.library.HSMessageStruct msg)
        {
            try
            {
                Dictionary<string, object> dicvalue;
                // Only message 19004 is handled; replies with any other id are ignored.
                switch (msg.MsgId)
                {
                    //查询排期挂牌单
                    case 19004:
                        {
                            if (msg.MsgType == enHSMessageType.Response)
                            {
                                // If the Annex was not an HSMessageStruct, msg is null and reading
                                // its MsgId above throws. If Content is not a dictionary, this
                                // throws instead. Both are caught and logged.
                                dicvalue = msg.Content as Dictionary<string, object>;
                                if (dicvalue.ContainsKey(MyKeys.Schedule_total_res_body) && dicvalue.ContainsKey(MyKeys.DataPacket_body_page))
                                {
                                    InitViewData(dicvalue[MyKeys.DataPacket_body_page] as MyPage, dicvalue[MyKeys.Schedule_total_res_body] as DataTable);
                                }
                            }

                            // The timer is restarted after every 19004 reply while monitoring,
                            // even if the reply was not a Response. The interval is counted from
                            // the reply, not from the request.
                            if (m_bIsMonitor)
                            {
                                timer_monitor.Start();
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

        #region 事件处理

        private void menu_view_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // Only the detail item does anything, and only while a row is selected.
                if (e.ClickedItem.Name.Equals("menuitem_detail") && SelectedRow != null)
                {
                    long id = -1;
                    // An id that does not parse stays -1, and ids of 0 or less open nothing.
                    long.TryParse(SelectedRow[MyKeys.Schedule_total_res_sdid].ToString(), out id);

                    if (id > 0)
                    {
                        ScheduleDetailForm tmpform = new ScheduleDetailForm(id);
                        // The detail form is modal and is disposed as soon as it closes.
                        tmpform.ShowDialog();
                        tmpform.Dispose();
                    }

                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void view_main_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                view_main.Cursor = Cursors.Arrow;
                if (e.Button == MouseButtons.Right)
                {
                    DataGridView.HitTestInfo hit = this.view_main.HitTest(e.X, e.Y);
                    // A right-click on a column header or the top-left corner clears the context
                    // menu, so the detail menu never opens there. A right-click anywhere else
                    // attaches it again.
                    if (hit.Type == DataGridViewHitTestType.ColumnHeader || hit.Type == DataGridViewHitTestType.TopLeftHeader)
                    {
                        view_main.ContextMenuStrip = null;
                    }
                    else
                    {
                        view_main.ContextMenuStrip = menu_view;
                    }
                }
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
                using (SolidBrush b = new SolidBrush(this.view_main.RowHeadersDefaultCellStyle.ForeColor))
                {
                    int row = 0;
                    // Rows are numbered counting down. With 3 rows, the top row shows 3 and the
                    // bottom row shows 1.
                    row = view_main.RowCount - e.RowIndex;
                    e.Graphics.DrawString(row.ToString(), this.view_main.ColumnHeadersDefaultCellStyle.Font, b,
                        e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 5);
                }
            }
            catch (Exception ex)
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
                    // The icon is placed 9 pixels left of the row-header centre. With the
                    // designer's 40-pixel header width, that puts it at x = 11.
                    e.Graphics.DrawIcon(GlobalInfo.g_iconGridViewLayOut,
                        view_main.RowHeadersWidth / 2 - 9, 3);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void menu_view_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// 只能输入数字和退格键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t__dayinterval_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key char 8 is backspace. This filter does not stop pasted text, which is why
            // ValidateFrom checks the boxes again.
            if (!(char.IsDigit(e.KeyChar)) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 只能输入数字和退格键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void t__dayscount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(char.IsDigit(e.KeyChar)) && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        private void b_search_Click(object sender, EventArgs e)
        {
            try
            {
                //检查查询条件
                string errorMsg = string.Empty;
                // A failed check returns before the state is toggled, so monitoring stays as it
                // was.
                if (ValidateFrom(out errorMsg))
                {
                    // Stopping restores the button and re-enables the filters. A reply already on
                    // its way will not restart the timer, because m_bIsMonitor is false by the
                    // time it arrives.
                    if (m_bIsMonitor)
                    {
                        this.b_search.Text = "开启监控";
                        this.b_search.BackColor = SystemColors.Control;
                        enableControl(true);
                        timer_monitor.Stop();
                    }
                    else
                    {
                        this.b_search.Text = "停止监控";
                        this.b_search.BackColor = GlobalInfo.g_cVistaFormColor;
                        enableControl(false);
                        // The request is sent before the grid is cleared and the interval is set.
                        // Its reply is posted through BeginInvoke and can only run after this
                        // handler returns, so it always finds the cleared grid and the new
                        // interval.
                        RefreshScheduleData();
                        //清空
                        this.ntViewTool.CurPage = 0;
                        this.ntViewTool.RecordTotalCount = 0;
                        this.view_main.DataSource = this.m_dtViewTable.Copy();
                        // nud_interval has a minimum of 1, so the poll interval is at least 1000
                        // ms; the default of 5 gives 5000 ms.
                        timer_monitor.Interval = Convert.ToInt32(this.nud_interval.Value) * 1000;
                    }
                    m_bIsMonitor = !m_bIsMonitor;

                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void ntViewTool_PageChangeEvent(int page)
        {
            try
            {
                if (m_dirCondition != null)
                {
                    //构建报文
                    HolyskyComm.library.HSMessageStruct reqMessage = new HolyskyComm.library.HSMessageStruct();
                    reqMessage.Sign = String.Format(GlobalInfo.g_MsgFormat, 19004, ((int)enHSMessageType.Request), GlobalInfo.g_iMsgQuantity);
                    reqMessage.Sender = m_szIdentity;
                    reqMessage.Receiver = Program.g_BizComm.ServiceIdentity;
                    // The toolbar page counts from 1 and the server page from 0. The page is
                    // written into the shared condition, so later timer ticks keep asking for this
                    // page.
                    m_dirCondition[MyKeys.View_page] = page - 1;
                    m_dirCondition[MyKeys.View_pagecount] = ntViewTool.PageRecordCount;
                    reqMessage.Content = m_dirCondition;

                    m_oMessageClient.Notify(reqMessage.Receiver, reqMessage.oMessageDocument);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

        }

        private void timer_monitor_Tick(object sender, EventArgs e)
        {
            try
            {
                // Sends the saved condition unchanged, including whatever page was last chosen.
                if (m_dirCondition != null)
                {
                    //构建报文
                    HolyskyComm.library.HSMessageStruct reqMessage = new HolyskyComm.library.HSMessageStruct();
                    reqMessage.Sign = String.Format(GlobalInfo.g_MsgFormat, 19004, ((int)enHSMessageType.Request), GlobalInfo.g_iMsgQuantity);
                    reqMessage.Sender = m_szIdentity;
                    reqMessage.Receiver = Program.g_BizComm.ServiceIdentity;
                    reqMessage.Content = m_dirCondition;

                    m_oMessageClient.Notify(reqMessage.Receiver, reqMessage.oMessageDocument);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            // The timer is always stopped after a tick, even when sending failed or no condition
            // exists. Only the next 19004 reply starts it again.
            timer_monitor.Stop();
        }

        private void b_reset_Click(object sender, EventArgs e)
        {
            if (cbb_contract.Items.Count > 0)
            {
                this.cbb_contract.SelectedIndex = 0;
            }
            if (cbb_status.Items.Count > 0)
            {
                this.cbb_status.SelectedIndex = 0;
            }
            // Unlike InitTime, this keeps the current time of day. It makes no difference to the
            // request, because GetDTPTime drops the time part.
            this.dtp_begintime.Value = System.DateTime.Now;
            t_dayinterval.Text = "";
            t_dayscount.Text = "";
            // This matches the designer default; the value only takes effect on the next start of
            // monitoring.
            nud_interval.Value = 5;
        }
        #endregion

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header bar of filters, the grid, the pager toolbar, the context menu and the
        /// poll timer, and wires their event handlers. The timer's 1000 ms interval is replaced by
        /// nud_interval each time monitoring starts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.view_main = new System.Windows.Forms.DataGridView();
            this.p_head = new System.Windows.Forms.Panel();
            this.t_dayscount = new System.Windows.Forms.TextBox();
            this.l_dayscount = new System.Windows.Forms.Label();
            this.t_dayinterval = new System.Windows.Forms.TextBox();
            this.l_dayinterval = new System.Windows.Forms.Label();
            this.l_begintime = new System.Windows.Forms.Label();
            this.dtp_begintime = new System.Windows.Forms.DateTimePicker();
            this.b_reset = new System.Windows.Forms.Button();
            this.l_contract = new System.Windows.Forms.Label();
            this.cbb_contract = new System.Windows.Forms.ComboBox();
            this.l_status = new System.Windows.Forms.Label();
            this.cbb_status = new System.Windows.Forms.ComboBox();
            this.b_search = new System.Windows.Forms.Button();
            this.ntViewTool = new HolyskyComm.tool.HSViewTool();
            this.menuitem_detail = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_view = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.timer_monitor = new System.Windows.Forms.Timer(this.components);
            this.nud_interval = new System.Windows.Forms.NumericUpDown();
            this.l_interval = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.view_main)).BeginInit();
            this.p_head.SuspendLayout();
            this.menu_view.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_interval)).BeginInit();
            this.SuspendLayout();
            // 
            // view_main
            // 
            this.view_main.AllowUserToAddRows = false;
            this.view_main.AllowUserToDeleteRows = false;
            this.view_main.AllowUserToOrderColumns = true;
            this.view_main.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Menu;
            this.view_main.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.view_main.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.view_main.BackgroundColor = System.Drawing.Color.White;
            this.view_main.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.view_main.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.view_main.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.view_main.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.view_main.ContextMenuStrip = this.menu_view;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.HotTrack;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ButtonHighlight;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.view_main.DefaultCellStyle = dataGridViewCellStyle3;
            this.view_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view_main.Location = new System.Drawing.Point(0, 28);
            this.view_main.Margin = new System.Windows.Forms.Padding(0);
            this.view_main.MultiSelect = false;
            this.view_main.Name = "view_main";
            this.view_main.ReadOnly = true;
            this.view_main.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.view_main.RowHeadersWidth = 40;
            this.view_main.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.view_main.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.view_main.RowTemplate.Height = 23;
            this.view_main.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.view_main.Size = new System.Drawing.Size(1239, 473);
            this.view_main.TabIndex = 4;
            this.view_main.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.view_main_CellFormatting);
            this.view_main.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.view_main_RowPostPaint);
            this.view_main.Paint += new System.Windows.Forms.PaintEventHandler(this.view_main_Paint);
            this.view_main.MouseDown += new System.Windows.Forms.MouseEventHandler(this.view_main_MouseDown);
            // 
            // p_head
            // 
            this.p_head.BackColor = System.Drawing.Color.WhiteSmoke;
            this.p_head.Controls.Add(this.nud_interval);
            this.p_head.Controls.Add(this.l_interval);
            this.p_head.Controls.Add(this.t_dayscount);
            this.p_head.Controls.Add(this.l_dayscount);
            this.p_head.Controls.Add(this.t_dayinterval);
            this.p_head.Controls.Add(this.l_dayinterval);
            this.p_head.Controls.Add(this.l_begintime);
            this.p_head.Controls.Add(this.dtp_begintime);
            this.p_head.Controls.Add(this.b_reset);
            this.p_head.Controls.Add(this.l_contract);
            this.p_head.Controls.Add(this.cbb_contract);
            this.p_head.Controls.Add(this.l_status);
            this.p_head.Controls.Add(this.cbb_status);
            this.p_head.Controls.Add(this.b_search);
            this.p_head.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_head.Location = new System.Drawing.Point(0, 0);
            this.p_head.Name = "p_head";
            this.p_head.Size = new System.Drawing.Size(1239, 28);
            this.p_head.TabIndex = 15;
            // 
            // t_dayscount
            // 
            this.t_dayscount.Location = new System.Drawing.Point(752, 3);
            this.t_dayscount.Name = "t_dayscount";
            this.t_dayscount.Size = new System.Drawing.Size(100, 21);
            this.t_dayscount.TabIndex = 24;
            this.t_dayscount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.t__dayscount_KeyPress);
            // 
            // l_dayscount
            // 
            this.l_dayscount.AutoSize = true;
            this.l_dayscount.Location = new System.Drawing.Point(669, 7);
            this.l_dayscount.Name = "l_dayscount";
            this.l_dayscount.Size = new System.Drawing.Size(77, 12);
            this.l_dayscount.TabIndex = 23;
            this.l_dayscount.Text = "履约日期数量";
            // 
            // t_dayinterval
            // 
            this.t_dayinterval.Location = new System.Drawing.Point(563, 2);
            this.t_dayinterval.Name = "t_dayinterval";
            this.t_dayinterval.Size = new System.Drawing.Size(100, 21);
            this.t_dayinterval.TabIndex = 22;
            this.t_dayinterval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.t__dayinterval_KeyPress);
            // 
            // l_dayinterval
            // 
            this.l_dayinterval.AutoSize = true;
            this.l_dayinterval.Location = new System.Drawing.Point(483, 7);
            this.l_dayinterval.Name = "l_dayinterval";
            this.l_dayinterval.Size = new System.Drawing.Size(77, 12);
            this.l_dayinterval.TabIndex = 21;
            this.l_dayinterval.Text = "履约日期间隔";
            // 
            // l_begintime
            // 
            this.l_begintime.AutoSize = true;
            this.l_begintime.ForeColor = System.Drawing.Color.DimGray;
            this.l_begintime.Location = new System.Drawing.Point(295, 7);
            this.l_begintime.Name = "l_begintime";
            this.l_begintime.Size = new System.Drawing.Size(53, 12);
            this.l_begintime.TabIndex = 20;
            this.l_begintime.Text = "开始日期";
            // 
            // dtp_begintime
            // 
            this.dtp_begintime.Font = new System.Drawing.Font("宋体", 8.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dtp_begintime.Location = new System.Drawing.Point(352, 3);
            this.dtp_begintime.Name = "dtp_begintime";
            this.dtp_begintime.Size = new System.Drawing.Size(124, 21);
            this.dtp_begintime.TabIndex = 18;
            // 
            // b_reset
            // 
            this.b_reset.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_reset.Location = new System.Drawing.Point(1092, 4);
            this.b_reset.Name = "b_reset";
            this.b_reset.Size = new System.Drawing.Size(65, 22);
            this.b_reset.TabIndex = 10;
            this.b_reset.Text = "重置";
            this.b_reset.UseVisualStyleBackColor = true;
            this.b_reset.Click += new System.EventHandler(this.b_reset_Click);
            // 
            // l_contract
            // 
            this.l_contract.AutoSize = true;
            this.l_contract.ForeColor = System.Drawing.Color.DimGray;
            this.l_contract.Location = new System.Drawing.Point(2, 7);
            this.l_contract.Name = "l_contract";
            this.l_contract.Size = new System.Drawing.Size(53, 12);
            this.l_contract.TabIndex = 7;
            this.l_contract.Text = "商品名称";
            // 
            // cbb_contract
            // 
            this.cbb_contract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_contract.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbb_contract.Font = new System.Drawing.Font("宋体", 8.8F);
            this.cbb_contract.FormattingEnabled = true;
            this.cbb_contract.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbb_contract.Location = new System.Drawing.Point(57, 3);
            this.cbb_contract.Name = "cbb_contract";
            this.cbb_contract.Size = new System.Drawing.Size(110, 20);
            this.cbb_contract.TabIndex = 8;
            // 
            // l_status
            // 
            this.l_status.AutoSize = true;
            this.l_status.ForeColor = System.Drawing.Color.DimGray;
            this.l_status.Location = new System.Drawing.Point(174, 7);
            this.l_status.Name = "l_status";
            this.l_status.Size = new System.Drawing.Size(29, 12);
            this.l_status.TabIndex = 5;
            this.l_status.Text = "状态";
            // 
            // cbb_status
            // 
            this.cbb_status.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_status.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbb_status.Font = new System.Drawing.Font("宋体", 8.8F);
            this.cbb_status.FormattingEnabled = true;
            this.cbb_status.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbb_status.Location = new System.Drawing.Point(208, 3);
            this.cbb_status.Name = "cbb_status";
            this.cbb_status.Size = new System.Drawing.Size(69, 20);
            this.cbb_status.TabIndex = 6;
            // 
            // b_search
            // 
            this.b_search.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_search.Location = new System.Drawing.Point(988, 4);
            this.b_search.Name = "b_search";
            this.b_search.Size = new System.Drawing.Size(65, 22);
            this.b_search.TabIndex = 4;
            this.b_search.Text = "开启监控";
            this.b_search.UseVisualStyleBackColor = true;
            this.b_search.Click += new System.EventHandler(this.b_search_Click);
            // 
            // ntViewTool
            // 
            this.ntViewTool.BackColor = System.Drawing.SystemColors.Menu;
            this.ntViewTool.CurPage = 0;
            this.ntViewTool.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ntViewTool.Location = new System.Drawing.Point(0, 501);
            this.ntViewTool.Margin = new System.Windows.Forms.Padding(0);
            this.ntViewTool.MaxPage = 0;
            this.ntViewTool.Name = "ntViewTool";
            this.ntViewTool.OperateRight = 0;
            this.ntViewTool.PageRecordCount = 50;
            this.ntViewTool.Size = new System.Drawing.Size(1239, 23);
            this.ntViewTool.TabIndex = 16;
            this.ntViewTool.PageChangeEvent += new HolyskyComm.tool.HSViewTool.PageChange(this.ntViewTool_PageChangeEvent);
            // 
            // menuitem_detail
            // 
            this.menuitem_detail.Name = "menuitem_detail";
            this.menuitem_detail.Size = new System.Drawing.Size(152, 22);
            this.menuitem_detail.Text = "查看明细";
            // 
            // menu_view
            // 
            this.menu_view.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuitem_detail});
            this.menu_view.Name = "menu_view";
            this.menu_view.Size = new System.Drawing.Size(125, 26);
            this.menu_view.Opening += new System.ComponentModel.CancelEventHandler(this.menu_view_Opening);
            this.menu_view.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menu_view_ItemClicked);
            // 
            // timer_monitor
            // 
            this.timer_monitor.Interval = 1000;
            this.timer_monitor.Tick += new System.EventHandler(this.timer_monitor_Tick);
            // 
            // nud_interval
            // 
            this.nud_interval.Location = new System.Drawing.Point(933, 5);
            this.nud_interval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_interval.Name = "nud_interval";
            this.nud_interval.Size = new System.Drawing.Size(49, 21);
            this.nud_interval.TabIndex = 25;
            this.nud_interval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nud_interval.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // l_interval
            // 
            this.l_interval.AutoSize = true;
            this.l_interval.ForeColor = System.Drawing.Color.DimGray;
            this.l_interval.Location = new System.Drawing.Point(857, 8);
            this.l_interval.Name = "l_interval";
            this.l_interval.Size = new System.Drawing.Size(77, 12);
            this.l_interval.TabIndex = 26;
            this.l_interval.Text = "监控频率(秒)";
            // 
            // ScheduleTotalForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1239, 524);
            this.Controls.Add(this.view_main);
            this.Controls.Add(this.ntViewTool);
            this.Controls.Add(this.p_head);
            this.DockAreas = DockForm.DockAreas.DockLeft | DockForm.DockAreas.DockRight | DockForm.DockAreas.DockTop | DockForm.DockAreas.DockBottom | DockForm.DockAreas.Document;
            this.KeyPreview = true;
            this.Name = "ScheduleTotalForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "排期挂牌单";
            this.Text = "排期挂牌单";
            ((System.ComponentModel.ISupportInitialize)(this.view_main)).EndInit();
            this.p_head.ResumeLayout(false);
            this.p_head.PerformLayout();
            this.menu_view.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nud_interval)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView view_main;
        private System.Windows.Forms.Panel p_head;
        private System.Windows.Forms.Label l_begintime;
        private System.Windows.Forms.DateTimePicker dtp_begintime;
        private System.Windows.Forms.Button b_reset;
        private System.Windows.Forms.Label l_contract;
        private System.Windows.Forms.ComboBox cbb_contract;
        private System.Windows.Forms.Label l_status;
        private System.Windows.Forms.ComboBox cbb_status;
        private System.Windows.Forms.Button b_search;
        private System.Windows.Forms.TextBox t_dayscount;
        private System.Windows.Forms.Label l_dayscount;
        private System.Windows.Forms.TextBox t_dayinterval;
        private System.Windows.Forms.Label l_dayinterval;
        /// <summary>
        /// Pager toolbar: it raises PageChangeEvent with a page number counting from 1, and
        /// InitViewData sets its current page and total count.
        /// </summary>
        private HolyskyComm.tool.HSViewTool ntViewTool;
        private System.Windows.Forms.ContextMenuStrip menu_view;
        private System.Windows.Forms.ToolStripMenuItem menuitem_detail;
        /// <summary>
        /// Poll timer. It is started by MsgResponse and stopped by every tick, so the ticks never
        /// pile up.
        /// </summary>
        private System.Windows.Forms.Timer timer_monitor;
        /// <summary>
        /// Poll interval in seconds, with a minimum of 1, read once each time monitoring starts.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nud_interval;
        private System.Windows.Forms.Label l_interval;

        #endregion
    }
}
