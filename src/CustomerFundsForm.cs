/*
 * Drives a docked monitoring window that asks a business service, through a message client, for
 * paged customer fund and risk rows and for the positions of one account, then shows the replies
 * in two read-only grids. Each request is a dictionary sent with Notify. Replies arrive on the
 * client's event thread, are queued to the UI thread and are dispatched by message id: 11032 for
 * funds and 11007 for positions. The last funds query is kept so the pager and the monitor timer
 * can resend it, and monitoring runs as a loop in which each reply restarts the timer and each
 * tick sends one request and stops it. Clicking a funds row passes its account to the position
 * query box and to the force-close dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using HolyskyComm.library;
using HolyskyComm.message;
using HolyskyComm.tool;
using DockForm;

namespace MemberRiskClient
{
    public partial class CustomerFundsForm : DockContent, IFormSetting, IMessageDeal
    {
        /// <summary>
        /// Connection used for every request and reply. It is wired and connected in the Load
        /// handler and disposed in FormClosing, so it must not be used before Load has run.
        /// </summary>
        private HSMessageClient m_oMessageClient = new HSMessageClient();

        /// <summary>
        /// Identity of this form as a message endpoint, set as the client's Identity and as the
        /// Sender of every request. It is built in Load, so requests sent before Load would carry
        /// string.Empty.
        /// </summary>
        private string m_szIdentity = string.Empty;
        /// <summary>
        /// Empty template that holds the funds column schema. Each refresh fills a copy of it
        /// rather than the template itself, so the template stays rowless and copying it is how the
        /// grid gets blanked.
        /// </summary>
        private DataTable m_dtViewTable_funds = new DataTable();
        /// <summary>
        /// Empty template for the position grid, used the same way as the funds template: it is
        /// copied to blank the grid and copied again to build each reply's rows.
        /// </summary>
        private DataTable m_dtViewTable_holdorder = new DataTable();

        /// <summary>
        /// Account of the funds row last pressed with the mouse, string.Empty until a row is
        /// pressed. The force-close button passes it on unchecked, while the double-click path
        /// first checks that it isn't empty.
        /// </summary>
        private string m_szCurSelCustomerAccount = string.Empty;

        /// <summary>
        /// MsgResponse reads this flag to decide whether a funds reply restarts timer_monitor. The
        /// monitor button flips it only after updating the controls, so inside that handler it
        /// still holds the state from before the click.
        /// </summary>
        private bool m_bIsMonitor; //是否开启监控
        /// <summary>
        /// Dictionary from the last SearchFunds call, and the very object that the timer and the
        /// pager resend. The pager overwrites its page keys in place, so later ticks refresh
        /// whichever page was last shown. It is null until the first search, and while it is null
        /// both the timer and the pager send nothing.
        /// </summary>
        Dictionary<string, object> m_dirCondition; //监控查询条件

        public CustomerFundsForm()
        {
            InitializeComponent();

            // Replaces the designer's page size of 50. SearchFunds, the pager and the row
            // numbering all read this value, so rows are requested and numbered 100 per page.
            ntViewTool.PageRecordCount = 100;
        }

        private void CustomerFundsForm_Load(object sender, EventArgs e)
        {
            // Reading Handle creates the window handle if it doesn't exist yet. Combined with
            // ToString(), it gives each open instance its own identity, which has to be set before
            // Connect because it is both the client Identity and the Sender on later requests.
            this.m_szIdentity = this.ToString() + "_" + this.Handle.ToString();
            this.m_oMessageClient.Identity = m_szIdentity;
            // The reply handler is subscribed before Connect is called.
            this.m_oMessageClient.MessageReceived += new EventHandler<MessageEventArgs>(Message_MessageReceived);
            this.m_oMessageClient.Connect(HSMessageServer.ServerSite);

            // Style and skin come before the grids are built, so SetGridViewStytle's grid-wide
            // colours and fonts are in place when the InitView methods set the per-column details.
            this.SetFormStyle();
            this.SetLanguage();

            // Combo boxes are bound first. Both grids then get their template tables and column
            // settings, and this has to happen before any reply is shown, because the InitViewData
            // methods copy these templates and look columns up by name.
            this.InitControl();
            this.InitView_funds();
            this.InitView_holdorder();
        }

        private void CustomerFundsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Releases the message client that the form created when its field was initialized.
            if (this.m_oMessageClient != null)
            {
                this.m_oMessageClient.Dispose();
            }
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            // Binds the three filter combo boxes to global dictionaries through a BindingSource.
            // DisplayMember "Value" and ValueMember "Key" are the KeyValuePair properties, so the
            // user sees the values while SelectedValue yields the key that SearchFunds sends. A
            // null or empty dictionary leaves its box unbound with SelectedItem null, and
            // SearchFunds then sends 0 for that setting. An exception is logged, and any boxes
            // after the failing one stay unbound.
            try
            {
                //监控风险条件
                if (GlobalInfo.g_dirMonitorRiskCondition != null && GlobalInfo.g_dirMonitorRiskCondition.Count > 0)
                {
                    BindingSource bs_RiskCondition = new BindingSource();
                    bs_RiskCondition.DataSource = GlobalInfo.g_dirMonitorRiskCondition;
                    this.cb_risk_condition.DataSource = bs_RiskCondition;
                    this.cb_risk_condition.DisplayMember = "Value";
                    this.cb_risk_condition.ValueMember = "Key";
                    if (cb_risk_condition.Items.Count > 0)
                    {
                        // Selecting the first entry means a search run without any user choice
                        // still sends a real key and not the 0 fallback.
                        cb_risk_condition.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.cb_risk_condition.DataSource = null;
                }

                //排序字段
                if (GlobalInfo.g_dirFundsSortField != null && GlobalInfo.g_dirFundsSortField.Count > 0)
                {
                    BindingSource bs_SortField = new BindingSource();
                    bs_SortField.DataSource = GlobalInfo.g_dirFundsSortField;
                    this.cb_sfield.DataSource = bs_SortField;
                    this.cb_sfield.DisplayMember = "Value";
                    this.cb_sfield.ValueMember = "Key";
                    if (cb_sfield.Items.Count > 0)
                    {
                        cb_sfield.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.cb_sfield.DataSource = null;
                }

                //排序方向
                if (GlobalInfo.g_dirSortType != null && GlobalInfo.g_dirSortType.Count > 0)
                {
                    BindingSource bs_SortType = new BindingSource();
                    bs_SortType.DataSource = GlobalInfo.g_dirSortType;
                    this.cb_sdirection.DataSource = bs_SortType;
                    this.cb_sdirection.DisplayMember = "Value";
                    this.cb_sdirection.ValueMember = "Key";
                    if (cb_sdirection.Items.Count > 0)
                    {
                        cb_sdirection.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.cb_sdirection.DataSource = null;
                }
            }
            catch (Exception e)
            {
                Program.g_HSLog.Write(e);
            }
        }

        /// <summary>
        /// 初始化资金信息 view
        /// </summary>
        private void InitView_funds()
        {
            // Builds the empty funds template and binds it so the grid creates one column per
            // field, then sets headers, widths, sort mode, alignment and freezing by column name.
            // Every column is an untyped string column because InitViewData_funds stores
            // preformatted text. The two risk step columns hold the per-row thresholds that
            // dgv_funds_CellPainting compares the risk column against.
            try
            {
                m_dtViewTable_funds = new DataTable();
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_number);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_account);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_name);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_risk);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_floatpl);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_prebalance);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_fmg);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_umg);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_fzmg);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_charge);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_freezecharge);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_closepl);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_pltotal);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_deferred);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_amountin);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_amountout);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_credit);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_atlock);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_balance);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_actualbalance);

                // Per-row risk thresholds are stored as columns of the same row, so the painting
                // handler can read them next to the risk value.
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_risk_step1);
                m_dtViewTable_funds.Columns.Add(MyKeys.DealerFunds_risk_step2);

                // Binding while AutoGenerateColumns is still on creates grid columns named after
                // the DataTable columns, and the Columns[...] lookups below depend on that.
                dgv_funds.DataSource = m_dtViewTable_funds;

                dgv_funds.Columns[MyKeys.DealerFunds_number].HeaderText = "会员编号";
                dgv_funds.Columns[MyKeys.DealerFunds_account].HeaderText = "交易账号";
                dgv_funds.Columns[MyKeys.DealerFunds_name].HeaderText = "账号名称";
                dgv_funds.Columns[MyKeys.DealerFunds_prebalance].HeaderText = "期初资产";
                dgv_funds.Columns[MyKeys.DealerFunds_fmg].HeaderText = "可用履约资金";
                dgv_funds.Columns[MyKeys.DealerFunds_umg].HeaderText = "占用履约资金";
                dgv_funds.Columns[MyKeys.DealerFunds_fzmg].HeaderText = "冻结履约资金";
                dgv_funds.Columns[MyKeys.DealerFunds_charge].HeaderText = "手续费";
                dgv_funds.Columns[MyKeys.DealerFunds_freezecharge].HeaderText = "冻结手续费";
                dgv_funds.Columns[MyKeys.DealerFunds_closepl].HeaderText = "调期盈亏";
                dgv_funds.Columns[MyKeys.DealerFunds_floatpl].HeaderText = "浮动盈亏";
                dgv_funds.Columns[MyKeys.DealerFunds_pltotal].HeaderText = "盈亏总计";
                dgv_funds.Columns[MyKeys.DealerFunds_deferred].HeaderText = "调期费";
                dgv_funds.Columns[MyKeys.DealerFunds_amountin].HeaderText = "入金总计";
                dgv_funds.Columns[MyKeys.DealerFunds_amountout].HeaderText = "出金总计";
                dgv_funds.Columns[MyKeys.DealerFunds_credit].HeaderText = "授信资金";
                dgv_funds.Columns[MyKeys.DealerFunds_atlock].HeaderText = "在途资金";
                dgv_funds.Columns[MyKeys.DealerFunds_balance].HeaderText = "当前资产";
                dgv_funds.Columns[MyKeys.DealerFunds_actualbalance].HeaderText = "实际资产";
                dgv_funds.Columns[MyKeys.DealerFunds_risk].HeaderText = "风险覆盖率";

                dgv_funds.Columns[MyKeys.DealerFunds_risk_step1].HeaderText = "风险一级参数";
                dgv_funds.Columns[MyKeys.DealerFunds_risk_step2].HeaderText = "风险二级参数";

                //设置列属性
                dgv_funds.Columns[MyKeys.DealerFunds_number].Tag = 0;
                dgv_funds.Columns[MyKeys.DealerFunds_account].Tag = 0;
                dgv_funds.Columns[MyKeys.DealerFunds_credit].Tag = 0;

                // The credit column starts hidden, but its value is still written on every
                // refresh.
                dgv_funds.Columns[MyKeys.DealerFunds_credit].Visible = false;

                dgv_funds.Columns[MyKeys.DealerFunds_number].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                // Setting AutoSizeMode to None on each column overrides the grid-wide ColumnHeader
                // mode from the designer, so these Width values take effect.
                dgv_funds.Columns[MyKeys.DealerFunds_number].Width = 80;

                dgv_funds.Columns[MyKeys.DealerFunds_account].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_account].Width = 140;

                dgv_funds.Columns[MyKeys.DealerFunds_name].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_name].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_prebalance].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_prebalance].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_fmg].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_fmg].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_umg].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_umg].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_fzmg].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_fzmg].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_charge].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_charge].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_freezecharge].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_freezecharge].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_closepl].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_closepl].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_floatpl].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_floatpl].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_pltotal].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_pltotal].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_deferred].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_deferred].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_amountin].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_amountin].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_amountout].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_amountout].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_credit].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_credit].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_atlock].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_atlock].Width = 100;

                // The current balance column takes up any spare width. Its MinimumWidth keeps it
                // readable when the panel is narrow.
                dgv_funds.Columns[MyKeys.DealerFunds_balance].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_funds.Columns[MyKeys.DealerFunds_balance].MinimumWidth = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_actualbalance].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_actualbalance].Width = 100;
                dgv_funds.Columns[MyKeys.DealerFunds_risk].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_risk].Width = 100;

                dgv_funds.Columns[MyKeys.DealerFunds_risk_step1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_risk_step1].Width = 100;
                dgv_funds.Columns[MyKeys.DealerFunds_risk_step2].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv_funds.Columns[MyKeys.DealerFunds_risk_step2].Width = 100;



                // Programmatic sort mode stops header clicks from reordering rows locally. Row
                // order comes from the server through the sort-field and sort-direction boxes, and
                // a local sort would only reorder the single page on screen.
                dgv_funds.Columns[MyKeys.DealerFunds_number].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_account].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_name].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_prebalance].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_fmg].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_umg].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_fzmg].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_charge].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_freezecharge].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_closepl].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_floatpl].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_pltotal].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_deferred].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_amountin].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_amountout].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_credit].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_atlock].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_balance].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_actualbalance].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_risk].SortMode = DataGridViewColumnSortMode.Programmatic;

                dgv_funds.Columns[MyKeys.DealerFunds_risk_step1].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_funds.Columns[MyKeys.DealerFunds_risk_step2].SortMode = DataGridViewColumnSortMode.Programmatic;

                // Identifiers are centred and amounts are right-aligned, so decimal places line up
                // down each column.
                dgv_funds.Columns[MyKeys.DealerFunds_number].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv_funds.Columns[MyKeys.DealerFunds_account].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv_funds.Columns[MyKeys.DealerFunds_name].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv_funds.Columns[MyKeys.DealerFunds_prebalance].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_fmg].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_umg].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_fzmg].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_charge].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_freezecharge].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_closepl].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_floatpl].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_pltotal].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_deferred].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_amountin].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_amountout].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_credit].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_atlock].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_balance].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_actualbalance].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_risk].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_risk_step1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_funds.Columns[MyKeys.DealerFunds_risk_step2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                // Frozen columns stay in view while scrolling horizontally. A frozen column also
                // freezes every column to its left, and these four were added first, so exactly
                // this block is pinned.
                dgv_funds.Columns[MyKeys.DealerFunds_number].Frozen = true;
                dgv_funds.Columns[MyKeys.DealerFunds_account].Frozen = true;
                dgv_funds.Columns[MyKeys.DealerFunds_name].Frozen = true;
                dgv_funds.Columns[MyKeys.DealerFunds_risk].Frozen = true;

                // Constructed only for its effect on the grid; the instance is not stored
                // anywhere.
                new HSDataGridViewColumnSelector(this.dgv_funds);
                // Turning auto-generation off after the columns exist lets later DataSource swaps
                // to template copies reuse these configured columns, matched by DataPropertyName,
                // instead of rebuilding them with default settings.
                this.dgv_funds.AutoGenerateColumns = false;
                MyDataGridView.KeepColumns(this.dgv_funds);
            }
            catch (Exception e)
            {
                Program.g_HSLog.Write(e);
            }
        }

        /// <summary>
        /// 显示资金信息
        /// </summary>
        /// <param name="page">视图分页信息</param>
        /// <param name="data">会员信息,不为空且默认不为记录行</param>
        private void InitViewData_funds(MyPage page, DataTable data)
        {
            // Replaces the funds grid contents with one page from an 11032 reply and updates the
            // pager. Each source row is copied into a fresh copy of the template. Identifiers go
            // in unchanged. Money fields are parsed to decimal and formatted n2, so 1234.5 shows
            // as 1,234.50 under a culture that uses those separators. Risk and its two thresholds
            // are formatted p2. A value that Convert.ToDecimal cannot parse throws into the catch,
            // which logs it and leaves the grid and its selection as they were.
            try
            {
                // The selected index is captured before the DataSource swap, because rebinding
                // discards the selection. After a refresh the same row position is selected again,
                // not necessarily the same account.
                int iSelectedRowIndex = 0;
                if (dgv_funds.SelectedRows.Count > 0)
                {
                    iSelectedRowIndex = dgv_funds.SelectedRows[0].Index;
                }

                if (page != null && data != null)
                {
                    // The reply's page number is zero-based and the pager's is one-based, so page
                    // 0 shows as 1. RowPostPaint subtracts the 1 again when it numbers rows.
                    this.ntViewTool.CurPage = page.page + 1;
                    this.ntViewTool.RecordTotalCount = page.tlcount;

                    // Filling a copy and binding it at the end swaps in the whole page in one step
                    // and keeps the template empty.
                    DataTable dtViewTable = this.m_dtViewTable_funds.Copy();
                    dtViewTable.Rows.Clear();
                    foreach (DataRow dr in data.Rows)
                    {
                        DataRow ndr = dtViewTable.NewRow();
                        ndr[MyKeys.DealerFunds_number] = dr[MyKeys.DealerFunds_number];
                        ndr[MyKeys.DealerFunds_account] = dr[MyKeys.DealerFunds_account];
                        ndr[MyKeys.DealerFunds_name] = dr[MyKeys.DealerFunds_name];
                        ndr[MyKeys.DealerFunds_prebalance] = Convert.ToDecimal((dr[MyKeys.DealerFunds_prebalance]).ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_fmg] = Convert.ToDecimal((dr[MyKeys.DealerFunds_fmg]).ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_umg] = Convert.ToDecimal((dr[MyKeys.DealerFunds_umg]).ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_fzmg] = Convert.ToDecimal((dr[MyKeys.DealerFunds_fzmg]).ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_charge] = Convert.ToDecimal((dr[MyKeys.DealerFunds_charge]).ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_freezecharge] = Convert.ToDecimal((dr[MyKeys.DealerFunds_freezecharge]).ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_closepl] = Convert.ToDecimal(dr[MyKeys.DealerFunds_closepl].ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_floatpl] = Convert.ToDecimal(dr[MyKeys.DealerFunds_floatpl].ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_pltotal] = Convert.ToDecimal(dr[MyKeys.DealerFunds_pltotal].ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_amountin] = Convert.ToDecimal(dr[MyKeys.DealerFunds_amountin].ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_amountout] = Convert.ToDecimal(dr[MyKeys.DealerFunds_amountout].ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_balance] = Convert.ToDecimal(dr[MyKeys.DealerFunds_balance].ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_deferred] = Convert.ToDecimal(dr[MyKeys.DealerFunds_deferred].ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_credit] = Convert.ToDecimal(dr[MyKeys.DealerFunds_credit].ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_atlock] = Convert.ToDecimal(dr[MyKeys.DealerFunds_atlock].ToString()).ToString("n2");
                        ndr[MyKeys.DealerFunds_actualbalance] = Convert.ToDecimal(dr[MyKeys.DealerFunds_actualbalance].ToString()).ToString("n2");
                        // Risk values arrive as ratios, and p2 multiplies by 100 for display, so
                        // 0.855 shows as 85.50 with a percent sign. dgv_funds_CellPainting depends
                        // on this when it strips the sign and compares the numbers.
                        Decimal curRisk = Convert.ToDecimal(dr[MyKeys.DealerFunds_risk].ToString());
                        ndr[MyKeys.DealerFunds_risk] = curRisk.ToString("p2");


                        Decimal curRisk_step1 = Convert.ToDecimal(dr[MyKeys.DealerFunds_risk_step1].ToString());
                        ndr[MyKeys.DealerFunds_risk_step1] = curRisk_step1.ToString("p2");
                        Decimal curRisk_step2 = Convert.ToDecimal(dr[MyKeys.DealerFunds_risk_step2].ToString());
                        ndr[MyKeys.DealerFunds_risk_step2] = curRisk_step2.ToString("p2");

                       

                        dtViewTable.Rows.Add(ndr);
                    }
                    dgv_funds.DataSource = dtViewTable;
                }
                else
                {
                    // A null page or table shows an empty copy and leaves the pager values
                    // unchanged.
                    dgv_funds.DataSource = m_dtViewTable_funds.Copy();
                }

                //恢复选中当前行
                dgv_funds.ClearSelection();
                // A row is reselected only when the new page still has that many rows. For
                // example, if row 7 was selected and the page now holds 5 rows, nothing ends up
                // selected. CurrentCell is placed on the number column, which is visible and
                // frozen.
                if (dgv_funds.RowCount > 0 && iSelectedRowIndex < dgv_funds.RowCount)
                {
                    dgv_funds.Rows[iSelectedRowIndex].Selected = true;
                    dgv_funds.FirstDisplayedScrollingRowIndex = iSelectedRowIndex;
                    dgv_funds.CurrentCell = dgv_funds.Rows[iSelectedRowIndex].Cells[MyKeys.DealerFunds_number];
                }
            }
            catch (Exception e)
            {
                Program.g_HSLog.Write(e);
            }
        }

        #region 界面风格设置

        /// <summary>
        /// 设置界面外观
        /// </summary>
        public void SetLanguage()
        {
        }
        /// <summary>
        /// 设置样式
        /// </summary>
        public void SetFormStyle()
        {
            // Turns on double buffering for the form, and through reflection for the panel and the
            // funds grid, because DoubleBuffered is a protected property on controls. This reduces
            // flicker while the grid is rebound on every monitor refresh.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                 ControlStyles.DoubleBuffer, true);
            this.p_funds.GetType().GetProperty("DoubleBuffered",
                BindingFlags.NonPublic |
                BindingFlags.Instance).SetValue(this.p_funds, true, null);

            this.dgv_funds.GetType().GetProperty("DoubleBuffered",
                BindingFlags.NonPublic |
                BindingFlags.Instance).SetValue(this.dgv_funds, true, null);

            // Applies the global form colour and icon, then the grid skin, which replaces the
            // colours set in the designer.
            this.BackColor = GlobalInfo.g_cVistaFormColor;
            this.Icon = Program.g_Picture.GetIcon("fico_customerfunds");
            this.SetGridViewStytle();
        }

        /// <summary>
        /// 设置样式
        /// </summary>
        private void SetGridViewStytle()
        {
            //资金信息 dgv_funds 样式
            this.dgv_funds.BackgroundColor = GlobalInfo.g_cDataGridViewSkin.m_cBackgroundColor;
            // Applies the shared grid skin colours and the account's default cell font to both
            // grids, and switches header height sizing from the designer's AutoSize to
            // DisableResizing. Because this runs in Load after InitializeComponent, values set
            // here win over the designer's for these properties.
            this.dgv_funds.AlternatingRowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cAlternatingRowsBackColor;
            this.dgv_funds.GridColor = GlobalInfo.g_cDataGridViewSkin.m_cGridColor;
            this.dgv_funds.RowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cRowsDefaultBackColor;
            this.dgv_funds.RowsDefaultCellStyle.SelectionBackColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsBackColor;
            this.dgv_funds.RowsDefaultCellStyle.SelectionForeColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsForeColor;
            // This font is also the fallback used by dgv_funds_RowPostPaint to draw row numbers.
            this.dgv_funds.RowsDefaultCellStyle.Font = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont;
            this.dgv_funds.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_funds.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_funds.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            this.dgv_funds.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_funds.EnableHeadersVisualStyles = false;

            //持仓单信息 dgv_holdorder 样式
            this.dgv_holdorder.BackgroundColor = GlobalInfo.g_cDataGridViewSkin.m_cBackgroundColor;
            this.dgv_holdorder.AlternatingRowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cAlternatingRowsBackColor;
            this.dgv_holdorder.GridColor = GlobalInfo.g_cDataGridViewSkin.m_cGridColor;
            this.dgv_holdorder.RowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cRowsDefaultBackColor;
            this.dgv_holdorder.RowsDefaultCellStyle.SelectionBackColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsBackColor;
            this.dgv_holdorder.RowsDefaultCellStyle.SelectionForeColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsForeColor;
            this.dgv_holdorder.RowsDefaultCellStyle.Font = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont;
            this.dgv_holdorder.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_holdorder.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_holdorder.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            this.dgv_holdorder.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_holdorder.EnableHeadersVisualStyles = false;
        }

        #endregion

        #region 消息请求

        /// <summary>
        /// Runs on whichever thread the message client raises its events on. BeginInvoke queues
        /// MsgResponse on the UI thread without waiting for it. If the window handle doesn't exist,
        /// the reply is dropped. An annex of another type casts to null, and MsgResponse then fails
        /// on msg.MsgId and logs the exception.
        /// </summary>
        public void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                HSMessageStruct msg = e.Message.Annex as HSMessageStruct;

                GlobalInfo.Del_MessageResponse DMR = new GlobalInfo.Del_MessageResponse(MsgResponse);
                if (this.IsHandleCreated)
                {
                    // BeginInvoke always posts, so a reply is handled only after the current UI
                    // handler has returned. For example, SearchFunds' grid clear always happens
                    // before the rows of its reply are filled in.
                    this.BeginInvoke(DMR, msg);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        /// <summary>
        /// 消息回应
        /// </summary>
        /// <param name="msg"></param>
        public void MsgResponse(HSMessageStruct msg)
        {
            // Dispatches a reply on the UI thread by message id; other ids are ignored. Each
            // branch re-enables the panel that its request disabled before checking the message
            // type, so the controls come back even when the reply is not a Response.
            try
            {
                switch (msg.MsgId)
                {
                    case 11007://查询客户持仓信息
                        {
                            // Re-enabled first, so an empty or non-Response position reply still
                            // unlocks the query box.
                            this.p_holdorder.Enabled = true;
                            if (msg.MsgType == enHSMessageType.Response)
                            {
                                DataTable table = msg.Content as DataTable;
                                // An empty table is not shown, and the grid keeps the empty copy
                                // that b_holdorder_search_Click bound.
                                if (table != null && table.Rows.Count > 0)
                                {
                                    InitViewData_holdorder(table);
                                }
                            }

                            break;
                        }
                    case 11032://获取交易员关联客户账户风险信息
                        {
                            this.p_funds.Enabled = true;

                            if (msg.MsgType == enHSMessageType.Response)
                            {
                                // The content must be a dictionary holding both the page info and
                                // the rows; if either key is missing, the grid is left as it is.
                                // Content of another type makes msgContent null, ContainsKey then
                                // throws into the catch, and the timer restart below is skipped.
                                Dictionary<string, object> msgContent = msg.Content as Dictionary<string, object>;
                                if (msgContent.ContainsKey(MyKeys.DataPacket_body_monitor) && msgContent.ContainsKey(MyKeys.DataPacket_body_page))
                                {
                                    InitViewData_funds(msgContent[MyKeys.DataPacket_body_page] as MyPage, msgContent[MyKeys.DataPacket_body_monitor] as DataTable);
                                }
                            }

                            //开启监控自动刷新
                            if (this.m_bIsMonitor)
                            {
                                // Restarting the timer here rather than in the tick means the next
                                // refresh waits a full interval after this reply has arrived.
                                // While monitoring is on, any 11032 reply restarts it, including a
                                // reply to a page change.
                                this.timer_monitor.Start();
                            }

                            break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                Program.g_HSLog.Write(e);
            }
        }

        #endregion

        /// <summary>
        /// 自动刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_monitor_Tick(object sender, EventArgs e)
        {
            // Resends the saved funds query and then stops the timer. MsgResponse starts the timer
            // again when the reply arrives, so with a 5 second interval each refresh goes out 5
            // seconds after the previous reply, not every 5 seconds regardless. When no query is
            // saved or the send fails, the timer still stops and stays stopped until another funds
            // reply comes in.
            try
            {
                if (m_dirCondition != null)
                {
                    HSMessageStruct msg = new HSMessageStruct();
                    // A new Sign is built for each request from the global format, using id 11032.
                    // The Content is the shared m_dirCondition, so it carries whatever page the
                    // pager set last.
                    msg.Sign = string.Format(GlobalInfo.g_MsgFormat, 11032, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                    msg.Sender = this.m_szIdentity;
                    msg.Receiver = Program.g_BizComm.ServiceIdentity;
                    msg.Content = m_dirCondition;

                    m_oMessageClient.Notify(msg.Receiver, msg.oMessageDocument);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }

            // Placed outside the try, so the timer stops even when building or sending the request
            // threw.
            timer_monitor.Stop();
        }

        /// <summary>
        /// 翻页操作
        /// </summary>
        /// <param name="page"></param>
        private void ntViewTool_PageChangeEvent(int page)
        {
            // Receives the pager's one-based page and stores it zero-based in the saved query, so
            // page 3 becomes 2; the page size is written again as well. The dictionary is changed
            // in place, so later timer ticks fetch this same page. Unlike a search, the panel is
            // not disabled and the grid is not blanked: the reply simply replaces the rows.
            try
            {
                if (m_dirCondition != null)
                {
                    HSMessageStruct msg = new HSMessageStruct();
                    msg.Sign = string.Format(GlobalInfo.g_MsgFormat, 11032, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                    msg.Sender = this.m_szIdentity;
                    msg.Receiver = Program.g_BizComm.ServiceIdentity;

                    m_dirCondition[MyKeys.View_page] = page - 1;
                    m_dirCondition[MyKeys.View_pagecount] = ntViewTool.PageRecordCount;

                    msg.Content = m_dirCondition;

                    m_oMessageClient.Notify(msg.Receiver, msg.oMessageDocument);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 开启初停止监控
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_funds_monitor_Click(object sender, EventArgs e)
        {
            // Toggles monitoring. Starting locks every filter control and the search button, which
            // keeps the fields matching the query that is being resent. It then sends a first
            // search and sets the interval from the spin box, so 5 becomes 5000 ms; the timer
            // itself starts only when that search's reply arrives. Stopping unlocks the controls
            // and stops the timer, and a reply still on its way then doesn't restart it, because
            // the flag is already false by then.
            try
            {
                if (m_bIsMonitor)//开启监控 切换状态
                {
                    b_funds_monitor.Text = "开启监控";
                    b_funds_monitor.BackColor = SystemColors.Control;

                    this.tb_membernumber.Enabled = true;
                    tb_account.Enabled = true;
                    cb_risk_condition.Enabled = true;
                    tb_risk.Enabled = true;
                    nud_interval.Enabled = true;
                    b_funds_search.Enabled = true;
                    cb_sfield.Enabled = true;
                    cb_sdirection.Enabled = true;
                    timer_monitor.Stop();
                }
                else
                {
                    b_funds_monitor.Text = "停止监控";
                    b_funds_monitor.BackColor = GlobalInfo.g_cVistaFormColor;

                    this.tb_membernumber.Enabled = false;
                    tb_account.Enabled = false;
                    cb_risk_condition.Enabled = false;
                    tb_risk.Enabled = false;
                    nud_interval.Enabled = false;
                    b_funds_search.Enabled = false;
                    cb_sfield.Enabled = false;
                    cb_sdirection.Enabled = false;
                    // SearchFunds runs before the flag flips below. Its reply is queued with
                    // BeginInvoke and read only after this handler ends, when the flag is already
                    // true. Unlike the search button, this path leaves p_funds enabled, so the
                    // button stays clickable and can stop monitoring.
                    SearchFunds();
                    this.timer_monitor.Interval = Convert.ToInt32(nud_interval.Value) * 1000;
                }

                // Flipped last, so both branches above test the state from before the click.
                this.m_bIsMonitor = !m_bIsMonitor;

            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 根据条件查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_funds_search_Click(object sender, EventArgs e)
        {
            // Disables the whole funds panel, including the monitor and force-close buttons, until
            // MsgResponse handles the 11032 reply. If no reply arrives, the panel stays disabled.
            this.p_funds.Enabled = false;
            SearchFunds();
        }

        /// <summary>
        /// Builds the funds query from the filter fields, sends it, saves it as m_dirCondition for
        /// paging and monitoring, and blanks the grid and pager until the reply arrives. Every new
        /// search asks for page 0 with the pager's page size. Member number and account are sent
        /// exactly as typed, and either may be empty.
        /// </summary>
        private void SearchFunds()
        {
            HSMessageStruct msg = new HSMessageStruct();
            msg.Sign = string.Format(GlobalInfo.g_MsgFormat, 11032, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
            msg.Sender = this.m_szIdentity;
            msg.Receiver = Program.g_BizComm.ServiceIdentity;

            Dictionary<string, object> dir = new Dictionary<string, object>();
            dir.Add(MyKeys.View_pagecount, ntViewTool.PageRecordCount);
            dir.Add(MyKeys.View_page, 0);

            dir.Add(MyKeys.DealerFunds_req_membernumber, tb_membernumber.Text);
            dir.Add(MyKeys.DealerFunds_req_account, tb_account.Text);

            // The threshold is sent as a ratio, to match the risk values that come back in
            // replies: typing 85.5 sends 0.855. An empty or unparsable box sends -1. When no
            // condition is selected, the flag is sent as 0 and the value stays -1.
            Decimal dRiskFlag = -1;
            if (cb_risk_condition.SelectedItem != null)
            {
                dir.Add(MyKeys.DealerFunds_req_riskflag, this.cb_risk_condition.SelectedValue);
                // Decimal.TryParse writes 0 to the out value on failure, so -1 has to be set again
                // explicitly.
                if (!Decimal.TryParse(tb_risk.Text, out dRiskFlag))
                {
                    dRiskFlag = -1;
                }
                else
                {
                    dRiskFlag /= 100;
                }
            }
            else
            {
                dir.Add(MyKeys.DealerFunds_req_riskflag, 0);
            }
            dir.Add(MyKeys.DealerFunds_req_riskvalue, dRiskFlag);

            // An unbound sort box sends 0 in place of a key.
            if (cb_sfield.SelectedItem != null)
            {
                dir.Add(MyKeys.DealerFunds_req_sfield, this.cb_sfield.SelectedValue);
            }
            else
            {
                dir.Add(MyKeys.DealerFunds_req_sfield, 0);
            }

            if (cb_sdirection.SelectedItem != null)
            {
                dir.Add(MyKeys.DealerFunds_req_sdirection, this.cb_sdirection.SelectedValue);
            }
            else
            {
                dir.Add(MyKeys.DealerFunds_req_sdirection, 0);
            }

            msg.Content = dir;

            // The query is sent before the grid is cleared below. Its reply is queued to the UI
            // thread, so it is applied only after this method returns.
            m_oMessageClient.Notify(msg.Receiver, msg.oMessageDocument);

            // From here on, the timer and the pager resend this exact dictionary object.
            m_dirCondition = dir;
            // CurPage 0 makes RowPostPaint clamp to the first page until the reply sets the real
            // page number.
            ntViewTool.CurPage = 0;
            ntViewTool.RecordTotalCount = 0;
            this.dgv_funds.DataSource = this.m_dtViewTable_funds.Copy();
        }

        /// <summary>
        /// Draws a running row number in the row header, offset by the current page. With CurPage 3
        /// and 100 rows per page, the first row shows 201. After a search CurPage is 0, and the
        /// clamp turns that into numbering from 1. The text is drawn 10 px right of and 5 px below
        /// the row's top-left corner.
        /// </summary>
        private void dgv_funds_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                using (SolidBrush b = new SolidBrush(dgv_funds.RowHeadersDefaultCellStyle.ForeColor))
                {
                    int iIndex = 0;
                    int iCurPage = this.ntViewTool.CurPage - 1;
                    if (iCurPage < 0)
                    {
                        iCurPage = 0;
                    }
                    iIndex = iCurPage * ntViewTool.PageRecordCount + e.RowIndex + 1;
                    string szIndex = iIndex.ToString();
                    // Mono hands RowPostPaint an empty inherited style, so the rows' own font stands in.
                    e.Graphics.DrawString(szIndex, e.InheritedRowStyle.Font ?? dgv_funds.RowsDefaultCellStyle.Font, b, e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 5);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Numbers the position rows from 1 in the column header font. This grid has no paging, so
        /// no page offset is added.
        /// </summary>
        private void dgv_holdorder_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                using (SolidBrush b = new SolidBrush(dgv_holdorder.RowHeadersDefaultCellStyle.ForeColor))
                {
                    int iIndex = e.RowIndex + 1;
                    string szIndex = iIndex.ToString();
                    e.Graphics.DrawString(szIndex, dgv_holdorder.ColumnHeadersDefaultCellStyle.Font, b, e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 5);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        /// <summary>
        /// Colours only the risk cell of data rows, by comparing it with the row's two threshold
        /// columns. All three hold p2 text, so the percent sign is trimmed and the values are
        /// compared as percentages. Above step one is lime, above step two up to and including step
        /// one is yellow, and anything else is red. With thresholds of 150% and 120%, 160% is lime,
        /// 130% yellow and 120% red. A threshold that doesn't parse counts as 0.
        /// </summary>
        private void dgv_funds_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgv_funds.Columns[e.ColumnIndex].Name.Equals(MyKeys.DealerFunds_risk))
                {
                    // These base colours are set before the threshold test, so a risk value that
                    // doesn't parse is drawn plain.
                    e.CellStyle.BackColor = Color.WhiteSmoke;
                    e.CellStyle.SelectionBackColor = SystemColors.GradientActiveCaption;
                    Decimal dCurValue = 0;
                    if (Decimal.TryParse(dgv_funds.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Trim('%'), out dCurValue))
                    {
                        Decimal dRiskValue1 = 0;
                        Decimal.TryParse(dgv_funds.Rows[e.RowIndex].Cells[MyKeys.DealerFunds_risk_step1].Value.ToString().Trim('%'), out dRiskValue1);
                        Decimal dRiskValue2 = 0;
                        Decimal.TryParse(dgv_funds.Rows[e.RowIndex].Cells[MyKeys.DealerFunds_risk_step2].Value.ToString().Trim('%'), out dRiskValue2);
                        if (dCurValue > dRiskValue1)
                        {
                            e.CellStyle.BackColor = Color.Lime;
                            e.CellStyle.SelectionBackColor = Color.Lime;
                        }
                        else if (dCurValue <= dRiskValue1 && dCurValue > dRiskValue2)
                        {
                            e.CellStyle.BackColor = Color.Yellow;
                            e.CellStyle.SelectionBackColor = Color.Yellow;
                        }
                        else
                        {
                            e.CellStyle.BackColor = Color.Red;
                            e.CellStyle.SelectionBackColor = Color.Red;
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
        /// Remembers the account of the pressed data row and copies it into the position query box
        /// and the force-close label. It does not send a position query; that waits for the search
        /// button. Header presses have index -1 and are skipped. CellMouseDown fires before a
        /// double-click, so dgv_funds_CellMouseDoubleClick sees this row's account.
        /// </summary>
        private void dgv_funds_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                     m_szCurSelCustomerAccount = dgv_funds[MyKeys.DealerFunds_account, e.RowIndex].Value.ToString();

                    //设置持仓查询账号
                    tb_holdorder_account.Text = m_szCurSelCustomerAccount;

                    l_qp_account.Text = string.Format("当前强平账号：{0}", m_szCurSelCustomerAccount);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        #region UI事件

        /// <summary>
        /// 表格鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_funds_MouseDown(object sender, MouseEventArgs e)
        {
            // Resets the grid cursor to the arrow on every press.
            this.dgv_funds.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// 绘制dgv中的ICON图标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_funds_Paint(object sender, PaintEventArgs e)
        {
            // Draws the shared layout icon over the top-left header cell after the grid has
            // painted. With the 40 px row header, x is 40/2 - 9 = 11 and y is 3. Nothing is drawn
            // when the icon is null.
            try
            {
                if (GlobalInfo.g_iconGridViewLayOut != null)
                {
                    e.Graphics.DrawIcon(GlobalInfo.g_iconGridViewLayOut,
                        dgv_funds.RowHeadersWidth / 2 - 9, 3);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Lets through only digits, backspace and a single decimal point; any further point is
        /// swallowed. Pasted text does not pass through KeyPress, and SearchFunds' TryParse turns
        /// text it cannot parse into -1.
        /// </summary>
        private void tb_risk_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.Equals('.'))
            {
                if (this.tb_risk.Text.Contains("."))
                {
                    e.Handled = true;
                }
            }
            else if (!Char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Normalizes the risk text. A leading point gets a zero, so .5 becomes 0.5. More than two
        /// decimals drops the last character: for 12.345 the length is 6 and the point is at 2, 6 -
        /// 2 = 4 &gt; 3, so it becomes 12.34. Setting Text inside this handler raises TextChanged
        /// again, and the nested call finds the text already valid. Select puts the caret at the
        /// end after each change.
        /// </summary>
        private void tb_risk_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (tb_risk.Text.Length > 0 && tb_risk.Text.Substring(0, 1).Equals("."))
                {
                    tb_risk.Text = "0" + tb_risk.Text;
                    this.tb_risk.Select(tb_risk.Text.Length, 1);
                }

                if (tb_risk.Text.Contains("."))
                {
                    int iPosition = tb_risk.Text.IndexOf(".");
                    if (tb_risk.Text.Length - iPosition > 3)
                    {
                        tb_risk.Text = tb_risk.Text.Remove(tb_risk.Text.Length - 1, 1);
                        this.tb_risk.Select(tb_risk.Text.Length, 1);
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
        /// 初始化持仓单信息 view
        /// </summary>
        private void InitView_holdorder()
        {
            // Builds the empty position template and configures its grid the same way as the funds
            // grid. The raw buy/sell flag, the contract id and the remaining days columns are kept
            // but hidden. The flag and contract id drive the label and the valuation in
            // InitViewData_holdorder, and remaining days also appear merged into the hold days
            // column.
            try
            {
                m_dtViewTable_holdorder = new DataTable();
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_contractid);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_holdordernumber);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_othername);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_bsflag);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_view_bsflag);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_qty);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_fzqty);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_openprice);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_holdprice);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_closeprice);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_floatpl);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_holddays);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_remaindays);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_opentime);
                m_dtViewTable_holdorder.Columns.Add(MyKeys.HoldOrder_orderoperator);

                dgv_holdorder.DataSource = m_dtViewTable_holdorder;
                dgv_holdorder.Columns[MyKeys.HoldOrder_othername].HeaderText = "商品名称";
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdordernumber].HeaderText = "持货单号";
                dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].HeaderText = "买/卖";
                dgv_holdorder.Columns[MyKeys.HoldOrder_qty].HeaderText = "持货数量";
                dgv_holdorder.Columns[MyKeys.HoldOrder_fzqty].HeaderText = "可调期数量";
                dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].HeaderText = "订立价";
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].HeaderText = "持货价";
                dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].HeaderText = "调期价";
                dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].HeaderText = "浮动盈亏";
                dgv_holdorder.Columns[MyKeys.HoldOrder_holddays].HeaderText = "持货/剩余(天数)";
                dgv_holdorder.Columns[MyKeys.HoldOrder_remaindays].HeaderText = "剩余调期天数";
                dgv_holdorder.Columns[MyKeys.HoldOrder_opentime].HeaderText = "持货时间";
                dgv_holdorder.Columns[MyKeys.HoldOrder_orderoperator].HeaderText = "操作人";

                //根据大小设置列宽
                dgv_holdorder.Columns[MyKeys.HoldOrder_othername].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                // DisplayedCells sizes each column to its visible cells, and MinimumWidth stops
                // short values from making the column too narrow.
                dgv_holdorder.Columns[MyKeys.HoldOrder_othername].MinimumWidth = 80;

                dgv_holdorder.Columns[MyKeys.HoldOrder_holdordernumber].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdordernumber].MinimumWidth = 100;
                dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].MinimumWidth = 60;
                dgv_holdorder.Columns[MyKeys.HoldOrder_qty].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_qty].MinimumWidth = 80;
                dgv_holdorder.Columns[MyKeys.HoldOrder_fzqty].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_fzqty].MinimumWidth = 80;
                dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].MinimumWidth = 100;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].MinimumWidth = 100;
                dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].MinimumWidth = 100;
                dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].MinimumWidth = 120;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holddays].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holddays].MinimumWidth = 120;
                dgv_holdorder.Columns[MyKeys.HoldOrder_remaindays].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_remaindays].MinimumWidth = 120;
                dgv_holdorder.Columns[MyKeys.HoldOrder_opentime].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                dgv_holdorder.Columns[MyKeys.HoldOrder_opentime].MinimumWidth = 140;
                dgv_holdorder.Columns[MyKeys.HoldOrder_orderoperator].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dgv_holdorder.Columns[MyKeys.HoldOrder_orderoperator].MinimumWidth = 140;

                dgv_holdorder.Columns[MyKeys.HoldOrder_contractid].Visible = false;
                dgv_holdorder.Columns[MyKeys.HoldOrder_bsflag].Visible = false;
                dgv_holdorder.Columns[MyKeys.HoldOrder_remaindays].Visible = false;

                //设置列属性
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdordernumber].Tag = 0;
                dgv_holdorder.Columns[MyKeys.HoldOrder_contractid].Tag = 0;
                dgv_holdorder.Columns[MyKeys.HoldOrder_bsflag].Tag = 0;
                dgv_holdorder.Columns[MyKeys.HoldOrder_remaindays].Tag = 0;

                dgv_holdorder.Columns[MyKeys.HoldOrder_othername].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdordernumber].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_qty].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_fzqty].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_opentime].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holddays].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_remaindays].SortMode = DataGridViewColumnSortMode.Programmatic;
                dgv_holdorder.Columns[MyKeys.HoldOrder_orderoperator].SortMode = DataGridViewColumnSortMode.Programmatic;

                dgv_holdorder.Columns[MyKeys.HoldOrder_othername].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdordernumber].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv_holdorder.Columns[MyKeys.HoldOrder_qty].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_holdorder.Columns[MyKeys.HoldOrder_fzqty].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_holdorder.Columns[MyKeys.HoldOrder_holddays].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv_holdorder.Columns[MyKeys.HoldOrder_remaindays].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgv_holdorder.Columns[MyKeys.HoldOrder_orderoperator].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // As in the funds grid, auto-generation is turned off after the columns exist, so
                // rebinding to template copies keeps these settings.
                new HSDataGridViewColumnSelector(this.dgv_holdorder);
                this.dgv_holdorder.AutoGenerateColumns = false;
                MyDataGridView.KeepColumns(this.dgv_holdorder);
            }
            catch (Exception e)
            {
                Program.g_HSLog.Write(e);
            }
        }

        /// <summary>
        /// Turns an 11032-style position reply (id 11007) into display rows. Identifiers, prices,
        /// time and operator are copied as they are, and hold days become held/remaining, for
        /// example 12/3. The buy/sell code is mapped to its label through GlobalInfo.dir_BSType, or
        /// shown as the number when the map has no entry. Close price and floating P/L start as the
        /// blank marker and are replaced only when both the contract and its quote are found.
        /// </summary>
        private void InitViewData_holdorder(DataTable data)
        {
            try
            {
                DataTable dtViewTable = this.m_dtViewTable_holdorder.Copy();
                dtViewTable.Rows.Clear();
                foreach (DataRow dr in data.Rows)
                {
                    DataRow ndr = dtViewTable.NewRow();
                    ndr[MyKeys.HoldOrder_contractid] = dr[MyKeys.HoldOrder_contractid];
                    ndr[MyKeys.HoldOrder_holdordernumber] = dr[MyKeys.HoldOrder_holdordernumber];
                    ndr[MyKeys.HoldOrder_othername] = dr[MyKeys.HoldOrder_othername];
                    ndr[MyKeys.HoldOrder_opentime] = dr[MyKeys.HoldOrder_opentime];
                    // Both stay as the blank marker unless the valuation below succeeds.
                    ndr[MyKeys.HoldOrder_closeprice] = GlobalInfo.g_szPriceBlankFlag;
                    ndr[MyKeys.HoldOrder_floatpl] = GlobalInfo.g_szPriceBlankFlag;
                    ndr[MyKeys.HoldOrder_holddays] = string.Format("{0}/{1}", dr[MyKeys.HoldOrder_holddays], dr[MyKeys.HoldOrder_remaindays]);
                    ndr[MyKeys.HoldOrder_remaindays] = dr[MyKeys.HoldOrder_remaindays];
                    ndr[MyKeys.HoldOrder_orderoperator] = dr[MyKeys.HoldOrder_orderoperator];
                    ndr[MyKeys.HoldOrder_openprice] = dr[MyKeys.HoldOrder_openprice];
                    ndr[MyKeys.HoldOrder_holdprice] = dr[MyKeys.HoldOrder_holdprice];

                    // The raw flag is kept as text in the hidden column. The parsed number drives
                    // both the label and the sign of the P/L.
                    ndr[MyKeys.HoldOrder_bsflag] = dr[MyKeys.HoldOrder_bsflag].ToString();
                    int iBSFlag = 1;
                    // int.TryParse overwrites the initial 1 with 0 when the flag isn't a number,
                    // so such rows are looked up under key 0 and valued as sells below.
                    int.TryParse(dr[MyKeys.HoldOrder_bsflag].ToString(), out iBSFlag);
                    if (GlobalInfo.dir_BSType.ContainsKey(iBSFlag))
                    {
                        ndr[MyKeys.HoldOrder_view_bsflag] = GlobalInfo.dir_BSType[iBSFlag];
                    }
                    else
                    {
                        ndr[MyKeys.HoldOrder_view_bsflag] = iBSFlag;
                    }

                    Decimal iQty = 0;
                    Decimal.TryParse(dr[MyKeys.HoldOrder_qty].ToString(), out iQty);

                    Decimal iFzQty = 0;
                    Decimal.TryParse(dr[MyKeys.HoldOrder_fzqty].ToString(), out iFzQty);
                    // The quantity shown is the total minus the frozen amount, so qty 10 with
                    // fzqty 3 shows 7.
                    ndr[MyKeys.HoldOrder_fzqty] = (iQty - iFzQty).ToString();
                    ndr[MyKeys.HoldOrder_qty] = iQty.ToString();
                    long lContractId = -1;
                    if (long.TryParse(dr[MyKeys.HoldOrder_contractid].ToString(), out lContractId))
                    {
                        // A null contract or quote leaves the close price and P/L as the blank
                        // marker.
                        ContractInfo contractInfo = GlobalInfo.g_oContractList.GetLock(lContractId);
                        if (contractInfo != null)
                        {
                            Quote quote = GlobalInfo.g_oQuoteList.GetLock(lContractId);
                            if (quote != null)
                            {
                                // The quote is attached to the contract object before the latest
                                // price is read from it.
                                contractInfo.QuoteInfo = quote;
                                Decimal dHoldPrice = 0;
                                Decimal.TryParse(dr[MyKeys.HoldOrder_holdprice].ToString(), out dHoldPrice);

                                Decimal dClosePrice = 0;
                                int iType = 1;//1 多仓 -1 空仓
                                if (iBSFlag == 1)//买
                                {
                                    Decimal.TryParse(contractInfo.GetCurLastPrice_sz(), out dClosePrice);
                                }
                                else//卖
                                {
                                    Decimal.TryParse(contractInfo.GetCurLastPrice_sz(), out dClosePrice);
                                    iType = -1;
                                }

                                Decimal dFloatPl = 0;
                                // Floating P/L = (latest price - hold price) × quantity × contract
                                // unit × direction. With hold 100, latest 105, qty 2 and unit 10,
                                // a buy gives 100.00 and a sell gives -100.00. A latest price that
                                // doesn't parse counts as 0.
                                dFloatPl = (dClosePrice - dHoldPrice) * iQty * contractInfo.m_iAgreeUnit * iType;
                                ndr[MyKeys.HoldOrder_closeprice] = contractInfo.FormatPrice(dClosePrice);
                                ndr[MyKeys.HoldOrder_floatpl] = dFloatPl.ToString("n2");
                            }
                        }
                    }

                    dtViewTable.Rows.Add(ndr);
                }
                this.dgv_holdorder.DataSource = dtViewTable;
                // Applied again after rebinding, so the name column resizes to fit the new
                // contents.
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_othername].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            }
            catch (Exception e)
            {
                Program.g_HSLog.Write(e);
            }
        }

        /// <summary>
        /// Sends an 11007 position query for the typed account, reusing the funds request key for
        /// the account. An empty box shows a warning and sends nothing. The panel stays disabled
        /// until MsgResponse re-enables it, the grid is blanked with a template copy, and the label
        /// records which account the coming rows belong to.
        /// </summary>
        private void b_holdorder_search_Click(object sender, EventArgs e)
        {
            try
            {
                if (tb_holdorder_account.Text.Length <= 0)
                {
                    MessageBox.Show("请输入交易账号!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                this.p_holdorder.Enabled = false;

                HSMessageStruct msg = new HSMessageStruct();
                // 11007 is the id that MsgResponse routes to InitViewData_holdorder.
                msg.Sign = string.Format(GlobalInfo.g_MsgFormat, 11007, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                msg.Sender = this.m_szIdentity;
                msg.Receiver = Program.g_BizComm.ServiceIdentity;

                Dictionary<string, object> dir = new Dictionary<string, object>();
                dir.Add(MyKeys.DealerFunds_req_account, tb_holdorder_account.Text);

                msg.Content = dir;

                m_oMessageClient.Notify(msg.Receiver, msg.oMessageDocument);

                // The grid is blanked after the query is sent; the queued reply fills it once this
                // handler has returned.
                this.dgv_holdorder.DataSource = this.m_dtViewTable_holdorder.Copy();

                this.l_sh_account.Text = string.Format("当前查询账号：{0}", tb_holdorder_account.Text);
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void b_fourceclose_Click(object sender, EventArgs e)
        {
            // Opens the force-close dialog modally for the funds row pressed last. This path has
            // no emptiness check, so before any row has been pressed the dialog gets string.Empty.
            CustomerFourceCLose_Form f = new CustomerFourceCLose_Form(m_szCurSelCustomerAccount);
            f.ShowDialog(this);
        }

        /// <summary>
        /// Colours the floating P/L text: negative values green, positive red, zero black. The n2
        /// text parses back, group separators included. The blank marker doesn't parse, so those
        /// cells keep the default colours.
        /// </summary>
        private void dgv_holdorder_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && dgv_holdorder.Columns[e.ColumnIndex].Name.Equals(MyKeys.HoldOrder_floatpl))
                {
                    Decimal dCurValue = 0;
                    if (Decimal.TryParse(dgv_holdorder.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out dCurValue))
                    {
                        if (dCurValue < 0)
                        {
                            e.CellStyle.ForeColor = Color.Green;
                            e.CellStyle.SelectionForeColor = Color.Green;
                        }
                        else if (dCurValue > 0)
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
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// A double-click on a data cell opens the same dialog as the force-close button.
        /// CellMouseDown has already stored that row's account, and the emptiness check keeps the
        /// dialog closed when the stored account is empty.
        /// </summary>
        private void dgv_funds_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && !String.IsNullOrEmpty(m_szCurSelCustomerAccount))
                {
                    CustomerFourceCLose_Form f = new CustomerFourceCLose_Form(m_szCurSelCustomerAccount);
                    f.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

    }
}
