/*
 * Lets an operator load one customer account, see its funds, its risk rate and its holdings
 * totals, and send a forced-close order for one contract. On load the form connects its own
 * message client, subscribes to two quote pushes and sends a funds request (11032) and a holdings
 * request (11007). Replies arrive in Message_MessageReceived, are moved onto the UI thread and are
 * dispatched by MsgResponse by message id. Holdings are summed per contract and side into
 * m_dirHoldTotalOrder, which feeds both the grid and the quantity limits set by InitQty. The
 * contract selected in m_SelContract drives the two order cards, the price box and the close
 * request; a 12211 reply reports the outcome and triggers a fresh refresh.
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

namespace MemberRiskClient
{
    public partial class CustomerFourceCLose_Form : Form, IFormSetting, IMessageDeal
    {
        /// <summary>
        /// The account passed in is the only input. It is placed in tb_account after the controls
        /// exist, and every request below reads the account from that text box rather than from a
        /// field.
        /// </summary>
        public CustomerFourceCLose_Form(string account)
        {
            InitializeComponent();
            tb_account.Text = account;
        }

        #region  变量定义
        /// <summary>
        /// Each form owns a separate client connection. It is disposed in FormClosing, or in Load
        /// when initialization fails.
        /// </summary>
        private HSMessageClient m_oMessageClient = new HSMessageClient();
        /// <summary>
        /// Starts empty and becomes "_" plus the window handle in Load. It is sent as Sender on
        /// every request, so it has to be set before the first request goes out.
        /// </summary>
        private string m_szIdentity = string.Empty;
        /// <summary>
        /// Column template for the holdings grid. It has no columns until InitView adds them;
        /// copies of it are bound whenever the grid needs an empty table or a refilled one with the
        /// same schema.
        /// </summary>
        private DataTable m_dtViewTable = new DataTable();
        /// <summary>
        /// Totals per contract and side, keyed "contractId|bsType", for example "1001|1" for the
        /// side-1 totals of contract 1001. GetHoldOrderTotal rebuilds it, RefreshData empties it,
        /// and InitQty reads it.
        /// </summary>
        private Dictionary<string, HoldTotalInfo> m_dirHoldTotalOrder = new Dictionary<string, HoldTotalInfo>();
        /// <summary>
        /// Index last handled by cb_contract_SelectedIndexChanged. The value -1 means nothing has
        /// been handled yet, so the next selection is always processed.
        /// </summary>
        private int m_iContractSelIndex = -1;
        /// <summary>
        /// Gates quote pushes in MsgResponse. It is false while a contract selection is being set
        /// up and becomes true once that setup completes.
        /// </summary>
        private bool m_bIsAcceptQuote;
        /// <summary>
        /// Contract chosen in the combo box, or null before the first selection. InitQty,
        /// FormatPriceControl and rb_close_buy_CheckedChanged skip their work while it is null.
        /// </summary>
        private ContractInfo m_SelContract;
        #endregion

        #region  系统事件
        /// <summary>
        /// The identity must exist before Connect and before RefreshData sends requests.
        /// RefreshData runs before InitView, so its placeholder binding uses the still column-less
        /// table. Replies are queued with BeginInvoke and handled after Load returns, by which time
        /// InitView has built the columns.
        /// </summary>
        private void CustomerFourceCLose_Form_Load(object sender, EventArgs e)
        {
            try
            {
                // The base string is empty, so the window handle is what makes the identity
                // distinct for each open window.
                this.m_szIdentity += "_" + this.Handle.ToString();
                this.m_oMessageClient.Identity = this.m_szIdentity;
                this.m_oMessageClient.MessageReceived += new EventHandler<MessageEventArgs>(this.Message_MessageReceived);
                this.m_oMessageClient.Connect(HSMessageServer.ServerSite);
                // Subscribes to two pushes: goods changes, which carry Quote objects, and QuotePV
                // depth updates. MsgResponse uses both only for the selected contract.
                string blockKey = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeGoodsChange, (int)enHSMessageType.Push);
                this.m_oMessageClient.Subscibe(new object[] { blockKey });
                blockKey = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeQuotePV, (int)enHSMessageType.Push);
                this.m_oMessageClient.Subscibe(new object[] { blockKey });

                this.SetFormStyle();
                this.SetLanguage();
                this.RefreshData();
                this.InitView();
                // The contract list is bound last. Binding normally raises SelectedIndexChanged,
                // which selects the first contract and sets up the cards, the price and the
                // quantity limits.
                this.InitContract();

                this.b_refresh.Focus();
                this.dgv_holdorder.Select();

            }
            catch (Exception ex)
            {
                // On failure the connection is released, the error is logged and the window is
                // closed, so a half-initialized form does not stay open.
                if (this.m_oMessageClient != null)
                {
                    this.m_oMessageClient.Dispose();
                }
                Program.g_HSLog.Write(ex);
                MessageBox.Show("初始化窗口失败!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Close();
            }
        }

        /// <summary>
        /// Releases the connection opened in Load on every close, including a close caused by
        /// Escape.
        /// </summary>
        private void CustomerFourceCLose_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.m_oMessageClient != null)
            {
                this.m_oMessageClient.Dispose();
            }
        }

        private void CustomerFourceCLose_Form_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key code 27 is Escape. Setting DialogResult on a form shown modally closes it, and
            // the close then runs FormClosing.
            if (e.KeyChar==27)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }
        #endregion

        #region  流程函数
        /// <summary>
        /// Builds an id-to-name map from a copy of the global contract list and binds it to the
        /// combo box. When an id appears twice, the first name is kept.
        /// </summary>
        private void InitContract()
        {
            try
            {
                // Reset so that the selection raised by rebinding counts as new, even if it lands
                // on the same index as before.
                this.m_iContractSelIndex = -1;
                Dictionary<long, string> dir_contract = new Dictionary<long, string>();
                if (GlobalInfo.g_oContractList != null)
                {
                    ContractArrayList contractList = GlobalInfo.g_oContractList.CopyLock();
                    foreach (ContractInfo contract in contractList)
                    {
                        if (!dir_contract.ContainsKey(contract.m_lId))
                        {
                            dir_contract.Add(contract.m_lId, contract.m_szName);
                        }
                    }
                }
                if (dir_contract != null && dir_contract.Count > 0)
                {
                    // Wrapping the dictionary in a BindingSource makes each combo item a
                    // KeyValuePair<long, string>. Value is displayed and Key, the contract id,
                    // becomes SelectedValue; the handlers below cast SelectedItem back to that
                    // pair.
                    BindingSource source = new BindingSource();
                    source.DataSource = dir_contract;
                    this.cb_contract.DataSource = source;
                    this.cb_contract.DisplayMember = "Value";
                    this.cb_contract.ValueMember = "Key";
                }
                else
                {
                    // With no contracts the combo box is unbound, so no contract gets selected and
                    // m_SelContract stays null.
                    this.cb_contract.DataSource = null;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Defines the grid schema once. The table columns are named by MyKeys, the grid generates
        /// matching columns when the table is bound, and each column then gets a header, a minimum
        /// width and an alignment.
        /// </summary>
        private void InitView()
        {
            try
            {
                // Replaces the column-less table created by the field initializer. Every later
                // copy of this table carries the same schema.
                this.m_dtViewTable = new DataTable();
                this.m_dtViewTable.Columns.Add(MyKeys.HoldOrder_contractid);
                this.m_dtViewTable.Columns.Add(MyKeys.HoldOrder_contractname);
                this.m_dtViewTable.Columns.Add(MyKeys.HoldOrder_bsflag);
                this.m_dtViewTable.Columns.Add(MyKeys.HoldOrder_view_bsflag);
                this.m_dtViewTable.Columns.Add(MyKeys.HoldOrder_qty);
                this.m_dtViewTable.Columns.Add(MyKeys.HoldOrder_openprice);
                this.m_dtViewTable.Columns.Add(MyKeys.HoldOrder_holdprice);
                this.m_dtViewTable.Columns.Add(MyKeys.HoldOrder_closeprice);
                this.m_dtViewTable.Columns.Add(MyKeys.HoldOrder_floatpl);
                this.dgv_holdorder.DataSource = this.m_dtViewTable;

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_contractname].HeaderText = "商品名称";
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].HeaderText = "买/卖";
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_qty].HeaderText = "持货数量";
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].HeaderText = "订立均价";
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].HeaderText = "持货均价";
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].HeaderText = "调期价";
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].HeaderText = "浮动盈亏";

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_contractname].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_contractname].MinimumWidth = 120;

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].MinimumWidth = 60;

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_qty].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_qty].MinimumWidth = 100;

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].MinimumWidth = 100;

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].MinimumWidth = 100;

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].MinimumWidth = 100;

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].MinimumWidth = 150;

                // Contract id and the raw side flag stay hidden. CellMouseDown reads them to fill
                // the order panel, while the user sees the name and the side text.
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_contractid].Visible = false;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_bsflag].Visible = false;

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_contractid].Tag = 0;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_bsflag].Tag = 0;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_contractname].Tag = 0;

                // Programmatic sort mode turns off the grid's own click-to-sort on these columns.
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_contractname].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_qty].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].SortMode = DataGridViewColumnSortMode.Programmatic;

                this.dgv_holdorder.Columns[MyKeys.HoldOrder_contractname].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_view_bsflag].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_qty].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_openprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_holdprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_closeprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_floatpl].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                new HSDataGridViewColumnSelector(this.dgv_holdorder);
                // Turning off auto-generation after the first binding keeps these configured
                // columns when InitViewData and RefreshData later bind new tables with the same
                // column names.
                this.dgv_holdorder.AutoGenerateColumns = false;
                MyDataGridView.KeepColumns(this.dgv_holdorder);
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Turns a holdings reply into one grid row per contract and side. A new table is filled
        /// first and then bound in one step, replacing the empty table RefreshData bound.
        /// </summary>
        private void InitViewData(DataTable data)
        {
            try
            {
                this.GetHoldOrderTotal(data);
                // Copy also copies rows, so the rows are cleared; only the schema is wanted.
                DataTable view_data = this.m_dtViewTable.Copy();
                view_data.Rows.Clear();
                if (this.m_dirHoldTotalOrder != null && this.m_dirHoldTotalOrder.Count > 0)
                {
                    foreach (string key in this.m_dirHoldTotalOrder.Keys)
                    {
                        HoldTotalInfo info = this.m_dirHoldTotalOrder[key];
                        DataRow nRow = view_data.NewRow();
                        nRow[MyKeys.HoldOrder_contractid] = info.m_lContractId;
                        nRow[MyKeys.HoldOrder_closeprice] = info.m_dbClosePrice;
                        nRow[MyKeys.HoldOrder_floatpl] = info.m_dbTotalFloatPL;
                        nRow[MyKeys.HoldOrder_bsflag] = info.m_iBSType;
                        // Side text comes from GlobalInfo.dir_BSType. A flag missing from that map
                        // is shown as its number.
                        if (GlobalInfo.dir_BSType.ContainsKey(info.m_iBSType))
                        {
                            nRow[MyKeys.HoldOrder_view_bsflag] = GlobalInfo.dir_BSType[info.m_iBSType];
                        }
                        else
                        {
                            nRow[MyKeys.HoldOrder_view_bsflag] = info.m_iBSType;
                        }

                        ContractInfo contract = GlobalInfo.g_oContractList.GetLock(info.m_lContractId);
                        decimal lQty = info.m_dbTotalQty;
                        if (contract != null)
                        {
                            nRow[MyKeys.HoldOrder_contractname] = contract.m_szName;
                            // Averages are weighted by quantity, because the totals hold sums of
                            // price×qty. For example, 2 at 100 and 3 at 110 give 530 / 5 = 106.00.
                            // With zero quantity the blank-price marker is shown instead, so
                            // nothing is divided by zero.
                            if (lQty != 0)
                            {
                                nRow[MyKeys.HoldOrder_openprice] = (info.m_dbTotalOpenPrice / lQty).ToString("n2");
                                nRow[MyKeys.HoldOrder_holdprice] = (info.m_dbTotalHoldPrice / lQty).ToString("n2");

                            }
                            else
                            {
                                nRow[MyKeys.HoldOrder_openprice] = GlobalInfo.g_szPriceBlankFlag;
                                nRow[MyKeys.HoldOrder_holdprice] = GlobalInfo.g_szPriceBlankFlag;
                            }
                            nRow[MyKeys.HoldOrder_qty] = lQty;
                        }
                        else
                        {
                            // If the contract is not in the local list the row still appears, with
                            // the contract id in the name column and the quantity as text.
                            if (lQty != 0)
                            {
                                nRow[MyKeys.HoldOrder_openprice] = (info.m_dbTotalOpenPrice / lQty).ToString("n2");
                                nRow[MyKeys.HoldOrder_holdprice] = (info.m_dbTotalHoldPrice / lQty).ToString("n2");

                            }
                            else
                            {
                                nRow[MyKeys.HoldOrder_openprice] = GlobalInfo.g_szPriceBlankFlag;
                                nRow[MyKeys.HoldOrder_holdprice] = GlobalInfo.g_szPriceBlankFlag;
                            }
                            nRow[MyKeys.HoldOrder_contractname] = info.m_lContractId;
                            nRow[MyKeys.HoldOrder_qty] = lQty.ToString();
                        }
                        view_data.Rows.Add(nRow);
                    }
                }

                this.dgv_holdorder.DataSource = view_data;
                this.dgv_holdorder.Columns[MyKeys.HoldOrder_contractname].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                // New totals can change the holdings of the selected contract, so its quantity
                // limits are recomputed here.
                this.InitQty();

                this.dgv_holdorder.ClearSelection();
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Sums raw holding rows into totals per contract and side and values each row against the
        /// current last price. Totals are built in a local dictionary and copied into
        /// m_dirHoldTotalOrder only after every row is done, so an exception inside the loop leaves
        /// the previous totals in place.
        /// </summary>
        private void GetHoldOrderTotal(DataTable data)
        {
            try
            {
                // One copy of the global quote list is taken and used for the whole loop.
                QuoteArrayList quotelist = GlobalInfo.g_oQuoteList.CopyLock();
                Dictionary<string, HoldTotalInfo> dirHoldTotalOrder = new Dictionary<string, HoldTotalInfo>();

                // The filter "1=1" selects every row. Rows are ordered by contract id and side,
                // descending, and this order decides which row's price becomes the close price of
                // each group.
                DataRow[] orderrows = data.Select("1=1", string.Format("{0} desc, {1} desc",
                    MyKeys.HoldOrder_contractid, MyKeys.HoldOrder_bsflag));
                foreach (DataRow row in orderrows)
                {
                    long lContractId = -1;
                    int iBSType = 1;
                    // A row whose contract id or side flag fails to parse is skipped entirely. A
                    // quantity or price that fails to parse counts as 0.
                    if (long.TryParse(row[MyKeys.HoldOrder_contractid].ToString(), out lContractId)
                        && int.TryParse(row[MyKeys.HoldOrder_bsflag].ToString(), out iBSType))
                    {
                        decimal lQty = 0;
                        decimal.TryParse(row[MyKeys.HoldOrder_qty].ToString(), out lQty);
                        decimal lOpenPrice = 0;
                        decimal.TryParse(row[MyKeys.HoldOrder_openprice].ToString(), out lOpenPrice);
                        decimal lHoldPrice = 0;
                        decimal.TryParse(row[MyKeys.HoldOrder_holdprice].ToString(), out lHoldPrice);

                        // InitQty builds keys in this same format, so the two must stay in step.
                        string syKey = string.Format("{0}|{1}", lContractId, iBSType);

                        // Both values stay 0 when the contract or its quote is missing. Such rows
                        // still add quantity and cost, but no floating profit.
                        decimal lPLcPrice = 0;
                        decimal lFloatingPL = 0;

                        ContractInfo contract = GlobalInfo.g_oContractList.GetLock(lContractId);
                        if (contract != null)
                        {
                            Quote quote = quotelist.GetLock(lContractId);
                            if (quote != null)
                            {
                                // The quote is stored on the shared contract object before
                                // GetCurLastPrice_sz is called on it.
                                contract.QuoteInfo = quote;
                                int iSign = 1;
                                if (iBSType == 1)
                                {
                                    // Both sides value against the same last price; only the sign
                                    // iSign differs.
                                    decimal.TryParse(contract.GetCurLastPrice_sz(), out lPLcPrice);
                                }
                                else
                                {
                                    decimal.TryParse(contract.GetCurLastPrice_sz(), out lPLcPrice);
                                    iSign = -1;
                                }
                                // Floating profit is (last - hold) × qty × contract unit × sign,
                                // where side 1 gives +1 and any other side -1. For example, hold
                                // 100, last 105, qty 2 and unit 10 give 100 on side 1 and -100 on
                                // the other side.
                                lFloatingPL = (lPLcPrice - lHoldPrice) * lQty * (decimal)contract.m_iAgreeUnit * iSign;
                            }
                        }

                        // Quantities, price×qty sums and profit accumulate, but the close price is
                        // overwritten, so each group keeps the price of its last row in sort
                        // order.
                        if (dirHoldTotalOrder.ContainsKey(syKey))
                        {
                            dirHoldTotalOrder[syKey].m_dbTotalQty += lQty;
                            dirHoldTotalOrder[syKey].m_dbTotalOpenPrice += lOpenPrice * lQty;
                            dirHoldTotalOrder[syKey].m_dbTotalHoldPrice += lHoldPrice * lQty;
                            dirHoldTotalOrder[syKey].m_dbTotalFloatPL += lFloatingPL;
                            dirHoldTotalOrder[syKey].m_dbClosePrice = lPLcPrice;
                        }
                        else
                        {
                            HoldTotalInfo info = new HoldTotalInfo();
                            info.m_lContractId = lContractId;
                            info.m_iBSType = iBSType;
                            info.m_dbTotalQty += lQty;
                            info.m_dbTotalOpenPrice += lOpenPrice * lQty;
                            info.m_dbTotalHoldPrice += lHoldPrice * lQty;
                            info.m_dbTotalFloatPL += lFloatingPL;
                            info.m_dbClosePrice = lPLcPrice;
                            dirHoldTotalOrder.Add(syKey, info);
                        }
                    }
                }
                this.m_dirHoldTotalOrder.Clear();
                foreach (string key in dirHoldTotalOrder.Keys)
                {
                    if (!this.m_dirHoldTotalOrder.ContainsKey(key))
                    {
                        this.m_dirHoldTotalOrder.Add(key, dirHoldTotalOrder[key]);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        #endregion

        #region  服务消息处理流程函数

        /// <summary>
        /// 服务消息回调函数
        /// </summary>
        public void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                HSMessageStruct msgstru = e.Message.Annex as HSMessageStruct;
                GlobalInfo.Del_MessageResponse submsgresp = new GlobalInfo.Del_MessageResponse(this.MsgResponse);
                // BeginInvoke needs a window handle, so a message that arrives while the handle
                // does not exist is dropped. When the handle exists, MsgResponse runs on the UI
                // thread and may touch controls.
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(submsgresp, new object[] { msgstru });
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// 服务消息回应处理函数
        /// </summary>
        public void MsgResponse(HSMessageStruct msg)
        {
            try
            {
                switch (msg.MsgId)
                {
                    // Goods-change pushes update both cards, but only for the selected contract
                    // and only after its setup has completed.
                    case (int)enMessageId.NoticeGoodsChange:
                        {
                            if (msg.MsgType == enHSMessageType.Push)
                            {
                                Quote quote = msg.Content as Quote;
                                if (quote != null && this.m_bIsAcceptQuote)
                                {
                                    if (this.m_SelContract != null && this.m_SelContract.m_lId == quote.id)
                                    {
                                        this.ccc_order_sell.UpdateQuotePrice(quote.Copy());
                                        this.ccc_order_buy.UpdateQuotePrice(quote.Copy());
                                    }
                                }
                            }
                        }
                        break;
                    case (int)enMessageId.NoticeQuotePV:
                        {
                            if (msg.MsgType == enHSMessageType.Push)
                            {
                                QuotePV quotePV = msg.Content as QuotePV;
                                if (quotePV != null && this.m_bIsAcceptQuote)
                                {
                                    // Depth pushes follow the same rules, matched on the QuotePV
                                    // ctid instead of the quote id.
                                    if (this.m_SelContract != null && this.m_SelContract.m_lId == quotePV.ctid)
                                    {
                                        this.ccc_order_sell.UpdateQuotePVPrice(quotePV.Copy());
                                        this.ccc_order_buy.UpdateQuotePVPrice(quotePV.Copy());
                                    }
                                }
                            }
                        }
                        break;
                    case 11032:
                        {
                            // The controls that RefreshData disabled are re-enabled on any 11032
                            // reply, even one that is not a Response.
                            this.b_refresh.Enabled = true;
                            this.gb_order_sell.Enabled = true;
                            this.gb_holdorder.Enabled = true;
                            this.gb_order.Enabled = true;
                            if (msg.MsgType == enHSMessageType.Response)
                            {
                                // The funds reply carries its table under DataPacket_body_monitor;
                                // a reply without that key leaves the labels at "--".
                                Dictionary<string, object> content = msg.Content as Dictionary<string, object>;
                                if (content.ContainsKey(MyKeys.DataPacket_body_monitor))
                                {
                                    UpdateFundsData(content[MyKeys.DataPacket_body_monitor] as DataTable);
                                }
                            }
                        }
                        break;
                    case 11007:
                        {
                            if (msg.MsgType == enHSMessageType.Response)
                            {
                                DataTable dt = msg.Content as DataTable;
                                // An empty holdings reply is ignored, so the grid keeps the empty
                                // table bound by RefreshData and the totals stay cleared.
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    this.InitViewData(dt);
                                }
                            }
                        }
                        break;
                    case 12211://强平客户
                        {
                            // A fresh refresh is requested on both success and failure, so the
                            // funds and holdings shown reflect the state after the close attempt.
                            this.RefreshData();
                            if (msg.MsgType == enHSMessageType.Response)
                            {
                                MessageBox.Show(this,"强平成功!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                // Any message type other than Response counts as a failure. The
                                // reason is added only when Content is an ErrMsg.
                                string szMsg = "强平失败!\r\n\r\n";
                                ErrMsg errmsg = msg.Content as ErrMsg;
                                if (errmsg != null)
                                {
                                    szMsg += string.Format("原因：{0}", errmsg.FormatErrMessage);
                                }
                                MessageBox.Show(this, szMsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }
        #endregion

        #region   Public

        #region IFormSetting 成员

        public void SetLanguage()
        {
           
        }

        public void SetFormStyle()
        {
            // Double buffering on the form, and on the grid through its non-public DoubleBuffered
            // property, reduces flicker when the grid is rebound. Reflection is used because that
            // property is not public.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.DoubleBuffer
              | ControlStyles.AllPaintingInWmPaint, true);
            this.dgv_holdorder.GetType().GetProperty("DoubleBuffered", 
                BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this.dgv_holdorder, true, null);

            this.Icon = Program.g_Picture.GetIcon("fico_holdtotalorder");
            this.SetGridViewStytle();
        }
        /// <summary>
        /// Applies the global grid skin and the account's grid font, replacing the colours set in
        /// InitializeComponent.
        /// </summary>
        private void SetGridViewStytle()
        {
            this.dgv_holdorder.BackgroundColor = GlobalInfo.g_cDataGridViewSkin.m_cBackgroundColor;
            this.dgv_holdorder.AlternatingRowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cAlternatingRowsBackColor;
            this.dgv_holdorder.GridColor = GlobalInfo.g_cDataGridViewSkin.m_cGridColor;

            this.dgv_holdorder.RowsDefaultCellStyle.BackColor = GlobalInfo.g_cDataGridViewSkin.m_cRowsDefaultBackColor;
            this.dgv_holdorder.RowsDefaultCellStyle.SelectionBackColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsBackColor;
            this.dgv_holdorder.RowsDefaultCellStyle.SelectionForeColor = GlobalInfo.g_cDataGridViewSkin.m_cSelectionRowsForeColor;
            this.dgv_holdorder.RowsDefaultCellStyle.Font = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont;

            // Fixed header height replaces the AutoSize mode set in InitializeComponent.
            this.dgv_holdorder.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_holdorder.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.dgv_holdorder.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            this.dgv_holdorder.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        }

        #endregion
        #endregion

        /// <summary>
        /// Requests funds (11032) and holdings (11007) for the typed account, then resets the
        /// display to placeholders until the replies come back.
        /// </summary>
        private void RefreshData()
        {
            try
            {
                // With an empty account nothing is sent and the controls stay enabled.
                if (this.tb_account.Text.Length <= 0)
                {
                    return;
                }
                // These controls stay disabled until an 11032 message reaches MsgResponse. If none
                // arrives they remain disabled.
                this.b_refresh.Enabled = false;
                this.gb_order_sell.Enabled = false;
                this.gb_holdorder.Enabled = false;
                this.gb_order.Enabled = false;

                HSMessageStruct sendmsg = new HSMessageStruct();
                sendmsg.Sign = string.Format(GlobalInfo.g_MsgFormat, 11032,
                    (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                sendmsg.Sender = this.m_szIdentity;
                sendmsg.Receiver = Program.g_BizComm.ServiceIdentity;
                Dictionary<string, object> send_content = new Dictionary<string, object>();
                // Page size 100, the first page and the other filter values are fixed; only the
                // account changes between calls.
                send_content.Add(MyKeys.View_pagecount, 100);
                send_content.Add(MyKeys.View_page, 0);
                send_content.Add(MyKeys.DealerFunds_req_membernumber, "");
                send_content.Add(MyKeys.DealerFunds_req_account, this.tb_account.Text);
                send_content.Add(MyKeys.DealerFunds_req_riskflag, 1);
                send_content.Add(MyKeys.DealerFunds_req_riskvalue, -1);
                send_content.Add(MyKeys.DealerFunds_req_sfield, 1);
                send_content.Add(MyKeys.DealerFunds_req_sdirection, 1);
                sendmsg.Content = send_content;
                // Notify only sends the request; the reply comes later through
                // Message_MessageReceived.
                this.m_oMessageClient.Notify(sendmsg.Receiver, sendmsg.oMessageDocument);

                HSMessageStruct sendmsg_holdtotal = new HSMessageStruct();
                sendmsg_holdtotal.Sign = string.Format(GlobalInfo.g_MsgFormat, 11007,
                    (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                sendmsg_holdtotal.Sender = this.m_szIdentity;
                sendmsg_holdtotal.Receiver = Program.g_BizComm.ServiceIdentity;
                Dictionary<string, object> holdtotalacct_content = new Dictionary<string, object>();
                holdtotalacct_content.Add(MyKeys.DealerFunds_req_account, this.tb_account.Text);
                sendmsg_holdtotal.Content = holdtotalacct_content;
                this.m_oMessageClient.Notify(sendmsg_holdtotal.Receiver, sendmsg_holdtotal.oMessageDocument);
               

                // The placeholders are set after both requests are sent. Replies run on the UI
                // thread after this method returns, so these values cannot overwrite them.
                this.l_customer_value.Text = "--";
                this.l_currights_value.Text = "--";
                this.l_umg_value.Text = "--";
                this.l_risk_value.Text = "--";

                this.dgv_holdorder.DataSource = this.m_dtViewTable.Copy();
                // With the totals cleared, InitQty gives a maximum of 0 until the holdings reply
                // is processed.
                this.m_dirHoldTotalOrder.Clear();
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Fills the funds labels from the first row whose account exactly equals the text box, and
        /// colours the risk panel.
        /// </summary>
        private void UpdateFundsData(DataTable data)
        {
            try
            {
                // If a value fails Convert.ToDecimal, the update stops at that label and the error
                // is logged. Labels already set keep their new text.
                foreach (DataRow row in data.Rows)
                {
                    string szAccount = row[MyKeys.DealerFunds_account].ToString();
                    if (szAccount.Equals(this.tb_account.Text))
                    {
                        this.l_customer_value.Text = string.Format("{0}", row[MyKeys.DealerFunds_name].ToString());
                        this.l_currights_value.Text = Convert.ToDecimal(row[MyKeys.DealerFunds_actualbalance].ToString()).ToString("n2");
                        this.l_umg_value.Text = Convert.ToDecimal(row[MyKeys.DealerFunds_umg].ToString()).ToString("n2");
                        // Format p2 multiplies by 100, so 0.8523 is shown as 85.23 with a percent
                        // sign; n2 shows two decimals with group separators.
                        this.l_risk_value.Text = Convert.ToDecimal(row[MyKeys.DealerFunds_risk].ToString()).ToString("p2");
                        decimal iRisk = Convert.ToDecimal(row[MyKeys.DealerFunds_risk].ToString());
                        decimal iRiskStep1 = Convert.ToDecimal(row[MyKeys.DealerFunds_risk_step1].ToString());
                        decimal iRiskStep2 = Convert.ToDecimal(row[MyKeys.DealerFunds_risk_step2].ToString());

                        // Colour bands: above step1 is lime, above step2 up to and including step1
                        // is yellow, and step2 or below is red. With step1 0.8 and step2 0.5, a
                        // risk of 0.9 is lime, 0.6 is yellow and 0.5 is red.
                        if (iRisk > iRiskStep1)
                        {
                            this.p_risk.BackColor = Color.Lime;
                        }
                        else if (iRisk <= iRiskStep1 && iRisk > iRiskStep2)
                        {
                            this.p_risk.BackColor = Color.Yellow;
                        }
                        else
                        {
                            this.p_risk.BackColor = Color.Red;
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        private void b_refresh_Click(object sender, EventArgs e)
        {
            this.RefreshData();
        }

       

        /// <summary>
        /// Colours the floating profit column: green for a loss, red for a gain and black for zero.
        /// Setting the selected-text colour too keeps the colour when the row is selected; a value
        /// that is not a number keeps the default style.
        /// </summary>
        private void dgv_holdorder_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    if (this.dgv_holdorder.Columns[e.ColumnIndex].Name.Equals(MyKeys.HoldOrder_floatpl))
                    {
                        decimal dbfloatingPL = 0;
                        if (decimal.TryParse(this.dgv_holdorder.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(),
                            out dbfloatingPL))
                        {
                            if (dbfloatingPL < 0)
                            {
                                e.CellStyle.ForeColor = Color.Green;
                                e.CellStyle.SelectionForeColor = Color.Green;                                
                            }
                            else if (dbfloatingPL > 0)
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
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Runs when the combo selection changes, whether by the user, by rebinding in
        /// InitContract, or by CellMouseDown setting SelectedValue.
        /// </summary>
        private void cb_contract_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.cb_contract.SelectedIndex >= 0)
                {
                    // Reselecting the same index does nothing, so a contract that did not change
                    // keeps any price the user typed.
                    if (this.cb_contract.SelectedIndex != this.m_iContractSelIndex)
                    {
                        // Turned off here and back on only at the end. If a step in between
                        // throws, quote pushes stay ignored until a later selection completes.
                        this.m_bIsAcceptQuote = false;
                        KeyValuePair<long, string> kvpair_contractinfo = (KeyValuePair<long, string>)this.cb_contract.SelectedItem;
                        this.m_SelContract = GlobalInfo.g_oContractList.GetLock(kvpair_contractinfo.Key);
                        // Attaches the latest quote and depth from the global lists; the cards and
                        // the price choice below read them.
                        this.m_SelContract.QuoteInfo = GlobalInfo.g_oQuoteList.GetLock(this.m_SelContract.m_lId);
                        this.m_SelContract.QuotePVInfo = GlobalInfo.g_oQuotePVList.GetLock(this.m_SelContract.m_lId);

                        this.ccc_order_sell.InitContractInfo(this.m_SelContract);
                        this.ccc_order_buy.InitContractInfo(this.m_SelContract);
                        this.m_iContractSelIndex = this.cb_contract.SelectedIndex;
                        this.InitQty();
                        // FormatPriceControl resets the price to 0 and sets its precision, so the
                        // quote price has to be assigned after it.
                        this.FormatPriceControl();
                        // Last price is the default. Closing side 1 uses the first entry of b and
                        // closing the other side uses the first entry of s, whenever that entry
                        // exists.
                        decimal dbprice = this.m_SelContract.QuoteInfo.n;
                        if (this.rb_close_buy.Checked)
                        {
                            if (this.m_SelContract.QuotePVInfo.b != null && this.m_SelContract.QuotePVInfo.b.Count > 0)
                            {
                                dbprice = this.m_SelContract.QuotePVInfo.b[0].p;
                            }
                        }
                        else
                        {
                            if (this.m_SelContract.QuotePVInfo.s != null && this.m_SelContract.QuotePVInfo.s.Count > 0)
                            {
                                dbprice = this.m_SelContract.QuotePVInfo.s[0].p;
                            }
                        }
                        this.nud_price.Value = dbprice;
                        this.m_bIsAcceptQuote = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Matches the price box to the contract: its scale sets the decimal places and
        /// GetFactor_Narrow sets the step.
        /// </summary>
        private void FormatPriceControl()
        {
            if (this.m_SelContract != null)
            {
                this.nud_price.DecimalPlaces = this.m_SelContract.m_iScale;
                this.nud_price.Increment = this.m_SelContract.GetFactor_Narrow();
                // Maximum is raised to decimal.MaxValue, replacing the limit of 100000 set in
                // InitializeComponent, and the value then starts from 0.
                this.nud_price.Maximum = decimal.MaxValue;
                this.nud_price.Minimum = 0;
                this.nud_price.Value = 0;
            }
        }

        /// <summary>
        /// Clicking a holding row loads it into the order panel: the contract, the matching close
        /// side and the closable quantity.
        /// </summary>
        private void dgv_holdorder_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    long lContractId = -1;
                    // Reads the hidden id and side columns; a value that fails to parse leaves -1.
                    long.TryParse(this.dgv_holdorder[MyKeys.HoldOrder_contractid, e.RowIndex].Value.ToString(), out lContractId);
                    int iBSType = -1;
                    int.TryParse(this.dgv_holdorder[MyKeys.HoldOrder_bsflag, e.RowIndex].Value.ToString(), out iBSType);
                    // The combo box uses long keys, so this long id selects the matching item.
                    // When the index changes, cb_contract_SelectedIndexChanged runs.
                    this.cb_contract.SelectedValue = lContractId;
                    // A side-1 row selects close-buy and any other flag selects close-sell. If the
                    // radio changes, rb_close_buy_CheckedChanged also resets the price.
                    if (iBSType == 1)
                    {
                        this.rb_close_buy.Checked = true;
                    }
                    else
                    {
                        this.rb_close_sell.Checked = true;
                    }
                    // The radio button recomputes the quantity limits only when the side
                    // changes, so they are recomputed here, from the current holdings, too.
                    this.InitQty();
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Sets the quantity box range to what can be closed for the selected contract and side,
        /// and pre-fills the full amount.
        /// </summary>
        private void InitQty()
        {
            try
            {
                if (this.m_SelContract != null)
                {
                    // The range is collapsed to zero first, so the new limits are applied from a
                    // known state whatever the previous contract's range was.
                    this.nud_qty.Minimum = 0;
                    this.nud_qty.Maximum = 0;
                    this.nud_qty.Increment = 0;
                    decimal dbMinQty = 0;
                    decimal dbMaxQty = 0;
                    decimal dbStepQty = this.m_SelContract.m_dbStepUnit;
                    decimal dbHoldSellQty = 0;
                    decimal dbHoldBuyQty = 0;

                    // Side 2 is read as the sell holding and side 1 as the buy holding; the key
                    // format is the one built in GetHoldOrderTotal.
                    string szsellKey = string.Format("{0}|{1}",this.m_SelContract.m_lId ,2);
                    string szbuyKey = string.Format("{0}|{1}", this.m_SelContract.m_lId, 1);
                    if (this.m_dirHoldTotalOrder.ContainsKey(szsellKey))
                    {
                        dbHoldSellQty = this.m_dirHoldTotalOrder[szsellKey].m_dbTotalQty;
                    }
                    if (this.m_dirHoldTotalOrder.ContainsKey(szbuyKey))
                    {
                        dbHoldBuyQty = this.m_dirHoldTotalOrder[szbuyKey].m_dbTotalQty;
                    }

                    // Close-all, hidden on this form, allows up to the smaller side, and only when
                    // both sides are held. For example, buy 5 and sell 3 give 3; buy 5 and sell 0
                    // give 0.
                    if (this.rb_close_all.Checked)
                    {
                        if (dbHoldSellQty > 0 && dbHoldBuyQty > 0)
                        {
                            dbMaxQty = Math.Min(dbHoldSellQty, dbHoldBuyQty);
                        }
                    }
                    else if (this.rb_close_buy.Checked)
                    {
                        dbMaxQty = dbHoldBuyQty;
                    }
                    else
                    {
                        dbMaxQty = dbHoldSellQty;
                    }
                    this.nud_qty.Minimum = dbMinQty;
                    this.nud_qty.Maximum = dbMaxQty;
                    this.nud_qty.Increment = dbStepQty;
                    // Pre-filled with the maximum, so by default the whole side is closed. When
                    // nothing is held the value is 0, which b_fource_close_Click rejects.
                    this.nud_qty.Value = dbMaxQty;
                    this.nud_qty.DecimalPlaces = this.m_SelContract.QtyDecimalPlaces();
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Validates the quantity and the price, then sends the force-close request 12211 for the
        /// selected contract and side; MsgResponse handles the reply.
        /// </summary>
        private void b_fource_close_Click(object sender, EventArgs e)
        {
            MyNumericUpDown.CommitText(this.nud_qty);
            MyNumericUpDown.CommitText(this.nud_price);
            // A quantity or price of zero stops here with a message, and nothing is sent.
            if (this.nud_qty.Value <= 0)
            {
                MessageBox.Show(this, "请输入强平数量!", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                return;
            }
            if (this.nud_price.Value <= 0)
            {
                MessageBox.Show(this, "请输入强平委托价格!", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
                return;
            }
            HSMessageStruct closerobot_req_msg = new HSMessageStruct();
            closerobot_req_msg.Sign = string.Format(GlobalInfo.g_MsgFormat, 12211,
                (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
            closerobot_req_msg.Sender = this.m_szIdentity;
            closerobot_req_msg.Receiver = Program.g_BizComm.ServiceIdentity;
            Dictionary<string, object> req_content = new Dictionary<string, object>();
            req_content.Add(MyKeys.DealerFunds_req_account, this.tb_account.Text);
            KeyValuePair<long, string> kvpair_contractinfo = (KeyValuePair<long, string>)this.cb_contract.SelectedItem;
            req_content.Add(MyKeys.DealerFunds_req_contractid, kvpair_contractinfo.Key);
            // Type codes sent: close-buy is 2, close-sell is 1, and anything else, which is
            // close-all, is 3.
            if (this.rb_close_buy.Checked)
            {
                req_content.Add(MyKeys.DealerFunds_req_fourceclose_type, 2);
            }
            else if (this.rb_close_sell.Checked)
            {
                req_content.Add(MyKeys.DealerFunds_req_fourceclose_type, 1);
            }
            else
            {
                req_content.Add(MyKeys.DealerFunds_req_fourceclose_type, 3);
            }
            // Values are rounded half away from zero to the box's decimal places; with 2 places,
            // 10.125 becomes 10.13.
            req_content.Add(MyKeys.DealerFunds_req_qty, decimal.Round(this.nud_qty.Value, this.nud_qty.DecimalPlaces, MidpointRounding.AwayFromZero));
            req_content.Add(MyKeys.DealerFunds_orderprice, decimal.Round(this.nud_price.Value, this.nud_price.DecimalPlaces, MidpointRounding.AwayFromZero));
            closerobot_req_msg.Content = req_content;

            this.m_oMessageClient.Notify(closerobot_req_msg.Receiver, closerobot_req_msg.oMessageDocument);

        }

        /// <summary>
        /// A price picked on the sell card is copied into the price box; zero or negative prices
        /// are ignored.
        /// </summary>
        private void ccc_order_sell_SubmitOrderEvent(OrderSubmitInfo e)
        {
            try
            {
                if (e.m_dbSumitPrice > 0)
                {
                    this.nud_price.Value = e.m_dbSumitPrice;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Same rule as the sell card: only a positive price is copied into the price box.
        /// </summary>
        private void ccc_order_buy_SubmitOrderEvent(OrderSubmitInfo e)
        {
            try
            {
                if (e.m_dbSumitPrice > 0)
                {
                    this.nud_price.Value = e.m_dbSumitPrice;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Overwrites the price with the last price from the global quote list. With no selected
        /// contract or no quote, the exception is logged and the price stays as it was.
        /// </summary>
        private void b_lastprice_Click(object sender, EventArgs e)
        {
            try
            {
                Quote quote = GlobalInfo.g_oQuoteList.GetLock(this.m_SelContract.m_lId);
                this.nud_price.Value = quote.n;
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Only rb_close_buy is wired, but in a radio group it also changes when it is unchecked.
        /// That covers switching to close-sell as well. The quantity limits follow the new side,
        /// and the price follows the same bid/ask rule as the contract selection.
        /// </summary>
        private void rb_close_buy_CheckedChanged(object sender, EventArgs e)
        {
            // InitQty runs before the guard, so the quantity limits follow the side even when no
            // quote is attached.
            this.InitQty();
            if (this.m_SelContract == null || this.m_SelContract.QuoteInfo == null || this.m_SelContract.QuotePVInfo == null)
            {
                return;
            }
            decimal dbprice = this.m_SelContract.QuoteInfo.n;
            if (this.rb_close_buy.Checked)
            {
                if (this.m_SelContract.QuotePVInfo.b != null && this.m_SelContract.QuotePVInfo.b.Count > 0)
                {
                    dbprice = this.m_SelContract.QuotePVInfo.b[0].p;
                }
            }
            else
            {
                if (this.m_SelContract.QuotePVInfo.s != null && this.m_SelContract.QuotePVInfo.s.Count > 0)
                {
                    dbprice = this.m_SelContract.QuotePVInfo.s[0].p;
                }
            }
            this.nud_price.Value = dbprice;
        }
    }
}
