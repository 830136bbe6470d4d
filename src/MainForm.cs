/*
 * Runs the client's main window. After a modal login it connects a message client, subscribes to
 * pushed connection, session and market-status messages, sends startup requests, and hosts
 * dockable forms in dockPanel_main. Replies and pushes arrive in Message_MessageReceived, which
 * marshals them to the UI thread for MsgResponse. MsgResponse updates the status bar, starts
 * timer_reconnect when the socket closes, and closes the form on a session failure or a market
 * opening or settlement transition. MainForm_FormClosing then reads the flags those paths set
 * (m_bIsLineOff, m_bIsReckonComplete, m_bIsOpeningComplete) to choose which logout messages to
 * send and whether to offer a restart through Program.g_bRestart.
 */
namespace MemberRiskClient
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Reflection;
	using HolyskyComm.message;
	using HolyskyComm.library;
	using HolyskyComm.tool;
	using System.Collections.Generic;
	using DockForm;
    using System.Diagnostics;

	/// <summary>
	/// 应用程序主窗口
	/// </summary>
	public class MainForm : HSVistaForm, IFormSetting, IMessageDeal
	{
		#region ===========外部dll引用==================
		/// <summary>
		/// Paired with SendMessage in toolStrip_tool_MouseDown: releasing the mouse capture first
		/// lets the system move loop take over the drag that started on the toolbar.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern bool ReleaseCapture();
		/// <summary>
		/// Declared to return bool, so the message result is read only as zero or non-zero; the
		/// caller ignores it anyway.
		/// </summary>
		[DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		private static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
		/// <summary>
		/// WM_SYSCOMMAND sent with SC_MOVE + HTCAPTION, that is 0xF010 + 0x0002 = 0xF012, starts a
		/// window move as if the title bar had been grabbed.
		/// </summary>
		public const int WM_SYSCOMMAND = 0x112;
		public const int SC_MOVE = 0xF010;
		public const int HTCAPTION = 0x0002;
		#endregion
		#region  =============变量定义===================
		/// <summary>
		/// Carries every request, notification and subscription of this form. It is disposed either
		/// in MainForm_FormClosing or in the Load failure path, so no call may be made on it after
		/// the form starts closing.
		/// </summary>
		HSMessageClient m_oMessageClient = new HSMessageClient();

		HSConsoleWindow m_oConsoleWindow = null;

		/// <summary>
		/// 客户登陆标识
		/// </summary>
		string m_szIdentity = string.Empty;

		string m_szSlogan = string.Empty;

		/// <summary>
		/// 是否管控
		/// </summary>
		bool m_bIsLineOff = false;

		/// <summary>
		/// 是否结算完毕
		/// </summary>
		bool m_bIsReckonComplete=false;

		/// <summary>
		/// 是否开市完毕
		/// </summary>
		bool m_bIsOpeningComplete = false;

		/// <summary>
		/// 重连服务次数
		/// </summary>
		int m_iReconnectServiceCount = 0;
		#endregion
		#region  =============窗体控件===================
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStrip ts_status;
		private System.Windows.Forms.ToolStripLabel tsl_name;
		private System.Windows.Forms.ToolStripLabel tsl_name_value;
		private System.Windows.Forms.ToolStripButton tsb_connect_info;
		private System.Windows.Forms.ToolStripSeparator tss_2;
		private System.Windows.Forms.ToolStripSeparator tss_3;
		private System.Windows.Forms.ToolStripSeparator tss_4;
		/// <summary>
		/// Started at the end of a successful Load. With its 1 ms interval it makes the form,
		/// designed at Opacity 0, visible once the first tick arrives after setup.
		/// </summary>
		private System.Windows.Forms.Timer timer_show;
		private System.Windows.Forms.Panel panel_status;
		private System.Windows.Forms.ToolStripButton tsb_noticemsg_info;
		private System.Windows.Forms.ToolTip toolTip;
		private HSScrollingText ntScrollingText;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Windows.Forms.ToolStrip ts_status1;
		private System.Windows.Forms.ToolStripLabel tsl_time;
		private System.Windows.Forms.ToolStripLabel tsl_servicetime_value;
		private System.Windows.Forms.ToolStripSeparator tss_5;
		private DockPanel dockPanel_main;
		/// <summary>
		/// Runs one tick per Start: the tick handler stops it and sets a new random interval, so
		/// only the next Closed push re-arms it.
		/// </summary>
		private System.Windows.Forms.Timer timer_reconnect;
		private System.Windows.Forms.Timer timer_servertime;
		private System.Windows.Forms.ToolTip toolTip_login;
		private System.Windows.Forms.ToolStripButton tsb_login_out;
		private System.Windows.Forms.ToolStrip ts_monitor;
		private System.Windows.Forms.ToolStripButton tsb_about;
		private System.Windows.Forms.ToolStripButton tsb_quote_card;
		private System.Windows.Forms.ToolStripButton tsb_modify_pw;
		private System.Windows.Forms.ContextMenuStrip menu_notify;
		private System.Windows.Forms.ToolStripMenuItem menuitem_close;
		private System.Windows.Forms.PictureBox pb_help;
		/// <summary>
		/// Filled by InitServiceInfo with one item per service link. Each item's Tag holds the
		/// MyServiceLink that the reconnect timer and the click handler match by m_lId.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip cms_service;
		private System.Windows.Forms.ToolStripButton tsb_online;
		private System.Windows.Forms.ToolStripButton tsb_customer_funds;
		private System.Windows.Forms.ToolStripButton tsb_Schedule_monitor;
		private System.Windows.Forms.ToolStripButton tsb_InOutStorage_Monitor;
		#endregion
		//---------------------------------------------------------------------
		/// <summary>
		/// 主窗口类构造函数
		/// </summary>
		public MainForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// 窗体加载时设置窗体的初始状态
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			// 设置样式
			this.SetFormStyle();

			// 设置语言
			this.SetLanguage();

            // The login dialog runs before anything is connected, so an unsuccessful login never
            // creates the identity, connection or subscriptions below.
            LoginForm frmLogin = new LoginForm();
            DialogResult res_login = frmLogin.ShowDialog();
            if (res_login == DialogResult.OK )
            {
                try
                {
                    //窗口最大化
                    this.WindowState = FormWindowState.Maximized;

                    notifyIcon.ContextMenuStrip = this.menu_notify;

                    //生成客户登陆标识
                    m_szIdentity += this.ToString() + this.Handle.ToString();
                    m_oMessageClient.Identity = m_szIdentity;
                    m_oMessageClient.ServiceSite = null;
                    m_oMessageClient.MessageReceived += new EventHandler<MessageEventArgs>(this.Message_MessageReceived);
                    // Connect must come before the three Subscibe calls, which register push
                    // interest for socket state, session loss and market status through this same
                    // client.
                    m_oMessageClient.Connect(HSMessageServer.ServerSite);

                    // Each subscription sign is built from g_MsgFormat_Post with a message id and
                    // the Push type, so only pushes are subscribed. Responses to this form's own
                    // requests come back through MessageReceived without subscription.
                    string szSubMsg = String.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.WebSocketState, (int)HolyskyComm.library.enHSMessageType.Push);
                    m_oMessageClient.Subscibe(szSubMsg);

                    szSubMsg = String.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeNotLogin, (int)HolyskyComm.library.enHSMessageType.Push);
                    m_oMessageClient.Subscibe(szSubMsg);

                    szSubMsg = String.Format(GlobalInfo.g_MsgFormat_Post, (int)enMessageId.NoticeMarketStatus, (int)HolyskyComm.library.enHSMessageType.Push);
                    m_oMessageClient.Subscibe(szSubMsg);

                    //初始化服务连接菜单
                    this.InitServiceInfo();


                    //从服务获取登陆后其他信息
                    this.GetOtherInfoFromService();

                    this.tsl_name_value.Text = GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szName;
                    this.tsb_connect_info.Text = GlobalInfo.g_oCurSelService.m_szName;

                    this.timer_servertime.Start();
                    this.ShowDefaultLayout();
                    // Created after the startup requests, which use only Program.g_BizComm. The
                    // reconnect, switch and closing paths later read its ServiceIdentity.
                    Program.g_SocketConnect = new SocketConnect();
                    this.timer_show.Start();
                }
                catch (Exception ee)
                {
                    if (m_oMessageClient != null)
                    {
                        // A failed setup cannot go on disconnected and unseen. The client is
                        // disposed, the error logged, and the window closed as after an
                        // exception exit, without the logout prompt.
                        m_oMessageClient.Dispose();
                    }
                    Program.g_HSLog.Write(ee);
                    Program.g_bExceptionExit = true;
                    this.Close();
                }
            }
            else if (res_login == DialogResult.No || res_login == DialogResult.Cancel)
            {
                this.Close();
            }
           

		}

        //---------------------------------------------------------------------
        /// <summary>
        /// 窗体关闭前工作
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Logout handling runs only for a live session that the server has not already dropped
            // and that is not ending after a setup failure. Otherwise the method goes straight to
            // the shutdown steps at the end.
            if (GlobalInfo.g_oLoginInfo.m_bIsLogin
                && !m_bIsLineOff
                && !Program.g_bExceptionExit)
            {
                // The settlement case takes priority over the opening case when both flags are
                // set. Neither case sets e.Cancel, so the form always closes here, and the dialog
                // only decides whether a restart follows.
                if (this.m_bIsReckonComplete)
                {
                    // Logout goes to the business service first and then to the socket service.
                    // Both use the same sign built from MsgId_LogoutReq and g_iMsgQuantity.
                    HSMessageStruct quit_msg_business = new HSMessageStruct();
                    quit_msg_business.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_LogoutReq, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                    quit_msg_business.Sender = m_szIdentity;
                    quit_msg_business.Receiver = Program.g_BizComm.ServiceIdentity;
                    m_oMessageClient.Notify(quit_msg_business.Receiver, quit_msg_business.oMessageDocument);


                    HSMessageStruct quit_msg_socket = new HSMessageStruct();
                    quit_msg_socket.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_LogoutReq, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                    quit_msg_socket.Sender = m_szIdentity;
                    quit_msg_socket.Receiver = Program.g_SocketConnect.ServiceIdentity;
                    m_oMessageClient.Notify(quit_msg_socket.Receiver, quit_msg_socket.oMessageDocument);

                    // Choosing OK marks a restart; any other answer leaves Program.g_bRestart as
                    // it was.
                    DialogResult r = HSMessageBox.Instance().ShowDialog("结算完毕,需重启客户端!\r\n点[确认]重启，点[取消]关闭!");
                    if (r == DialogResult.OK)
                    {
                        Program.g_bRestart = true;
                    }
                    
                }
                else if (this.m_bIsOpeningComplete)
                {
                    HSMessageStruct quit_msg_business = new HSMessageStruct();
                    quit_msg_business.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_LogoutReq, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                    quit_msg_business.Sender = m_szIdentity;
                    quit_msg_business.Receiver = Program.g_BizComm.ServiceIdentity;
                    m_oMessageClient.Notify(quit_msg_business.Receiver, quit_msg_business.oMessageDocument);


                    HSMessageStruct quit_msg_socket = new HSMessageStruct();
                    quit_msg_socket.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_LogoutReq, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                    quit_msg_socket.Sender = m_szIdentity;
                    quit_msg_socket.Receiver = Program.g_SocketConnect.ServiceIdentity;
                    m_oMessageClient.Notify(quit_msg_socket.Receiver, quit_msg_socket.oMessageDocument);

                    DialogResult r = HSMessageBox.Instance().ShowDialog("开市准备完毕,需重启客户端!\r\n点[确认]重启，点[取消]关闭!");
                    if (r == DialogResult.OK)
                    {
                        Program.g_bRestart = true;
                    }
                }
                else
                {
                    // A plain close or restart. The prompt text switches when Program.g_bRestart
                    // is already set, for example by a session-failure dialog.
                    string szMsg = "您确定要退出应用程序?";
                    if (Program.g_bRestart)
                    {
                        szMsg = "你确定要重启应用程序?";
                    }

                    DialogResult r = HSMessageBox.Instance().ShowDialog(szMsg);
                    if (r == DialogResult.OK)
                    {
                        // On confirmation only the business service gets a logout here, unlike the
                        // two market-phase branches above.
                        HSMessageStruct quit_msg_business = new HSMessageStruct();
                        quit_msg_business.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_LogoutReq, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                        quit_msg_business.Sender = m_szIdentity;
                        quit_msg_business.Receiver = Program.g_BizComm.ServiceIdentity;
                        m_oMessageClient.Notify(quit_msg_business.Receiver, quit_msg_business.oMessageDocument);

                        //系统睡眠1s
                        System.Threading.Thread.Sleep(1000);

                    }
                    else
                    {
                        // Declining cancels the close and also clears any pending restart request,
                        // so a later close asks again from scratch.
                        Program.g_bRestart = false;
                        e.Cancel = true;
                    }
                }
            }

			// Runs for every close that is not cancelled, including the unconditional closes
			// above: the timers stop and the client and tray icon are released exactly here.
			if (!e.Cancel)
			{
				this.timer_servertime.Stop();
				this.timer_show.Stop();

				if (m_oMessageClient != null)
				{
					m_oMessageClient.Dispose();
				}
				this.notifyIcon.Dispose();
			}
		}
		//---------------------------------------------------------------------
		private void GetOtherInfoFromService()
		{
			#region 获取合约明细
			//获取合约明细
			HSMessageStruct quote_msg = new HSMessageStruct();
			// Each request is fire-and-forget: Notify returns without a reply, and any answer
			// arrives as a message handled by MsgResponse.
			quote_msg.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_BaseTradeInfoReq, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
			quote_msg.Sender = m_szIdentity;
			quote_msg.Receiver = Program.g_BizComm.ServiceIdentity;
			m_oMessageClient.Notify(quote_msg.Receiver, quote_msg.oMessageDocument);
			#endregion

			#region 获取合约组合代码
			//获取合约组合代码
			HSMessageStruct group_msg = new HSMessageStruct();
			group_msg.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_GroupQuoteSnapshotReq, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
			group_msg.Sender = m_szIdentity;
			group_msg.Receiver = Program.g_BizComm.ServiceIdentity;

			Dictionary<String, Object> group_dic = new Dictionary<String, Object>();
			// Sends an empty contract-id list as the request content.
			group_dic.Add(MyKeys.Contract_id, new ArrayList());

			group_msg.Content = group_dic;

			m_oMessageClient.Notify(group_msg.Receiver, group_msg.oMessageDocument);
			#endregion

			#region 获取市场状态
			//获取市场状态
			HSMessageStruct status_msg = new HSMessageStruct();
			status_msg.Sign = String.Format(GlobalInfo.g_MsgFormat,(int)MsgId.MsgId_MarketStatusReq, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
			status_msg.Sender = m_szIdentity;
			status_msg.Receiver = Program.g_BizComm.ServiceIdentity;
			Dictionary<String, Object> status_dic = new Dictionary<String, Object>();
			// The market-status request is keyed by the trader's m_lDid from the login info, and
			// its Response is handled under MsgId_MarketStatusReq in MsgResponse.
			status_dic.Add(MyKeys.MarketStatus_req_fid, GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_lDid);
			status_msg.Content = status_dic;
			m_oMessageClient.Notify(status_msg.Receiver, status_msg.oMessageDocument);
			#endregion
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// 相关会员类组件
		/// </summary>
		private void ShowDefaultLayout()
		{
			try
			{
				// The panel stays hidden while its contents are closed and rebuilt, and is shown
				// again only if no exception interrupts. On an exception it stays hidden, because
				// this catch only logs.
				this.dockPanel_main.Visible = false;
				CloseAllDockForm();
                
                //报价牌组件
                QuoteListForm quoteList = new QuoteListForm();
                // The quote list fills the document area and the chart docks to the right. The
                // right portion is then set to 0.2 after both are shown.
                quoteList.Show(this.dockPanel_main, DockState.Document);

                ChartContractForm chartContract = new ChartContractForm();
                chartContract.Show(this.dockPanel_main, DockState.DockRight);

				
                this.dockPanel_main.DockRightPortion = 0.2;

                this.dockPanel_main.Visible = true;
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// 关闭所有DockForm窗体
		/// </summary>
		private void CloseAllDockForm()
		{
			try
			{
				// The loop runs as many times as there were contents at entry and always takes
				// index 0. It reaches every item only if each Close removes that item from
				// Contents; an item that is not a DockContent is never passed.
				for (int i = this.dockPanel_main.Contents.Count; i > 0; i--)
				{
					if (this.dockPanel_main.Contents[0] is DockContent)
					{
						DockContent dock = this.dockPanel_main.Contents[0];
						dock.Close();
					}
				}
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// 初始化服务连接菜单
		/// </summary>
		private void InitServiceInfo()
		{
			try
			{

				// With no service selected the menu stays empty. The reconnect timer then finds no
				// item to click, and the connect button shows an empty menu.
				if (GlobalInfo.g_oCurSelService != null)
				{
					foreach (long key in GlobalInfo.g_oCurSelService.m_dirLinks.Keys)
					{
						MyServiceLink serviceLink = GlobalInfo.g_oCurSelService.m_dirLinks[key];

						ToolStripMenuItem tsmi_link = new ToolStripMenuItem();
						// Menu items are named by link id, so two links with the same id give
						// duplicate item names, while the Tag copy keeps each item's link data
						// separate from the dictionary entry.
						tsmi_link.Name = string.Format("tsmi_link_{0}", serviceLink.m_lId);
						tsmi_link.Text = serviceLink.m_szName;
						tsmi_link.Tag = serviceLink.Copy();
						this.cms_service.Items.Add(tsmi_link);
					}
				}
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// 主窗口显示的定时器
		/// </summary>
		private void timer_show_Tick(object sender, EventArgs e)
		{
			try
			{
				// Only the first tick does anything: it makes the form opaque, focuses it and
				// stops the timer, so later Opacity changes are not undone.
				if (this.Opacity < 1)
				{
					//可见
					this.Opacity = 1;
                    this.Focus();
					this.timer_show.Stop();
				}
			}
			catch(Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// 自动切换服务连接
		/// </summary>
		private void timer_reconnect_Tick(object sender, EventArgs e)
		{
			try
			{
				// With auto-switch on, the tick asks the current service for its next link id and
				// simulates a click on the matching menu item. cms_service_ItemClicked then sends
				// either a reconnect (same link) or a switch (other link).
				if (GlobalInfo.g_oAccountLocalSystemInfo.m_bIsAutoSwitchLink)
				{
					m_iReconnectServiceCount++;
					//------------------------------------------------------------------------------------
					if (m_iReconnectServiceCount >= 1)
					{
						Int64 nextLinkId = GlobalInfo.g_oCurSelService.GetNextLinkId();

						foreach (ToolStripItem tsmi in this.cms_service.Items)
						{
							if (tsmi.Tag != null && tsmi.Tag is MyServiceLink)
							{
								MyServiceLink serviceLink = tsmi.Tag as MyServiceLink;

								if (nextLinkId == serviceLink.m_lId)
								{
									// The handler is called directly with a fabricated click
									// event, and it resets m_iReconnectServiceCount to 0
									// afterward.
									this.cms_service_ItemClicked(this, new ToolStripItemClickedEventArgs(tsmi));
								}
							}
						}
					}
					//------------------------------------------------------------------------------------
					else
					{
						//尝试重连

						HSMessageStruct reconnect_msg = new HSMessageStruct();
						reconnect_msg.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_Reconnect, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
						reconnect_msg.Sender = m_szIdentity;
						reconnect_msg.Receiver = Program.g_SocketConnect.ServiceIdentity;
						m_oMessageClient.Notify(reconnect_msg.Receiver, reconnect_msg.oMessageDocument);
					}
				}
				else
				{
					// With auto-switch off, the tick only asks the socket service to reconnect the
					// current link.
					HSMessageStruct reconnect_msg = new HSMessageStruct();
					reconnect_msg.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_Reconnect, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
					reconnect_msg.Sender = m_szIdentity;
					reconnect_msg.Receiver = Program.g_SocketConnect.ServiceIdentity;
					m_oMessageClient.Notify(reconnect_msg.Receiver, reconnect_msg.oMessageDocument);
				}
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}

			{//随机时间在5-60秒间
				// Runs even after a failure above. Random.Next(5, 60) excludes 60, so the next
				// retry waits 5 to 59 seconds, for example 17 gives 17000 ms, and the timer stays
				// stopped until the next Closed push calls Start.
				timer_reconnect.Interval = new Random().Next(5, 60) * 1000;
				this.timer_reconnect.Stop();
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// 消息处理
		/// </summary>
		protected override void DefWndProc(ref System.Windows.Forms.Message m)
		{
			try
			{
				switch (m.Msg)
				{
				// WM_COPYDATA is answered here rather than passed to the base. The reply is 1 only
				// when the sent text equals this executable's path, an underscore and the
				// logged-in account, and a session is active.
				case MyNativeMethods.WM_COPYDATA:
					{
						// 接收信息
						CopyDataStruct cds = new CopyDataStruct();
						// The lParam is marshalled into CopyDataStruct; the code only compares its
						// m_szContent.
						cds = (CopyDataStruct)m.GetLParam(cds.GetType());

						// For example, an executable at C:\app\client.exe with account A01 gives
						// the string C:\app\client.exe_A01, compared with ordinal equality.
						string szCheck = string.Format("{0}_{1}", Application.ExecutablePath, GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_szAccount);
						if (GlobalInfo.g_oLoginInfo.m_bIsLogin && szCheck.Equals(cds.m_szContent))
						// 只有在会话正常时检查
						{
							m.Result = (IntPtr)1;
						}
						else
						{
							m.Result = (IntPtr)0;
						}
					}
					break;
				default:
					// Every other message keeps its default handling.
					base.DefWndProc(ref m);
					break;
				}

			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// 设置窗体显示语言
		/// </summary>
        public void SetLanguage()
        {
            //设置托盘
            if ((GlobalInfo.g_szCustomName != null) && (GlobalInfo.g_szCustomName.Length > 0))
            {
                // The title becomes the custom name only when one is set and non-empty. The tray
                // text always copies the resulting title, designer default or custom.
                this.Text = GlobalInfo.g_szCustomName;
            }
            notifyIcon.Text = this.Text;
        }
		//---------------------------------------------------------------------
		/// <summary>
		/// 设置窗体显示样式
		/// </summary>
		public void SetFormStyle()
		{
			// 双缓冲
			this.SetStyle(
			ControlStyles.UserPaint |
			ControlStyles.AllPaintingInWmPaint |
			ControlStyles.DoubleBuffer, true);
			// DoubleBuffered is protected on Control, so it is set through reflection. GetProperty
			// returns null if the type has no such non-public instance property, and SetValue
			// would then throw.
			this.dockPanel_main.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this.dockPanel_main, true, null);

			Rectangle oRect = SystemInformation.WorkingArea;
			// Capping the size to the working area keeps the maximized window off the taskbar. The
			// cap is read once and does not follow later screen changes.
			this.MaximumSize = new Size(oRect.Width, oRect.Height);

			// One renderer built from g_cVistaFormColor is applied to the top toolbar only.
			HSWindowsVistaRenderer oRender = new HSWindowsVistaRenderer(true, GlobalInfo.g_cVistaFormColor);

			//菜单条边框设置
			this.ts_monitor.Renderer = oRender;

			//状态图片
			this.tsb_connect_info.Image = Program.g_Picture.GetPNG("status_serveconnect");
			this.tsb_noticemsg_info.Image = Program.g_Picture.GetPNG("status_message");

			//帮助图标
			this.pb_help.Image = Program.g_Picture.GetPNG("menu_help");

			this.Icon = Program.g_Picture.GetIcon("mainicon");

			//托盘
			this.notifyIcon.Icon = Program.g_Picture.GetIcon("mainicon");
			this.notifyIcon.Visible = true;

			//菜单条
			this.tsb_about.Image = Program.g_Picture.GetPNG("menu_about"); //联系我们

			this.tsb_modify_pw.Image = Program.g_Picture.GetPNG("menu_password"); //密码			
			this.tsb_login_out.Image = Program.g_Picture.GetPNG("menu_loginout"); //退出

			this.tsb_online.Image = Program.g_Picture.GetPNG("menu_monitor");  //在线监控
			this.tsb_quote_card.Image = Program.g_Picture.GetPNG("menu_pricecard");  //报价牌
            this.tsb_customer_funds.Image = Program.g_Picture.GetPNG("menu_report");//客户资金监控

            this.tsb_Schedule_monitor.Image = Program.g_Picture.GetPNG("menu_schedulsearch"); //排期单监控
            this.tsb_InOutStorage_Monitor.Image = Program.g_Picture.GetPNG("menu_schedulsearch"); //待出入库单监控


			this.VistaBackColor = GlobalInfo.g_cVistaFormColor;
			// The message box's static colour and icon are set here, so dialogs shown later from
			// this form and others share them.
			HSMessageBox.GlobleBackColor = GlobalInfo.g_cVistaFormColor;
			HSMessageBox.GlobleFormIcon = Program.g_Picture.GetIcon("mainicon");
			this.tsl_name_value.Font = new System.Drawing.Font(GlobalInfo.g_fSystemCustomFont.Name, 9f, System.Drawing.FontStyle.Bold);

			#region 自定义字体样式

			// The dock panel's custom font replaces the designer font; the account-name label
			// keeps the same family but fixed 9-point bold.
			this.dockPanel_main.Font = GlobalInfo.g_fSystemCustomFont;
			#endregion
		}

		/// <summary>
		/// This handler may run off the UI thread. It casts the Annex to HSMessageStruct, which
		/// throws into the logging catch for any other type, and queues MsgResponse with
		/// BeginInvoke.
		/// </summary>
		public void Message_MessageReceived(object sender, MessageEventArgs e)
		{
			try
			{
				HSMessageStruct msg = (HSMessageStruct)e.Message.Annex;
				MainForm.Del_MessageReceived del = new MainForm.Del_MessageReceived(this.MsgResponse);
				// Messages that arrive before the handle exists, or after it is gone, are dropped
				// rather than queued.
				if (this.IsHandleCreated)
				{
					this.BeginInvoke(del, new Object[] { msg });
				}
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		private delegate void Del_MessageReceived(HSMessageStruct msg);
		//---------------------------------------------------------------------
		/// <summary>
		/// 消息应答处理
		/// </summary>
		/// <param name="msg">消息</param>
		public void MsgResponse(HSMessageStruct msg)
		{
			try
			{
				// Dispatch is on MsgId first and then on MsgType. A matching id with the wrong
				// type, or any unknown id, is ignored.
				switch (msg.MsgId)
				{
					case (int)enMessageId.WebSocketState: //SocketConnect
                        if (msg.MsgType == HolyskyComm.library.enHSMessageType.Push)
						{
							// The push content is expected to be the websocket library's
							// state-change args. Any other content makes args null, and nothing
							// changes.
							WebSocket4Net.ConnectStateChangeEventArgs args = msg.Content as WebSocket4Net.ConnectStateChangeEventArgs;

							if (args != null)
							{

								if (args.State == WebSocket4Net.WebSocketState.Closed)
								{
									//连接丢失
									this.tsb_connect_info.Image = Program.g_Picture.GetPNG("status_serveconnect_no");

									string szConnectFile = GlobalInfo.g_szDomainPath + "sound\\connect.wav";
									HSSoundPlayer.PlaySound(szConnectFile, 3);

									//若已完成登陆，则自动进行重连操作
									if (GlobalInfo.g_oLoginInfo.m_bIsLogin && !m_bIsReckonComplete && !m_bIsOpeningComplete)
									{
										this.timer_reconnect.Start();
									}
								}
                                else if (args.State == WebSocket4Net.WebSocketState.Open)
								{
									//已连接
									this.tsb_connect_info.Image = Program.g_Picture.GetPNG("status_serveconnect");

									string szConnectFile = GlobalInfo.g_szDomainPath + "sound\\unconnect.wav";
									HSSoundPlayer.PlaySound(szConnectFile, 1);

									//停止重连
									this.timer_reconnect.Stop();
									// Returning to a 1000 ms interval means the next connection
									// loss retries after one second instead of the random delay
									// left by the last tick.
									this.timer_reconnect.Interval = 1000;
									this.m_iReconnectServiceCount = 0;
								}
							}
						}
						break;
					case (int)enMessageId.NoticeNotLogin: //会话异常
                        if (msg.MsgType == HolyskyComm.library.enHSMessageType.Push)
						{
							// A repeated NoticeNotLogin after the first finds m_bIsLogin false and
							// does nothing, so the dialog and close happen once.
							if (GlobalInfo.g_oLoginInfo.m_bIsLogin)
							{
								//首先注销登录
								GlobalInfo.g_oLoginInfo.m_bIsLogin = false;

								//设置是否为会话异常
								GlobalInfo.m_bIsSessionFailure = true;
								// A minimized window is restored first so the dialog appears over
								// a visible form.
								if (this.WindowState == FormWindowState.Minimized)
								{
									this.WindowState = FormWindowState.Normal;
								}
								// If the content carries an ErrMsg, its formatted text is shown;
								// otherwise a generic session-failure text is used. OK in either
								// dialog requests a restart after the close.
								ErrMsg err = msg.Content as ErrMsg;
                                if (err!=null)
                                {
                                    DialogResult res = HSMessageBox.Instance().ShowDialog(err.FormatErrMessage+"\r\n点[确认]重启，点[取消]关闭!", 60);

                                    if (res == DialogResult.OK)
                                    {
                                        Program.g_bRestart = true;
                                    }
                                }
                                else
			                    {
                                    DialogResult r = HSMessageBox.Instance().ShowDialog("会话异常!\r\n点[确认]重启，点[取消]关闭!", 60);
                                    
                                    if (r == DialogResult.OK)
                                    {
                                        Program.g_bRestart = true;
                                    }
			                    }

								this.m_bIsLineOff = true;
								this.Close();
							}
						}
						break;
					case (int)MsgId.MsgId_MarketStatus: //市场状态
                        if (msg.MsgType == HolyskyComm.library.enHSMessageType.Push)
						{
							MarketStatusInfo info = msg.Content as MarketStatusInfo;
							if (info != null)
							{
								// Known status codes are shown by their display name from
								// dir_MarketStatusType; unknown ones show the raw number, for
								// example 9 gives "温馨提示：9 【trade date】".
								if (GlobalInfo.dir_MarketStatusType.ContainsKey(info.m_iStatus))
								{
									this.ntScrollingText.ScrollText = string.Format("温馨提示：{0} 【{1}】", GlobalInfo.dir_MarketStatusType[info.m_iStatus], info.m_szTradeDate);
								}
								else
								{
									this.ntScrollingText.ScrollText = string.Format("温馨提示：{0} 【{1}】", info.m_iStatus, info.m_szTradeDate);
								}
                                // A transition is acted on only when the previous status is known
                                // and different. If g_iMarketStatus is -1 or equal to the new
                                // code, the push only updates the text and the stored value.
                                if (GlobalInfo.g_iMarketStatus != -1 && GlobalInfo.g_iMarketStatus != info.m_iStatus)
                                {
                                    GlobalInfo.g_iMarketStatus = info.m_iStatus;

                                    switch (info.m_iStatus)
                                    {
                                        //开市后
                                        case (int)MarketStatus.Market_ON_DISPLAY:
                                            {
                                                if (this.WindowState == FormWindowState.Minimized)
                                                {
                                                    this.WindowState = FormWindowState.Normal;
                                                }
                                                this.m_bIsOpeningComplete = true;
                                                // Close runs inside this handler, so
                                                // MainForm_FormClosing sees m_bIsOpeningComplete
                                                // already set. g_iMarketStatus is still updated
                                                // afterwards on the line below the switch.
                                                this.Close();
                                            } break;

                                        //结算后
                                        case (int)MarketStatus.Market_SETTLE_FINISH:
                                            {
                                                if (this.WindowState == FormWindowState.Minimized)
                                                {
                                                    this.WindowState = FormWindowState.Normal;
                                                }
                                                this.m_bIsReckonComplete = true;
                                                this.Close();
                                            } break;
                                        default:break;
                                    }
                                }
								// Stored for every push, so the next push compares against this
								// value.
								GlobalInfo.g_iMarketStatus = info.m_iStatus;
							}
						}
						break;
					// The response to the startup request shows the status and seeds
					// g_iMarketStatus but never triggers a restart, even if the market is already
					// open or settled.
					case (int)MsgId.MsgId_MarketStatusReq: //市场状态
                        if (msg.MsgType == HolyskyComm.library.enHSMessageType.Response)
						{
							MarketStatusInfo info = msg.Content as MarketStatusInfo;
							if (info != null)
							{
								if (GlobalInfo.dir_MarketStatusType.ContainsKey(info.m_iStatus))
								{
									this.ntScrollingText.ScrollText = string.Format("温馨提示：{0} 【{1}】", GlobalInfo.dir_MarketStatusType[info.m_iStatus], info.m_szTradeDate);
								}
								else
								{
									this.ntScrollingText.ScrollText = string.Format("温馨提示：{0} 【{1}】", info.m_iStatus, info.m_szTradeDate);
								}
								GlobalInfo.g_iMarketStatus = info.m_iStatus;
							}
						}
						break;
					default:
						;
						break;
				}
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		private void toolStrip_tool_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// Dragging is allowed only for a single click on a window that is not maximized.
				// Double clicks and maximized windows keep normal toolbar behaviour.
				if (this.WindowState != FormWindowState.Maximized && e.Clicks == 1)
				{
					MainForm.ReleaseCapture();
					// Passes SC_MOVE + HTCAPTION so the system performs the move; see the
					// constants above.
					MainForm.SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
				}
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		private void toolStrip_tool_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		//---------------------------------------------------------------------
		private void ts_status_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// In System render mode the clip drops the right column and the two bottom rows. For
			// the designed 121 x 20 strip this gives a 120 x 18 clip.
			if ((sender as ToolStrip).RenderMode == ToolStripRenderMode.System)
			{
				Rectangle rect = new Rectangle(0, 0, this.ts_status.Width - 1, this.ts_status.Height - 2);
				e.Graphics.SetClip(rect);
			}
		}
		//---------------------------------------------------------------------
		private void ts_status1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The same clipping as ts_status_Paint, applied to the right-hand time strip (211 x 20
			// gives 210 x 18).
			if ((sender as ToolStrip).RenderMode == ToolStripRenderMode.System)
			{
				Rectangle rect = new Rectangle(0, 0, this.ts_status1.Width - 1, this.ts_status1.Height - 2);
				e.Graphics.SetClip(rect);
			}
		}
		//---------------------------------------------------------------------
		private void toolStrip_tool_Paint(object sender, PaintEventArgs e)
		{

		}

		private void ScrollingText_TextClicked(object sender, EventArgs args)
		{
		}


		//---------------------------------------------------------------------
		private void toolStrip_tool_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Named buttons are handled before the Tag fallback. The logout, password and about
			// buttons also carry Tags ("NewsForm", "MarketForm", "AboutForm") that would otherwise
			// be resolved as form type names.
			if (e.ClickedItem.Name.Equals("tsb_modify_pw"))
			{
				ModifyPassWordForm modify_pw_dlg = new ModifyPassWordForm();
				modify_pw_dlg.ShowDialog();
				modify_pw_dlg.Dispose();
			}
			else if (e.ClickedItem.Name.Equals("tsb_login_out"))//退出系统
			{
				this.Close();
			}
			else if (e.ClickedItem.Name.Equals("tsb_about"))
			{
				try
				{
                    // The URL is opened by the shell; a failure to start it is only logged.
                    Process.Start(GlobalInfo.g_szCompanyUrl);
				}
				catch (Exception ee)
				{
                    Program.g_HSLog.Write(ee);
				}
			}
			else
			{
				// Remaining buttons open the form whose class name is in their Tag, for example
				// "CustomerFundsForm".
				ToolStripItem item = e.ClickedItem;
				if (item.Tag != null)
				{
					// Tag.ToString() gives the class name that ShowGroupForm looks up, so a Tag
					// that is not a form class name in this namespace opens nothing.
					ShowGroupForm(item.Tag.ToString());
				}
			}
		}
		//---------------------------------------------------------------------
		private void tsddb_monitor_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Tag != null)
			{
				ShowGroupForm(e.ClickedItem.Tag.ToString());
			}
		}
		//---------------------------------------------------------------------
		private void tsb_connect_info_Click(object sender, EventArgs e)
		{
			try
			{
				// Every item is cast to ToolStripMenuItem with no null check. Only
				// ToolStripMenuItem items are added in InitServiceInfo, so the cast holds for the
				// items shown here.
				foreach (ToolStripItem tsi in this.cms_service.Items)
				{
					ToolStripMenuItem tsmi_link = tsi as ToolStripMenuItem;

					tsmi_link.Checked = false;

					if (tsmi_link.Tag != null && tsmi_link.Tag is MyServiceLink)
					{
						MyServiceLink serviceLink = tsmi_link.Tag as MyServiceLink;
						// Exactly the item whose link id equals CurSelLinkId is checked, or none
						// if no link matches.
						if (serviceLink != null && serviceLink.m_lId == GlobalInfo.g_oCurSelService.CurSelLinkId)
						{
							tsmi_link.Checked = true;
						}
					}
				}
				{
					// The menu opens at the mouse position and grows up and to the right.
					this.cms_service.Show(Cursor.Position, ToolStripDropDownDirection.AboveRight);
				}
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		private void cms_service_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				if (e.ClickedItem != null)
				{
					ToolStripItem tsi = e.ClickedItem;
					if (tsi != null && tsi.Tag != null && tsi.Tag is MyServiceLink)
					{
						MyServiceLink serviceLink = tsi.Tag as MyServiceLink;

						if (serviceLink != null)
						{
							// Picking the current link asks the socket service to reconnect it.
							// Picking another link first updates CurSelLinkId and then asks for a
							// switch.
							if (serviceLink.m_lId == GlobalInfo.g_oCurSelService.CurSelLinkId)
							{
								HSMessageStruct reconnect_msg = new HSMessageStruct();
								reconnect_msg.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_Reconnect, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
								reconnect_msg.Sender = m_szIdentity;
								reconnect_msg.Receiver = Program.g_SocketConnect.ServiceIdentity;
								m_oMessageClient.Notify(reconnect_msg.Receiver, reconnect_msg.oMessageDocument);
							}
							else
							{
								GlobalInfo.g_oCurSelService.CurSelLinkId = serviceLink.m_lId;

								HSMessageStruct switch_msg = new HSMessageStruct();
								switch_msg.Sign = String.Format(GlobalInfo.g_MsgFormat, (int)MsgId.MsgId_SwitchLink, (int)HolyskyComm.library.enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
								switch_msg.Sender = m_szIdentity;
								switch_msg.Receiver = Program.g_SocketConnect.ServiceIdentity;
								m_oMessageClient.Notify(switch_msg.Receiver, switch_msg.oMessageDocument);

								// The button shows disconnected until a WebSocketState Open push
								// restores the connected image.
								this.tsb_connect_info.Image = Program.g_Picture.GetPNG("status_serveconnect_no");
							}
						}
					}
				}


				// Runs for any click, even one without a link Tag, so both a manual choice and the
				// timer-driven call restart the auto-switch count.
				m_iReconnectServiceCount = 0;
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		private void ShowGroupForm(string classformname)
		{
			try
			{
                this.dockPanel_main.Visible = false;

				bool bIsShow = false;

				// An open content whose Name equals the requested class name is activated instead
				// of opening a second copy. This reuse works only when each form's Name matches
				// its class name.
				foreach (Control c in this.dockPanel_main.Contents)
				{
					if (c is DockContent)
					{
						DockContent dock_content = c as DockContent;

						if (dock_content.Name != null && dock_content.Name.Equals(classformname))
						{
							dock_content.Activate();
							bIsShow = true;
							break;
						}
					}
				}

				if (!bIsShow)
				{
					// The type is looked up by full name in this namespace, for example
					// "MemberRiskClient.OnLineAccountForm". Type.GetType with no assembly name
					// searches only the calling assembly and mscorlib.
					Type type = Type.GetType(MethodBase.GetCurrentMethod().DeclaringType.Namespace + "." + classformname);

					if (type != null)
					{

						object instance = System.Activator.CreateInstance(type);

						if (instance != null)
						{
							// The created instance is cast to DockContent, so a type that is not
							// one throws here and is only logged.
							DockContent dock_content = (DockContent)instance;

							dock_content.Show(this.dockPanel_main, DockState.Document);
						}
					}
				}
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
			finally
			{
				// The finally block shows the panel again even when the lookup or creation failed.
				if (!this.dockPanel_main.Visible)
				{
                    this.dockPanel_main.Visible = true;
				}
			}
		}
		//---------------------------------------------------------------------
		//---------------------------------------------------------------------
		private void tsb_noticemsg_info_Click(object sender, EventArgs e)
		{
			// The history dialog is modal to this form and disposed as soon as it closes.
			NoticeMsgHisForm notice_info_dlg = new NoticeMsgHisForm();
			notice_info_dlg.ShowDialog(this);
			notice_info_dlg.Dispose();
		}
		//---------------------------------------------------------------------
		private void timer_servertime_Tick(object sender, EventArgs e)
		{
			// Shown time is local time shifted by g_dbServerTimeDelay seconds. For example, with a
			// delay of -2.5 and local 10:00:03.0, it shows 2.5 s earlier, formatted as 10:00:00.
			this.tsl_servicetime_value.Text = DateTime.Now.AddSeconds(GlobalInfo.g_dbServerTimeDelay).ToString("yyyy-MM-dd HH:mm:ss");
		}
		//---------------------------------------------------------------------
		private void notifyIcon_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicking the tray icon maximizes a minimized window. Otherwise it toggles
			// TopMost on and off, which raises the window without leaving it always on top.
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else
			{
				this.TopMost = true;
				this.TopMost = false;
			}
		}
		//---------------------------------------------------------------------------
		private void menu_notify_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			// The only tray menu item closes the form through the normal FormClosing path,
			// including its confirmation prompt.
			if (e.ClickedItem.Name.Equals("menuitem_close"))
			{
				this.Close();
			}
		}

		private void pb_help_Click(object sender, EventArgs e)
		{
			try
			{
				// The global help URL wins when set; otherwise the help URL of the current service
				// link is opened.
				if (!string.IsNullOrEmpty(GlobalInfo.g_szHelpUrl)
					&& GlobalInfo.g_szHelpUrl.Length > 0)
				{
					Process.Start(GlobalInfo.g_szHelpUrl);
				}
				else
				{
					Process.Start(GlobalInfo.g_oCurSelService.CyrSelLink_FullUrl_Help);
				}
			}
			catch (Exception ee)
			{
                Program.g_HSLog.Write(ee);
			}
		}

		private void pb_help_MouseEnter(object sender, EventArgs e)
		{
			// Hover swaps to the alternate help image; MouseLeave restores the normal one.
			this.pb_help.Image = Program.g_Picture.GetPNG("menu_help_1");
		}

		private void pb_help_MouseLeave(object sender, EventArgs e)
		{
			this.pb_help.Image = Program.g_Picture.GetPNG("menu_help");
		}

		private void pb_help_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Sets the form's cursor, not the picture box's, to the default arrow while the
			// pointer moves over the help icon.
			this.Cursor = Cursors.Default;
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// 清理所有正在使用的资源
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container disposes the timers, tooltips, tray icon and context menus created
			// with it in InitializeComponent.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		//---------------------------------------------------------------------
		/// <summary>
		/// 设计器支持所需的方法
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.ts_status = new System.Windows.Forms.ToolStrip();
			this.tss_5 = new System.Windows.Forms.ToolStripSeparator();
			this.tsl_name = new System.Windows.Forms.ToolStripLabel();
			this.tsl_name_value = new System.Windows.Forms.ToolStripLabel();
			this.tss_2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsb_connect_info = new System.Windows.Forms.ToolStripButton();
			this.tss_4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsb_noticemsg_info = new System.Windows.Forms.ToolStripButton();
			this.tss_3 = new System.Windows.Forms.ToolStripSeparator();
			this.timer_show = new System.Windows.Forms.Timer(this.components);
			this.panel_status = new System.Windows.Forms.Panel();
			this.ntScrollingText = new HSScrollingText();
			this.ts_status1 = new System.Windows.Forms.ToolStrip();
			this.tsl_time = new System.Windows.Forms.ToolStripLabel();
			this.tsl_servicetime_value = new System.Windows.Forms.ToolStripLabel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pb_help = new System.Windows.Forms.PictureBox();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.dockPanel_main = new DockPanel();
			this.timer_reconnect = new System.Windows.Forms.Timer(this.components);
			this.timer_servertime = new System.Windows.Forms.Timer(this.components);
			this.toolTip_login = new System.Windows.Forms.ToolTip(this.components);
			this.tsb_login_out = new System.Windows.Forms.ToolStripButton();
			this.ts_monitor = new System.Windows.Forms.ToolStrip();
			this.tsb_quote_card = new System.Windows.Forms.ToolStripButton();
			this.tsb_online = new System.Windows.Forms.ToolStripButton();
			this.tsb_customer_funds = new System.Windows.Forms.ToolStripButton();
			this.tsb_Schedule_monitor = new System.Windows.Forms.ToolStripButton();
			this.tsb_InOutStorage_Monitor = new System.Windows.Forms.ToolStripButton();
			this.tsb_modify_pw = new System.Windows.Forms.ToolStripButton();
			this.tsb_about = new System.Windows.Forms.ToolStripButton();
			this.menu_notify = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuitem_close = new System.Windows.Forms.ToolStripMenuItem();
			this.cms_service = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ts_status.SuspendLayout();
			this.panel_status.SuspendLayout();
			this.ts_status1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_help)).BeginInit();
			this.ts_monitor.SuspendLayout();
			this.menu_notify.SuspendLayout();
			this.SuspendLayout();
			// 
			// ts_status
			// 
			this.ts_status.BackColor = System.Drawing.Color.Gainsboro;
			this.ts_status.Dock = System.Windows.Forms.DockStyle.Left;
			this.ts_status.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.ts_status.ImageScalingSize = new System.Drawing.Size(40, 18);
			this.ts_status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tss_5,
				this.tsl_name,
				this.tsl_name_value,
				this.tss_2,
				this.tsb_connect_info,
				this.tss_4,
				this.tsb_noticemsg_info,
				this.tss_3});
			this.ts_status.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.ts_status.Location = new System.Drawing.Point(0, 0);
			this.ts_status.Name = "ts_status";
			this.ts_status.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.ts_status.Size = new System.Drawing.Size(121, 20);
			this.ts_status.TabIndex = 6;
			this.ts_status.Text = "toolStrip1";
			this.ts_status.Paint += new System.Windows.Forms.PaintEventHandler(this.ts_status_Paint);
			// 
			// tss_5
			// 
			this.tss_5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tss_5.Name = "tss_5";
			this.tss_5.Size = new System.Drawing.Size(6, 20);
			this.tss_5.Visible = false;
			// 
			// tsl_name
			// 
			this.tsl_name.ForeColor = System.Drawing.Color.DimGray;
			this.tsl_name.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
			this.tsl_name.Name = "tsl_name";
			this.tsl_name.Size = new System.Drawing.Size(44, 16);
			this.tsl_name.Text = "账户名";
			// 
			// tsl_name_value
			// 
			this.tsl_name_value.ForeColor = System.Drawing.Color.DarkOliveGreen;
			this.tsl_name_value.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
			this.tsl_name_value.Name = "tsl_name_value";
			this.tsl_name_value.Size = new System.Drawing.Size(39, 16);
			this.tsl_name_value.Text = "NULL";
			this.tsl_name_value.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tsl_name_value.ToolTipText = "账户名";
			// 
			// tss_2
			// 
			this.tss_2.Name = "tss_2";
			this.tss_2.Size = new System.Drawing.Size(6, 20);
			// 
			// tsb_connect_info
			// 
			this.tsb_connect_info.BackColor = System.Drawing.Color.Transparent;
			this.tsb_connect_info.ForeColor = System.Drawing.Color.DimGray;
			this.tsb_connect_info.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsb_connect_info.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_connect_info.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
			this.tsb_connect_info.Name = "tsb_connect_info";
			this.tsb_connect_info.Size = new System.Drawing.Size(23, 18);
			this.tsb_connect_info.ToolTipText = "服务连接状态";
			this.tsb_connect_info.Click += new System.EventHandler(this.tsb_connect_info_Click);
			// 
			// tss_4
			// 
			this.tss_4.Name = "tss_4";
			this.tss_4.Size = new System.Drawing.Size(6, 20);
			// 
			// tsb_noticemsg_info
			// 
			this.tsb_noticemsg_info.AutoSize = false;
			this.tsb_noticemsg_info.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsb_noticemsg_info.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsb_noticemsg_info.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_noticemsg_info.Name = "tsb_noticemsg_info";
			this.tsb_noticemsg_info.Size = new System.Drawing.Size(40, 18);
			this.tsb_noticemsg_info.ToolTipText = "服务通知信息";
			this.tsb_noticemsg_info.Visible = false;
			this.tsb_noticemsg_info.Click += new System.EventHandler(this.tsb_noticemsg_info_Click);
			// 
			// tss_3
			// 
			this.tss_3.Name = "tss_3";
			this.tss_3.Size = new System.Drawing.Size(6, 20);
			this.tss_3.Visible = false;
			// 
			// timer_show
			// 
			this.timer_show.Interval = 1;
			this.timer_show.Tick += new System.EventHandler(this.timer_show_Tick);
			// 
			// panel_status
			// 
			this.panel_status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel_status.BackColor = System.Drawing.Color.Gainsboro;
			this.panel_status.Controls.Add(this.ntScrollingText);
			this.panel_status.Controls.Add(this.ts_status1);
			this.panel_status.Controls.Add(this.ts_status);
			this.panel_status.Location = new System.Drawing.Point(2, 678);
			this.panel_status.Margin = new System.Windows.Forms.Padding(0);
			this.panel_status.Name = "panel_status";
			this.panel_status.Size = new System.Drawing.Size(987, 20);
			this.panel_status.TabIndex = 9;
			// 
			// ntScrollingText
			// 
			this.ntScrollingText.BackColor = System.Drawing.Color.Gainsboro;
			this.ntScrollingText.BorderColor = System.Drawing.Color.DimGray;
			this.ntScrollingText.Cursor = System.Windows.Forms.Cursors.Default;
			this.ntScrollingText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ntScrollingText.ForeColor = System.Drawing.Color.DimGray;
			this.ntScrollingText.ForegroundBrush = null;
			this.ntScrollingText.Location = new System.Drawing.Point(121, 0);
			this.ntScrollingText.Name = "ntScrollingText";
			this.ntScrollingText.ScrollDirection = HSScrollDirection.RightToLeft;
			this.ntScrollingText.ScrollText = "";
			this.ntScrollingText.ShowBorder = false;
			this.ntScrollingText.Size = new System.Drawing.Size(655, 20);
			this.ntScrollingText.StopScrollOnMouseOver = true;
			this.ntScrollingText.TabIndex = 9;
			this.ntScrollingText.TextScrollDistance = 1;
			this.ntScrollingText.TextScrollSpeed = 50;
			this.ntScrollingText.VerticleTextPosition = HSVerticleTextPosition.Botom;
			this.ntScrollingText.TextClicked += new HSScrollingText.TextClickEventHandler(this.ScrollingText_TextClicked);
			// 
			// ts_status1
			// 
			this.ts_status1.BackColor = System.Drawing.Color.Gainsboro;
			this.ts_status1.Dock = System.Windows.Forms.DockStyle.Right;
			this.ts_status1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.ts_status1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsl_time,
				this.tsl_servicetime_value});
			this.ts_status1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.ts_status1.Location = new System.Drawing.Point(776, 0);
			this.ts_status1.Name = "ts_status1";
			this.ts_status1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.ts_status1.Size = new System.Drawing.Size(211, 20);
			this.ts_status1.TabIndex = 10;
			this.ts_status1.Text = "toolStrip1";
			this.ts_status1.Paint += new System.Windows.Forms.PaintEventHandler(this.ts_status1_Paint);
			// 
			// tsl_time
			// 
			this.tsl_time.ForeColor = System.Drawing.Color.DimGray;
			this.tsl_time.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
			this.tsl_time.Name = "tsl_time";
			this.tsl_time.Size = new System.Drawing.Size(80, 17);
			this.tsl_time.Text = "交易服务时间";
			// 
			// tsl_servicetime_value
			// 
			this.tsl_servicetime_value.ForeColor = System.Drawing.Color.DimGray;
			this.tsl_servicetime_value.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
			this.tsl_servicetime_value.Name = "tsl_servicetime_value";
			this.tsl_servicetime_value.Size = new System.Drawing.Size(130, 17);
			this.tsl_servicetime_value.Text = "2012-01-01 12:00:00";
			this.tsl_servicetime_value.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolTip
			// 
			this.toolTip.BackColor = System.Drawing.Color.WhiteSmoke;
			this.toolTip.ForeColor = System.Drawing.Color.DimGray;
			// 
			// pb_help
			// 
			this.pb_help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pb_help.BackColor = System.Drawing.Color.Transparent;
			this.pb_help.Location = new System.Drawing.Point(856, 0);
			this.pb_help.Name = "pb_help";
			this.pb_help.Size = new System.Drawing.Size(26, 16);
			this.pb_help.TabIndex = 121;
			this.pb_help.TabStop = false;
			this.toolTip.SetToolTip(this.pb_help, "帮助");
			this.pb_help.Visible = false;
			this.pb_help.Click += new System.EventHandler(this.pb_help_Click);
			this.pb_help.MouseEnter += new System.EventHandler(this.pb_help_MouseEnter);
			this.pb_help.MouseLeave += new System.EventHandler(this.pb_help_MouseLeave);
			this.pb_help.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pb_help_MouseMove);
			// 
			// notifyIcon
			// 
			this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
			this.notifyIcon.Text = "示例现货订单挂牌排期系统-结算会员风控";
			this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
			// 
			// dockPanel_main
			// 
			this.dockPanel_main.ActiveAutoHideContent = null;
			this.dockPanel_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.dockPanel_main.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dockPanel_main.DocumentStyle = DocumentStyle.DockingWindow;
			this.dockPanel_main.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.dockPanel_main.Location = new System.Drawing.Point(2, 54);
			this.dockPanel_main.Margin = new System.Windows.Forms.Padding(0);
			this.dockPanel_main.Name = "dockPanel_main";
			this.dockPanel_main.ShowDocumentIcon = true;
			this.dockPanel_main.Size = new System.Drawing.Size(987, 624);
			this.dockPanel_main.TabIndex = 0;
			// 
			// timer_reconnect
			// 
			this.timer_reconnect.Interval = 1000;
			this.timer_reconnect.Tick += new System.EventHandler(this.timer_reconnect_Tick);
			// 
			// timer_servertime
			// 
			this.timer_servertime.Interval = 1000;
			this.timer_servertime.Tick += new System.EventHandler(this.timer_servertime_Tick);
			// 
			// toolTip_login
			// 
			this.toolTip_login.AutoPopDelay = 5000;
			this.toolTip_login.InitialDelay = 100;
			this.toolTip_login.IsBalloon = true;
			this.toolTip_login.ReshowDelay = 100;
			this.toolTip_login.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
			this.toolTip_login.ToolTipTitle = "提示";
			// 
			// tsb_login_out
			// 
			this.tsb_login_out.Image = ((System.Drawing.Image)(resources.GetObject("tsb_login_out.Image")));
			this.tsb_login_out.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_login_out.Name = "tsb_login_out";
			this.tsb_login_out.Size = new System.Drawing.Size(60, 27);
			this.tsb_login_out.Tag = "NewsForm";
			this.tsb_login_out.Text = "退出";
			// 
			// ts_monitor
			// 
			this.ts_monitor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.ts_monitor.AutoSize = false;
			this.ts_monitor.BackColor = System.Drawing.Color.Gainsboro;
			this.ts_monitor.Dock = System.Windows.Forms.DockStyle.None;
			this.ts_monitor.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.ts_monitor.GripMargin = new System.Windows.Forms.Padding(0);
			this.ts_monitor.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.ts_monitor.ImageScalingSize = new System.Drawing.Size(27, 25);
			this.ts_monitor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsb_quote_card,
				this.tsb_online,
				this.tsb_customer_funds,
				this.tsb_Schedule_monitor,
				this.tsb_InOutStorage_Monitor,
				this.tsb_modify_pw,
				this.tsb_about,
				this.tsb_login_out});
			this.ts_monitor.Location = new System.Drawing.Point(-1, 24);
			this.ts_monitor.Name = "ts_monitor";
			this.ts_monitor.Padding = new System.Windows.Forms.Padding(0);
			this.ts_monitor.Size = new System.Drawing.Size(993, 30);
			this.ts_monitor.TabIndex = 3;
			this.ts_monitor.Text = "实时监控";
			this.ts_monitor.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip_tool_ItemClicked);
			this.ts_monitor.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStrip_tool_Paint);
			this.ts_monitor.MouseClick += new System.Windows.Forms.MouseEventHandler(this.toolStrip_tool_MouseClick);
			this.ts_monitor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStrip_tool_MouseDown);
			// 
			// tsb_quote_card
			// 
			this.tsb_quote_card.Image = ((System.Drawing.Image)(resources.GetObject("tsb_quote_card.Image")));
			this.tsb_quote_card.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_quote_card.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
			this.tsb_quote_card.Name = "tsb_quote_card";
			this.tsb_quote_card.Size = new System.Drawing.Size(72, 27);
			this.tsb_quote_card.Tag = "QuoteListForm";
			this.tsb_quote_card.Text = "报价牌";
			// 
			// tsb_online
			// 
			this.tsb_online.Image = ((System.Drawing.Image)(resources.GetObject("tsb_online.Image")));
			this.tsb_online.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_online.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.tsb_online.Name = "tsb_online";
			this.tsb_online.Size = new System.Drawing.Size(84, 27);
			this.tsb_online.Tag = "OnLineAccountForm";
			this.tsb_online.Text = "在线监控";
			// 
			// tsb_customer_funds
			// 
			this.tsb_customer_funds.Image = ((System.Drawing.Image)(resources.GetObject("tsb_customer_funds.Image")));
			this.tsb_customer_funds.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_customer_funds.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.tsb_customer_funds.Name = "tsb_customer_funds";
			this.tsb_customer_funds.Size = new System.Drawing.Size(108, 27);
			this.tsb_customer_funds.Tag = "CustomerFundsForm";
			this.tsb_customer_funds.Text = "客户资金监控";
			// 
			// tsb_Schedule_monitor
			// 
			this.tsb_Schedule_monitor.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Schedule_monitor.Image")));
			this.tsb_Schedule_monitor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_Schedule_monitor.Name = "tsb_Schedule_monitor";
			this.tsb_Schedule_monitor.Size = new System.Drawing.Size(96, 27);
			this.tsb_Schedule_monitor.Tag = "ScheduleTotalForm";
			this.tsb_Schedule_monitor.Text = "排期单监控";
			this.tsb_Schedule_monitor.Visible = false;
			// 
			// tsb_InOutStorage_Monitor
			// 
			this.tsb_InOutStorage_Monitor.Image = ((System.Drawing.Image)(resources.GetObject("tsb_InOutStorage_Monitor.Image")));
			this.tsb_InOutStorage_Monitor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_InOutStorage_Monitor.Name = "tsb_InOutStorage_Monitor";
			this.tsb_InOutStorage_Monitor.Size = new System.Drawing.Size(120, 27);
			this.tsb_InOutStorage_Monitor.Tag = "WaitInOutStorageForm";
			this.tsb_InOutStorage_Monitor.Text = "待出入库单监控";
			this.tsb_InOutStorage_Monitor.Visible = false;
			// 
			// tsb_modify_pw
			// 
			this.tsb_modify_pw.Image = ((System.Drawing.Image)(resources.GetObject("tsb_modify_pw.Image")));
			this.tsb_modify_pw.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_modify_pw.Name = "tsb_modify_pw";
			this.tsb_modify_pw.Size = new System.Drawing.Size(84, 27);
			this.tsb_modify_pw.Tag = "MarketForm";
			this.tsb_modify_pw.Text = "修改密码";
			// 
			// tsb_about
			// 
			this.tsb_about.Image = ((System.Drawing.Image)(resources.GetObject("tsb_about.Image")));
			this.tsb_about.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsb_about.Name = "tsb_about";
			this.tsb_about.Size = new System.Drawing.Size(84, 27);
			this.tsb_about.Tag = "AboutForm";
			this.tsb_about.Text = "联系我们";
			this.tsb_about.Visible = false;
			// 
			// menu_notify
			// 
			this.menu_notify.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuitem_close});
			this.menu_notify.Name = "menu_view";
			this.menu_notify.Size = new System.Drawing.Size(101, 26);
			this.menu_notify.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menu_notify_ItemClicked);
			// 
			// menuitem_close
			// 
			this.menuitem_close.Name = "menuitem_close";
			this.menuitem_close.Size = new System.Drawing.Size(100, 22);
			this.menuitem_close.Text = "退出";
			// 
			// cms_service
			// 
			this.cms_service.Name = "cms_server";
			this.cms_service.Size = new System.Drawing.Size(61, 4);
			this.cms_service.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cms_service_ItemClicked);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(991, 700);
			this.Controls.Add(this.pb_help);
			this.Controls.Add(this.ts_monitor);
			this.Controls.Add(this.panel_status);
			this.Controls.Add(this.dockPanel_main);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(991, 700);
			this.Name = "MainForm";
			this.Opacity = 0D;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "示例现货订单挂牌排期系统-结算会员风控";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Controls.SetChildIndex(this.dockPanel_main, 0);
			this.Controls.SetChildIndex(this.panel_status, 0);
			this.Controls.SetChildIndex(this.ts_monitor, 0);
			this.Controls.SetChildIndex(this.pb_help, 0);
			this.ts_status.ResumeLayout(false);
			this.ts_status.PerformLayout();
			this.panel_status.ResumeLayout(false);
			this.panel_status.PerformLayout();
			this.ts_status1.ResumeLayout(false);
			this.ts_status1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_help)).EndInit();
			this.ts_monitor.ResumeLayout(false);
			this.ts_monitor.PerformLayout();
			this.menu_notify.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
