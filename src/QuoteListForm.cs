/*
 * Shows a live quote board with one row per contract in GlobalInfo.g_oContractList, in a dark
 * DataGridView inside a dockable pane. On load the form connects its own HSMessageClient and
 * subscribes to quote, buy/sell price and snapshot pushes. It then builds the grid's column schema
 * in InitView and fills the rows in InitViewData. Incoming messages reach Message_MessageReceived,
 * are queued onto the UI thread and dispatched by MsgResponse, either to a single-row
 * UpdateViewData or to a full rebuild. The shared flag m_bIsAcceptQuote is false while a rebuild
 * runs or a refresh request is pending, and row updates and the refresh menu wait until it is true
 * again. Text colours and the rise/fall arrow are not stored with the data; they are worked out
 * each time a cell paints, from the row's prices, yesterday's settlement and a hidden flag column.
 */
namespace MemberRiskClient
{
    using DockForm;
    using HolyskyComm.message;
    using HolyskyComm.tool;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Reflection;
    using System.Windows.Forms;

    public class QuoteListForm : DockContent, IFormSetting, IMessageDeal
    {
        /// <summary>
        /// True only while single-row quote pushes may be applied. InitViewData clears it during a
        /// rebuild and sets it again in its finally block. RefreshContractData clears it until the
        /// Rsp_FrontQryLastPrice push triggers the next rebuild. It starts false, so pushes before
        /// the first rebuild are dropped, and view_main_MouseDown withholds the context menu while
        /// it is false.
        /// </summary>
        private bool m_bIsAcceptQuote;
        private IContainer components;
        private DataGridView view_main;
        private ContextMenuStrip menu_view;
        private ToolStripMenuItem menuitem_refresh;
        /// <summary>
        /// Connection to the message server, created along with the form. QuoteListForm_Load
        /// connects and subscribes it, RefreshContractData sends through it, and
        /// view_main_CellMouseDown broadcasts the selected contract on it. It is disposed on
        /// FormClosing, or in Load if setup throws.
        /// </summary>
        private HSMessageClient m_oMessageClient = new HSMessageClient();
        /// <summary>
        /// Name this form uses as its Identity and as Sender on the message server. It stays empty
        /// until QuoteListForm_Load builds it from the form's ToString text and its window handle.
        /// </summary>
        private string m_szIdentity = string.Empty;
        /// <summary>
        /// Empty table that defines the bound schema. InitView binds the grid to it, and
        /// InitViewData then binds the grid to a filled copy instead, so this instance itself never
        /// receives rows.
        /// </summary>
        private DataTable m_dtViewTable = new DataTable();
        private enBuyOrSellType m_enCurSelBSColumn = enBuyOrSellType.Sell;
        /// <summary>
        /// Id of the contract last clicked in the grid, or -1 before any click.
        /// view_main_CellMouseDown broadcasts a selection only when the clicked id differs from it.
        /// </summary>
        private long m_lSelContract = -1L;
        /// <summary>
        /// Unbound image column that holds each row's rise/fall arrow. It is added in
        /// InitializeComponent before any data binding, so it sits to the left of every bound
        /// column.
        /// </summary>
        private DataGridViewImageColumn fluctuat;

        /// <summary>
        /// InitializeComponent must run first, because SetFormStyle reaches view_main through
        /// reflection and changes its styles. The grid's data columns themselves are created later,
        /// in QuoteListForm_Load.
        /// </summary>
        public QuoteListForm()
        {
            this.InitializeComponent();
            this.SetFormStyle();
            this.SetLanguage();
        }

        /// <summary>
        /// Defines the table schema and binds it, so the grid generates one column per table
        /// column. It then sets header text, sizing, sort mode, alignment and visibility on those
        /// columns by name. Each name used here must match a column added above, or the indexer
        /// throws; the exception is logged and the rest of the setup is skipped. Contract_id is the
        /// only column typed long; the others hold strings, including the numeric figures.
        /// </summary>
        private void InitView()
        {
            try
            {
                this.m_dtViewTable = new DataTable();
                // The order of columns here is the grid's display order after the arrow column. So
                // the name column comes second, and the hidden id and symbol columns come last.
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_symbolname);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_sellprice);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_buyprice);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_lastprice);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_curvolume);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_holdvolume);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_volume);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_turnover);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_open);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_highprice);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_lowprice);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_changepercent);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_changevalue);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_amplitude);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_yesterdayclose);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_yesterdayreckon);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_flag);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_quote_time);
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_id, typeof(long));
                this.m_dtViewTable.Columns.Add(MyKeys.Contract_symbol);
                // Binding while AutoGenerateColumns is still true makes the grid create the bound
                // columns that the lines below configure.
                this.view_main.DataSource = this.m_dtViewTable;
                this.view_main.Columns[MyKeys.Contract_symbol].HeaderText = "商品代码";
                this.view_main.Columns[MyKeys.Contract_symbolname].HeaderText = "商品";
                this.view_main.Columns[MyKeys.Contract_quote_sellprice].HeaderText = "卖价";
                this.view_main.Columns[MyKeys.Contract_quote_buyprice].HeaderText = "买价";
                this.view_main.Columns[MyKeys.Contract_quote_lastprice].HeaderText = "最新价";
                this.view_main.Columns[MyKeys.Contract_quote_curvolume].HeaderText = "现量";
                this.view_main.Columns[MyKeys.Contract_quote_holdvolume].HeaderText = "持仓量";
                this.view_main.Columns[MyKeys.Contract_quote_volume].HeaderText = "成交量";
                this.view_main.Columns[MyKeys.Contract_quote_turnover].HeaderText = "成交额";
                this.view_main.Columns[MyKeys.Contract_quote_open].HeaderText = "开盘价";
                this.view_main.Columns[MyKeys.Contract_quote_highprice].HeaderText = "最高价";
                this.view_main.Columns[MyKeys.Contract_quote_lowprice].HeaderText = "最低价";
                this.view_main.Columns[MyKeys.Contract_quote_changepercent].HeaderText = "涨跌幅%";
                this.view_main.Columns[MyKeys.Contract_quote_changevalue].HeaderText = "涨跌值";
                this.view_main.Columns[MyKeys.Contract_quote_amplitude].HeaderText = "振幅%";
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayclose].HeaderText = "昨收价";
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayreckon].HeaderText = "昨结价";
                this.view_main.Columns[MyKeys.Contract_quote_time].HeaderText = "时间";
                // Sized columns fit their displayed cells but never shrink below their minimum
                // width. The time column, set to Fill further down, takes whatever width is left.
                this.view_main.Columns[MyKeys.Contract_symbolname].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_symbolname].MinimumWidth = 80;
                this.view_main.Columns[MyKeys.Contract_quote_lastprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_lastprice].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_buyprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_buyprice].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_sellprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_sellprice].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_open].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_open].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_holdvolume].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_holdvolume].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_curvolume].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_curvolume].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_volume].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_volume].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_turnover].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_turnover].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_highprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_highprice].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_lowprice].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_lowprice].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_changepercent].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_changepercent].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_changevalue].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_changevalue].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_amplitude].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_amplitude].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayclose].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayclose].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayreckon].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayreckon].MinimumWidth = 70;
                this.view_main.Columns[MyKeys.Contract_quote_time].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                this.view_main.Columns[MyKeys.Contract_quote_time].MinimumWidth = 80;
                // Id, symbol and flag stay hidden. The id is the key UpdateViewData matches pushes
                // against, and the flag carries the last-price change that view_main_CellPainting
                // turns into the arrow.
                this.view_main.Columns[MyKeys.Contract_id].Visible = false;
                this.view_main.Columns[MyKeys.Contract_symbol].Visible = false;
                this.view_main.Columns[MyKeys.Contract_quote_flag].Visible = false;
                // These four columns, and the arrow column below, are tagged 0; no other column
                // gets a Tag here.
                this.view_main.Columns[MyKeys.Contract_id].Tag = 0;
                this.view_main.Columns[MyKeys.Contract_symbolname].Tag = 0;
                this.view_main.Columns[MyKeys.Contract_symbol].Tag = 0;
                this.view_main.Columns[MyKeys.Contract_quote_flag].Tag = 0;
                // With programmatic sort mode, a header click does not sort the rows unless code
                // sorts the grid itself.
                this.view_main.Columns[MyKeys.Contract_symbol].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_symbolname].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_buyprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_sellprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_lastprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_holdvolume].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_curvolume].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_volume].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_turnover].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_open].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_highprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_lowprice].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_time].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_changepercent].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_changevalue].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_amplitude].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayclose].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayreckon].SortMode = DataGridViewColumnSortMode.Programmatic;
                // Name and time cells are centred and figures are right-aligned. Header cells get
                // their own alignment while they paint.
                this.view_main.Columns[MyKeys.Contract_symbolname].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.view_main.Columns[MyKeys.Contract_quote_buyprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_sellprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_lastprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_open].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_holdvolume].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_curvolume].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_volume].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_turnover].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_highprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_lowprice].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_changepercent].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_changevalue].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_amplitude].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayclose].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_yesterdayreckon].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                this.view_main.Columns[MyKeys.Contract_quote_time].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Contract_fluctuat is not a table column, so these lines configure the unbound
                // image column from InitializeComponent. Its minimum width of 35 matches the width
                // set there.
                this.view_main.Columns[MyKeys.Contract_fluctuat].Tag = 0;
                this.view_main.Columns[MyKeys.Contract_fluctuat].HeaderText = "";
                this.view_main.Columns[MyKeys.Contract_fluctuat].AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                this.view_main.Columns[MyKeys.Contract_fluctuat].MinimumWidth = 0x23;
                this.view_main.Columns[MyKeys.Contract_fluctuat].SortMode = DataGridViewColumnSortMode.Programmatic;
                this.view_main.Columns[MyKeys.Contract_fluctuat].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // A row whose arrow cell has no value yet shows the level arrow.
                // view_main_CellPainting replaces it once it reads the row's flag.
                this.view_main.Columns[MyKeys.Contract_fluctuat].DefaultCellStyle.NullValue = Program.g_Picture.GetPNG("quote_equal");
                // Freezing the first two displayed columns keeps the arrow and the contract name
                // in view when the grid scrolls horizontally.
                this.view_main.Columns[MyKeys.Contract_fluctuat].Frozen = true;
                this.view_main.Columns[MyKeys.Contract_symbolname].Frozen = true;
                new HSDataGridViewColumnSelector(this.view_main, 0);
                // This is turned off only after the columns exist. Later DataSource swaps in
                // InitViewData then keep these configured columns and rebind them by name instead
                // of generating new ones.
                this.view_main.AutoGenerateColumns = false;
                MyDataGridView.KeepColumns(this.view_main);
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Rebuilds every row from the global contract list. It fills a copy of the schema table
        /// and swaps it in as the DataSource in one step, so the grid shows either the old rows or
        /// the complete new set. An exception in any row abandons the whole rebuild, and the grid
        /// keeps the rows it had. In every case the finally block sets m_bIsAcceptQuote to true,
        /// which lifts the hold placed by RefreshContractData.
        /// </summary>
        private void InitViewData()
        {
            try
            {
                this.m_bIsAcceptQuote = false;
                if (GlobalInfo.g_oContractList != null)
                {
                    // Copy brings the schema along, and Rows.Clear makes sure the copy starts
                    // empty, whatever the schema table holds.
                    DataTable table = this.m_dtViewTable.Copy();
                    table.Rows.Clear();
                    foreach (ContractInfo info in GlobalInfo.g_oContractList)
                    {
                        // Each contract is first given its current quote and buy/sell record from
                        // the global lists by id, so the getters below read those records.
                        info.QuoteInfo = GlobalInfo.g_oQuoteList.GetLock(info.m_lId);
                        info.QuotePVInfo = GlobalInfo.g_oQuotePVList.GetLock(info.m_lId);
                        DataRow row = table.NewRow();
                        row[MyKeys.Contract_id] = info.m_lId;
                        row[MyKeys.Contract_symbol] = info.m_szSymbol;
                        row[MyKeys.Contract_symbolname] = info.m_szName;
                        row[MyKeys.Contract_quote_buyprice] = info.GetCurBuyPrice_sz();
                        row[MyKeys.Contract_quote_sellprice] = info.GetCurSellPrice_sz();
                        row[MyKeys.Contract_quote_lastprice] = info.GetCurLastPrice_sz();
                        row[MyKeys.Contract_quote_curvolume] = info.GetCurVolume();
                        row[MyKeys.Contract_quote_holdvolume] = info.GetHoldVolume();
                        row[MyKeys.Contract_quote_volume] = info.GetVolume();
                        row[MyKeys.Contract_quote_turnover] = info.GetTurnover();
                        row[MyKeys.Contract_quote_highprice] = info.GetCurHighPrice_sz();
                        row[MyKeys.Contract_quote_lowprice] = info.GetCurLowPrice_sz();
                        row[MyKeys.Contract_quote_open] = info.GetOpenPrice_sz();
                        row[MyKeys.Contract_quote_changepercent] = info.GetChangePercent();
                        row[MyKeys.Contract_quote_changevalue] = info.GetChangeValue();
                        row[MyKeys.Contract_quote_amplitude] = info.GetAmplitude();
                        row[MyKeys.Contract_quote_yesterdayclose] = info.GetZuoShouPrice_sz();
                        row[MyKeys.Contract_quote_yesterdayreckon] = info.GetZuoJiePrice_sz();
                        // A flag of "0" makes the first paint of the last-price cell set the level
                        // arrow. The arrow cell's Tag starts empty, so the flag differs from it,
                        // and "0" parses to zero.
                        row[MyKeys.Contract_quote_flag] = "0";
                        // Example: a quote time of "14:05:09" parses and is shown as "14:05:09",
                        // while text that does not parse is shown unchanged. DateTime.Now is only
                        // the starting value; TryParse overwrites it.
                        DateTime quoteTime = DateTime.Now;
                        if (DateTime.TryParse(info.QuoteInfo.qt, out quoteTime))
                        {
                            row[MyKeys.Contract_quote_time] = quoteTime.ToString("HH:mm:ss");
                        }
                        else
                        {
                            row[MyKeys.Contract_quote_time] = info.QuoteInfo.qt;
                        }
                        table.Rows.Add(row);
                    }
                    // Assigning a new DataSource while AutoGenerateColumns is off keeps the column
                    // setup from InitView. The filled table is held only by the grid, not by
                    // m_dtViewTable.
                    this.view_main.DataSource = table;
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
            finally
            {
                this.m_bIsAcceptQuote = true;
            }
        }

        /// <summary>
        /// The refresh item is recognised by the Name set in InitializeComponent, so the two
        /// strings must stay the same.
        /// </summary>
        private void menu_view_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (e.ClickedItem.Name.Equals("menuitem_refresh"))
                {
                    this.RefreshContractData();
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Handles every message the client delivers. It takes the HSMessageStruct out of the annex
        /// and queues MsgResponse through BeginInvoke, so grid changes run on the form's UI thread.
        /// A message that arrives before the window handle exists is dropped. An annex of another
        /// type throws, and the error is only logged.
        /// </summary>
        public void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                HolyskyComm.library.HSMessageStruct annex = (HolyskyComm.library.HSMessageStruct)e.Message.Annex;
                GlobalInfo.Del_MessageResponse method = new GlobalInfo.Del_MessageResponse(this.MsgResponse);
                if (base.IsHandleCreated)
                {
                    base.BeginInvoke(method, new object[] { annex });
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Dispatches one message by id and type. Quote pushes and buy/sell pushes each update a
        /// single row, and are skipped while m_bIsAcceptQuote is false. The last-price push, the
        /// group snapshot push and the base trade info response each rebuild the whole grid. Any
        /// other id, or a matching id with another type, is ignored.
        /// </summary>
        public void MsgResponse(HolyskyComm.library.HSMessageStruct msg)
        {
            try
            {
                switch (msg.MsgId)
                {
                    case (int)enMessageId.NoticeGoodsChange:
                        if ((msg.MsgType == HolyskyComm.library.enHSMessageType.Push) && this.m_bIsAcceptQuote)
                        {
                            Quote content = msg.Content as Quote;
                            if (content != null)
                            {
                                // What UpdateViewData stores in the contract's QuoteInfo is the
                                // result of Copy(), not the pushed content object itself.
                                this.UpdateViewData(content.Copy());
                            }
                        }
                        break;

                    case (int)enMessageId.NoticeQuotePV:
                        if ((msg.MsgType == HolyskyComm.library.enHSMessageType.Push) && this.m_bIsAcceptQuote)
                        {
                            QuotePV pv = msg.Content as QuotePV;
                            if (pv != null)
                            {
                                this.UpdateViewData(pv.Copy());
                            }
                        }
                        break;

                    // This push answers the request sent by RefreshContractData. The rebuild also
                    // turns m_bIsAcceptQuote back on, ending the hold that the request started.
                    case (int)MsgId.Rsp_FrontQryLastPrice:
                        if (msg.MsgType == HolyskyComm.library.enHSMessageType.Push)
                        {
                            this.InitViewData();
                        }
                        break;

                    case (int)MsgId.MsgId_GroupQuoteSnapshotReq:
                        if (msg.MsgType == HolyskyComm.library.enHSMessageType.Push)
                        {
                            this.InitViewData();
                        }
                        break;

                    // Unlike the other rebuild cases, this one reacts to a Response rather than a
                    // Push.
                    case (int)MsgId.MsgId_BaseTradeInfoReq:
                        if (msg.MsgType == HolyskyComm.library.enHSMessageType.Response)
                        {
                            this.InitViewData();
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// The component container owns the context menu, which was created with it in
        /// InitializeComponent, so disposing the container releases the menu too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls: a context menu with a single refresh item, and a grid that fills
        /// the form, is read-only, selects whole rows and has a black background. The grid gets one
        /// image column for the arrow plus the mouse and painting handlers, and the form gets its
        /// Load and FormClosing handlers. The default cell text colour is the same black as the
        /// background, so every data cell's text colour comes from view_main_CellPainting, which
        /// sets one for each column. Selection colours are transparent; a selected row is marked by
        /// the line that view_main_RowPrePaint draws. SetGridViewStytle later replaces the header
        /// height mode and the cell border style set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            this.menu_view = new ContextMenuStrip(this.components);
            this.menuitem_refresh = new ToolStripMenuItem();
            this.view_main = new DataGridView();
            this.fluctuat = new DataGridViewImageColumn();
            this.menu_view.SuspendLayout();
            ((ISupportInitialize)this.view_main).BeginInit();
            base.SuspendLayout();
            this.menu_view.Items.AddRange(new ToolStripItem[] { this.menuitem_refresh });
            this.menu_view.Name = "menu_view";
            this.menu_view.Size = new Size(0x99, 0x30);
            this.menu_view.ItemClicked += new ToolStripItemClickedEventHandler(this.menu_view_ItemClicked);
            this.menuitem_refresh.Name = "menuitem_refresh";
            this.menuitem_refresh.Size = new Size(0x98, 0x16);
            this.menuitem_refresh.Text = "刷新";
            this.view_main.AllowUserToAddRows = false;
            this.view_main.AllowUserToDeleteRows = false;
            this.view_main.AllowUserToOrderColumns = true;
            this.view_main.AllowUserToResizeRows = false;
            this.view_main.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.view_main.BackgroundColor = Color.Black;
            this.view_main.BorderStyle = BorderStyle.None;
            this.view_main.CellBorderStyle = DataGridViewCellBorderStyle.RaisedHorizontal;
            this.view_main.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.view_main.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.view_main.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.view_main.Columns.AddRange(new DataGridViewColumn[] { this.fluctuat });
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = Color.Black;
            defaultCellStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            defaultCellStyle.ForeColor = Color.Black;
            defaultCellStyle.SelectionBackColor = Color.Transparent;
            defaultCellStyle.SelectionForeColor = Color.Transparent;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.view_main.DefaultCellStyle = defaultCellStyle;
            this.view_main.Dock = DockStyle.Fill;
            this.view_main.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.view_main.Location = new Point(0, 0);
            this.view_main.Margin = new Padding(0);
            this.view_main.MultiSelect = false;
            this.view_main.Name = "view_main";
            this.view_main.ReadOnly = true;
            this.view_main.RowHeadersVisible = false;
            this.view_main.RowHeadersWidth = 20;
            this.view_main.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.view_main.RowTemplate.Height = 30;
            this.view_main.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.view_main.Size = new Size(0x1bc, 0xe7);
            this.view_main.TabIndex = 1;
            this.view_main.MouseDown += new MouseEventHandler(this.view_main_MouseDown);
            this.view_main.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.view_main_RowPrePaint);
            this.view_main.CellMouseDown += new DataGridViewCellMouseEventHandler(this.view_main_CellMouseDown);
            this.view_main.CellMouseMove += new DataGridViewCellMouseEventHandler(this.view_main_CellMouseMove);
            this.view_main.CellPainting += new DataGridViewCellPaintingEventHandler(this.view_main_CellPainting);
            this.view_main.Paint += new PaintEventHandler(this.view_main_Paint);
            this.fluctuat.HeaderText = "涨跌";
            this.fluctuat.Name = "fluctuat";
            this.fluctuat.ReadOnly = true;
            this.fluctuat.Width = 0x23;
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            base.ClientSize = new Size(0x1bc, 0xe7);
            base.CloseButton = false;
            base.Controls.Add(this.view_main);
            base.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;
            base.HideOnClose = true;
            base.KeyPreview = true;
            base.Name = "QuoteListForm";
            base.StartPosition = FormStartPosition.CenterParent;
            base.TabText = "市场报价";
            this.Text = "市场报价";
            base.Load += new EventHandler(this.QuoteListForm_Load);
            base.FormClosing += new FormClosingEventHandler(this.QuoteListForm_FormClosing);
            this.menu_view.ResumeLayout(false);
            ((ISupportInitialize)this.view_main).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Disposes the message client that QuoteListForm_Load connected, when the form closes.
        /// </summary>
        private void QuoteListForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.m_oMessageClient != null)
            {
                this.m_oMessageClient.Dispose();
            }
        }

        /// <summary>
        /// Sets up messaging before the grid: it connects under a per-window identity and
        /// subscribes to four push kinds, then builds the schema and the first rows. InitView must
        /// come before InitViewData, which copies the schema InitView creates. If any step throws,
        /// the client is disposed, the error is logged, and the grid is left as far as setup got.
        /// </summary>
        private void QuoteListForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Reading Handle creates the window handle if it does not exist yet;
                // Message_MessageReceived needs that handle before it can queue work. The handle
                // also gives each open instance of the form a distinct identity.
                this.m_szIdentity = base.ToString() + "_" + base.Handle.ToString();
                this.m_oMessageClient.Identity = this.m_szIdentity;
                this.m_oMessageClient.MessageReceived += new EventHandler<MessageEventArgs>(this.Message_MessageReceived);
                this.m_oMessageClient.Connect(HSMessageServer.ServerSite);
                // Each subscription string is g_MsgFormat_Post filled with a message id and the
                // Push type.
                string cmd = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeGoodsChange, (int)HolyskyComm.library.enHSMessageType.Push);
                this.m_oMessageClient.Subscibe(new object[] { cmd });
                cmd = string.Format(GlobalInfo.g_MsgFormat_Post, (int)MsgId.Rsp_FrontQryLastPrice, (int)HolyskyComm.library.enHSMessageType.Push);
                this.m_oMessageClient.Subscibe(new object[] { cmd });
                cmd = string.Format(GlobalInfo.g_MsgFormat_Post, (int)MsgId.MsgId_GroupQuoteSnapshotReq, (int)HolyskyComm.library.enHSMessageType.Push);
                this.m_oMessageClient.Subscibe(new object[] { cmd });
                cmd = string.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeQuotePV, (int)HolyskyComm.library.enHSMessageType.Push);
                this.m_oMessageClient.Subscibe(new object[] { cmd });
                this.InitView();
                this.InitViewData();
            }
            catch (Exception exception)
            {
                if (this.m_oMessageClient != null)
                {
                    this.m_oMessageClient.Dispose();
                }
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Asks the business service for the latest prices. It then holds back single-row updates
        /// and the context menu until the Rsp_FrontQryLastPrice push arrives and MsgResponse
        /// rebuilds the grid. The flag is cleared only after Notify returns, so a send that throws
        /// leaves updates running.
        /// </summary>
        private void RefreshContractData()
        {
            try
            {
                HolyskyComm.library.HSMessageStruct request = new HolyskyComm.library.HSMessageStruct();
                // The sign combines the message id, the Request type and GlobalInfo.g_iMsgQuantity
                // through g_MsgFormat. MsgResponse recognises the reply by the same message id,
                // with the Push type.
                request.Sign = string.Format(GlobalInfo.g_MsgFormat, (int)MsgId.Rsp_FrontQryLastPrice, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                request.Sender = this.m_szIdentity;
                request.Receiver = Program.g_BizComm.ServiceIdentity;
                this.m_oMessageClient.Notify(request.Receiver, request.oMessageDocument);
                this.m_bIsAcceptQuote = false;
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Enables double buffering on the form, and on the grid through reflection because the
        /// grid's DoubleBuffered property is not public. This reduces flicker while pushes repaint
        /// rows. It then sets the form icon and applies the grid's font and border styles.
        /// </summary>
        public void SetFormStyle()
        {
            base.SetStyle(ControlStyles.DoubleBuffer | (ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint), true);
            this.view_main.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this.view_main, true, null);
            base.Icon = Program.g_Picture.GetIcon("fico_quote");
            this.SetGridViewStytle();
        }

        /// <summary>
        /// The row font uses the account's grid font family, one point larger and bold. This runs
        /// in the constructor after InitializeComponent, so the header size mode and border styles
        /// set here replace the designer's values.
        /// </summary>
        private void SetGridViewStytle()
        {
            this.view_main.RowsDefaultCellStyle.Font = new Font(GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont.FontFamily, GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont.Size + 1f, FontStyle.Bold);
            this.view_main.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.view_main.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.view_main.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
        }

        /// <summary>
        /// Has no body, so the header texts stay the fixed ones that InitView sets.
        /// </summary>
        public void SetLanguage()
        {
        }

        /// <summary>
        /// Applies a pushed quote to the row whose hidden id matches quote.id. It scans rows in
        /// order and stops at the first match, so the cost grows with the number of contracts. If
        /// the contract is not in the global list, the loop stops and the row is left unchanged.
        /// Buy and sell prices are not touched here; they come from the QuotePV overload.
        /// </summary>
        private void UpdateViewData(Quote quote)
        {
            try
            {
                foreach (DataGridViewRow row in this.view_main.Rows)
                {
                    if (!row.Cells[MyKeys.Contract_id].Value.ToString().Equals(quote.id.ToString()))
                    {
                        continue;
                    }
                    ContractInfo info = GlobalInfo.g_oContractList.GetLock(quote.id);
                    if (info == null)
                    {
                        break;
                    }
                    info.QuoteInfo = quote;
                    // Before the last-price cell is overwritten, the hidden flag gets the new
                    // price minus the shown one. Example: shown "3520" and a new QuoteInfo.n of
                    // 3525 give a flag of 5, and the next paint sets the up arrow. If the shown
                    // text does not parse, shownPrice stays 0 and the flag equals the new price.
                    // An empty cell, or one holding the blank flag, keeps the previous flag.
                    if ((row.Cells[MyKeys.Contract_quote_lastprice].Value != null) && !row.Cells[MyKeys.Contract_quote_lastprice].Value.Equals(GlobalInfo.g_szPriceBlankFlag))
                    {
                        decimal shownPrice = 0M;
                        decimal.TryParse(row.Cells[MyKeys.Contract_quote_lastprice].Value.ToString(), out shownPrice);
                        row.Cells[MyKeys.Contract_quote_flag].Value = info.QuoteInfo.n - shownPrice;
                    }
                    // The remaining cells are refreshed from the contract's getters, which now
                    // read the new QuoteInfo.
                    row.Cells[MyKeys.Contract_quote_lastprice].Value = info.GetCurLastPrice_sz();
                    row.Cells[MyKeys.Contract_quote_curvolume].Value = info.GetCurVolume();
                    row.Cells[MyKeys.Contract_quote_holdvolume].Value = info.GetHoldVolume();
                    row.Cells[MyKeys.Contract_quote_volume].Value = info.GetVolume();
                    row.Cells[MyKeys.Contract_quote_turnover].Value = info.GetTurnover();
                    row.Cells[MyKeys.Contract_quote_highprice].Value = info.GetCurHighPrice_sz();
                    row.Cells[MyKeys.Contract_quote_lowprice].Value = info.GetCurLowPrice_sz();
                    row.Cells[MyKeys.Contract_quote_open].Value = info.GetOpenPrice_sz();
                    row.Cells[MyKeys.Contract_quote_changepercent].Value = info.GetChangePercent();
                    row.Cells[MyKeys.Contract_quote_changevalue].Value = info.GetChangeValue();
                    row.Cells[MyKeys.Contract_quote_amplitude].Value = info.GetAmplitude();
                    row.Cells[MyKeys.Contract_quote_yesterdayclose].Value = info.GetZuoShouPrice_sz();
                    row.Cells[MyKeys.Contract_quote_yesterdayreckon].Value = info.GetZuoJiePrice_sz();
                    // The time is formatted the same way as in InitViewData.
                    DateTime quoteTime = DateTime.Now;
                    if (DateTime.TryParse(info.QuoteInfo.qt, out quoteTime))
                    {
                        row.Cells[MyKeys.Contract_quote_time].Value = quoteTime.ToString("HH:mm:ss");
                    }
                    else
                    {
                        row.Cells[MyKeys.Contract_quote_time].Value = info.QuoteInfo.qt;
                    }
                    break;
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Applies a buy/sell push to the row whose id matches ctid, found the same way as in the
        /// Quote overload. Only the buy and sell price cells change, and their colours are worked
        /// out again when those cells repaint.
        /// </summary>
        private void UpdateViewData(QuotePV quote)
        {
            try
            {
                foreach (DataGridViewRow row in this.view_main.Rows)
                {
                    if (!row.Cells[MyKeys.Contract_id].Value.ToString().Equals(quote.ctid.ToString()))
                    {
                        continue;
                    }
                    ContractInfo info = GlobalInfo.g_oContractList.GetLock(quote.ctid);
                    if (info == null)
                    {
                        break;
                    }
                    info.QuotePVInfo = quote;
                    row.Cells[MyKeys.Contract_quote_buyprice].Value = info.GetCurBuyPrice_sz();
                    row.Cells[MyKeys.Contract_quote_sellprice].Value = info.GetCurSellPrice_sz();
                    break;
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// A right-click on a row that is not already selected clears the selection and selects
        /// that row alone. With a single row selected, the clicked cell becomes current, so the
        /// context menu acts on the row under the pointer. Then a click with any button on a data
        /// cell announces the row's contract by broadcasting it under message id 0x15 as a push.
        /// </summary>
        private void view_main_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if ((e.Button == MouseButtons.Right) && (e.RowIndex >= 0))
                {
                    if (!this.view_main.Rows[e.RowIndex].Selected)
                    {
                        this.view_main.ClearSelection();
                        this.view_main.Rows[e.RowIndex].Selected = true;
                    }
                    if (this.view_main.SelectedRows.Count == 1)
                    {
                        this.view_main.CurrentCell = this.view_main.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    }
                }
                // Row -1 and column -1 are header areas, so only clicks on data cells select a
                // contract.
                if ((e.RowIndex >= 0) && (e.ColumnIndex >= 0))
                {
                    long contractId = -1L;
                    // Only a change of contract is broadcast; clicking the same row again sends
                    // nothing. m_lSelContract is updated even when the id is missing from the
                    // global list, so a repeat click on that row does not look it up again.
                    if (long.TryParse(this.view_main[MyKeys.Contract_id, e.RowIndex].Value.ToString(), out contractId) && (this.m_lSelContract != contractId))
                    {
                        ContractInfo oContract = GlobalInfo.g_oContractList.GetLock(contractId);
                        if (oContract != null)
                        {
                            HolyskyComm.library.HSMessageStruct selectMsg = new HolyskyComm.library.HSMessageStruct();
                            selectMsg.Sign = string.Format(GlobalInfo.g_MsgFormat_Post, 0x15, (int)HolyskyComm.library.enHSMessageType.Push);
                            selectMsg.Content = oContract;
                            this.m_oMessageClient.Broadcast(selectMsg.oMessageDocument);
                        }
                        this.m_lSelContract = contractId;
                    }
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Shows a hand cursor over buy and sell price cells and the default cursor everywhere
        /// else. The cursor is set on the form and reset on every move, so it follows the pointer
        /// from cell to cell.
        /// </summary>
        private void view_main_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Default;
                if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0))
                {
                    if (this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_sellprice) || this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_buyprice))
                    {
                        this.Cursor = Cursors.Hand;
                    }
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Chooses text colours, and for the last-price cell also the arrow, each time a cell
        /// paints, from the values currently in its row; no colour is stored when the data changes.
        /// Header cells (RowIndex -1) only get an alignment: left for the name header, right for
        /// all others. Data cells of the name column use a fixed highlight colour.
        /// </summary>
        private void view_main_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex > -1)
                {
                    if (this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_symbolname))
                    {
                        e.CellStyle.ForeColor = Color.FromArgb(240, 0xf8, 0x8a);
                        e.CellStyle.SelectionForeColor = Color.FromArgb(240, 0xf8, 0x8a);
                    }
                    else
                    {
                        Color forecolor;
                        if (this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_changevalue) || this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_changepercent))
                        {
                            forecolor = Color.Gainsboro;
                            decimal change = 0M;
                            if (decimal.TryParse(this.view_main.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out change))
                            {
                                if (change < 0M)
                                {
                                    forecolor = Color.Lime;
                                }
                                else if (change > 0M)
                                {
                                    forecolor = Color.FromArgb(0xff, 0x32, 50);
                                }
                                else
                                {
                                    forecolor = Color.FromArgb(0xc0, 0xc0, 0xc0);
                                }
                            }
                            // The colour is written to the cell's own style, so it stays on the
                            // cell, and to e.CellStyle, since under Mono a style change does not
                            // repaint the cell and this paint must already use it. The final
                            // branch changes e.CellStyle only, for this paint.
                            this.view_main[e.ColumnIndex, e.RowIndex].Style.ForeColor = forecolor;
                            this.view_main[e.ColumnIndex, e.RowIndex].Style.SelectionForeColor = forecolor;
                            e.CellStyle.ForeColor = forecolor;
                            e.CellStyle.SelectionForeColor = forecolor;
                        }
                        else if (this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_lastprice))
                        {
                            decimal priceFlag = 0M;
                            // The arrow image is set while the last-price cell paints, from the
                            // sign of the flag: negative is down, positive is up, zero is level. A
                            // flag that does not parse leaves the arrow as it was. The arrow cell
                            // keeps the flag it was set from, so it is set once per flag: under
                            // Mono each paint of the grid runs this for every cell, and setting the
                            // arrow asks for another paint, which would never end.
                            if (!this.view_main.Rows[e.RowIndex].Cells[MyKeys.Contract_quote_flag].Value.Equals(this.view_main[MyKeys.Contract_fluctuat, e.RowIndex].Tag) && decimal.TryParse(this.view_main.Rows[e.RowIndex].Cells[MyKeys.Contract_quote_flag].Value.ToString(), out priceFlag))
                            {
                                this.view_main[MyKeys.Contract_fluctuat, e.RowIndex].Tag = this.view_main.Rows[e.RowIndex].Cells[MyKeys.Contract_quote_flag].Value;
                                if (priceFlag < 0M)
                                {
                                    this.view_main[MyKeys.Contract_fluctuat, e.RowIndex].Value = Program.g_Picture.GetPNG("quote_down");
                                }
                                else if (priceFlag > 0M)
                                {
                                    this.view_main[MyKeys.Contract_fluctuat, e.RowIndex].Value = Program.g_Picture.GetPNG("quote_up");
                                }
                                else
                                {
                                    this.view_main[MyKeys.Contract_fluctuat, e.RowIndex].Value = Program.g_Picture.GetPNG("quote_equal");
                                }
                            }
                            forecolor = Color.Gainsboro;
                            decimal lastPrice = 0M;
                            decimal yesterdayReckon = 0M;
                            // The last price is coloured against yesterday's settlement, as the
                            // other price cells are.
                            if (decimal.TryParse(this.view_main.Rows[e.RowIndex].Cells[MyKeys.Contract_quote_lastprice].Value.ToString(), out lastPrice)
                                && decimal.TryParse(this.view_main.Rows[e.RowIndex].Cells[MyKeys.Contract_quote_yesterdayreckon].Value.ToString(), out yesterdayReckon))
                            {
                                // Example: a last price of 3510 against a settlement of 3500
                                // leaves 10, so the cell is drawn red. If either cell does not
                                // parse, the colour stays Gainsboro.
                                lastPrice -= yesterdayReckon;
                                if (lastPrice < 0M)
                                {
                                    forecolor = Color.Lime;
                                }
                                else if (lastPrice > 0M)
                                {
                                    forecolor = Color.FromArgb(0xff, 0x32, 50);
                                }
                                else
                                {
                                    forecolor = Color.FromArgb(0xc0, 0xc0, 0xc0);
                                }
                            }
                            this.view_main[MyKeys.Contract_quote_lastprice, e.RowIndex].Style.ForeColor = forecolor;
                            this.view_main[MyKeys.Contract_quote_lastprice, e.RowIndex].Style.SelectionForeColor = forecolor;
                            e.CellStyle.ForeColor = forecolor;
                            e.CellStyle.SelectionForeColor = forecolor;
                        }
                        else if ((this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_sellprice) || this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_buyprice)) || ((this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_highprice) || this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_lowprice)) || this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_quote_open)))
                        {
                            // Sell, buy, high, low and open prices follow the same rule: each is
                            // compared with yesterday's settlement in its row. Example: a buy
                            // price of 3498 against 3500 gives -2, so the cell is Lime.
                            forecolor = Color.Gainsboro;
                            decimal price = 0M;
                            if (decimal.TryParse(this.view_main.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out price))
                            {
                                decimal yesterdayReckon = 0M;
                                if (decimal.TryParse(this.view_main.Rows[e.RowIndex].Cells[MyKeys.Contract_quote_yesterdayreckon].Value.ToString(), out yesterdayReckon))
                                {
                                    decimal difference = price - yesterdayReckon;
                                    if (difference < 0M)
                                    {
                                        forecolor = Color.Lime;
                                    }
                                    else if (difference > 0M)
                                    {
                                        forecolor = Color.FromArgb(0xff, 0x32, 50);
                                    }
                                    else
                                    {
                                        forecolor = Color.FromArgb(0xc0, 0xc0, 0xc0);
                                    }
                                }
                            }
                            this.view_main[e.ColumnIndex, e.RowIndex].Style.ForeColor = forecolor;
                            this.view_main[e.ColumnIndex, e.RowIndex].Style.SelectionForeColor = forecolor;
                            e.CellStyle.ForeColor = forecolor;
                            e.CellStyle.SelectionForeColor = forecolor;
                        }
                        else
                        {
                            // Every other column, such as the volumes, turnover, amplitude, the
                            // two yesterday prices and the time, is always drawn in Gainsboro.
                            e.CellStyle.ForeColor = Color.Gainsboro;
                            e.CellStyle.SelectionForeColor = Color.Gainsboro;
                        }
                    }
                }
                else if (this.view_main.Columns[e.ColumnIndex].Name.Equals(MyKeys.Contract_symbolname))
                {
                    e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                else
                {
                    e.CellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Decides on each right-click whether the grid's context menu is offered. There is none on
        /// the column header or the top-left corner, and none while m_bIsAcceptQuote is false, so a
        /// second refresh cannot be requested while one is pending. Any mouse press also resets the
        /// cursor to the arrow.
        /// </summary>
        private void view_main_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Arrow;
                if (e.Button == MouseButtons.Right)
                {
                    DataGridView.HitTestInfo info = this.view_main.HitTest(e.X, e.Y);
                    if (((info.Type == DataGridViewHitTestType.ColumnHeader) || (info.Type == DataGridViewHitTestType.TopLeftHeader)) || !this.m_bIsAcceptQuote)
                    {
                        this.view_main.ContextMenuStrip = null;
                    }
                    else
                    {
                        this.view_main.ContextMenuStrip = this.menu_view;
                    }
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Draws the shared layout icon on top of the grid at a fixed offset of 10, 3 from its
        /// top-left corner, whenever that icon is set.
        /// </summary>
        private void view_main_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                if (GlobalInfo.g_iconGridViewLayOut != null)
                {
                    e.Graphics.DrawIcon(GlobalInfo.g_iconGridViewLayOut, 10, 3);
                }
            }
            catch (Exception exception)
            {
                Program.g_HSLog.Write(exception);
            }
        }

        /// <summary>
        /// Removes the focus rectangle from every row. Because selection colours are transparent, a
        /// selected row is marked instead by a one-pixel line two pixels above its bottom edge.
        /// </summary>
        private void view_main_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            e.PaintParts &= ~DataGridViewPaintParts.Focus;
            if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
            {
                Rectangle gradientRect = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, (this.view_main.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) - this.view_main.HorizontalScrollingOffset) + 1, e.RowBounds.Height);
                // The line spans the visible columns minus the horizontal scroll offset, so it
                // ends at the right edge of the last column. Example: columns totalling 900
                // pixels, scrolled by 200, give a 700-pixel line starting at the row's left edge.
                int columnsWidth = this.view_main.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) - this.view_main.HorizontalScrollingOffset;
                using (Pen pen = new Pen(Color.FromArgb(240, 0xf8, 0x8a)))
                    e.Graphics.DrawLine(pen, new Point(e.RowBounds.Left, (e.RowBounds.Top + e.RowBounds.Height) - 2), new Point(e.RowBounds.Left + columnsWidth, (e.RowBounds.Top + e.RowBounds.Height) - 2));
                using (LinearGradientBrush brush = new LinearGradientBrush(gradientRect, e.InheritedRowStyle.BackColor, Color.FromArgb(240, 0xf8, 0x8a), LinearGradientMode.Vertical))
                {
                }
            }
        }
    }
}
