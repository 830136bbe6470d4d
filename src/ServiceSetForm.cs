/*
 * Shows the configured services and the links of the chosen service in two grids, and writes each
 * choice back through MyServiceXml as soon as a row is clicked. Load styles both grids, fills the
 * service grid and then the link grid, and fades the form in with the timer. Both grids are
 * rebuilt from GlobalInfo.g_dirServices after any add, edit or delete made in the child forms. The
 * speed test queues one thread-pool job per link of the chosen service, and each job posts its
 * result back to the UI thread with BeginInvoke. m_htTestSpeed counts the jobs still running, and
 * the panel is re-enabled once it is empty. Confirm raises m_AppEvent before closing; Close does
 * not raise it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using System.Threading;



namespace MemberRiskClient
{
    public partial class ServiceSetForm : HolyskyComm.tool.HSVistaForm, IFormSetting
    {
        public delegate void ApplicationData();
        /// <summary>
        /// Raised only by b_save_Click, just before the form closes, so subscribers hear nothing
        /// when the form is closed with the close button or Esc.
        /// </summary>
        public event ApplicationData m_AppEvent;

        /// <summary>
        /// Lets a thread-pool job hand its MyTestSpeedResult to TestSpeed_Callback on the UI thread
        /// through BeginInvoke.
        /// </summary>
        private delegate void CallbackTestSpeed(MyTestSpeedResult result);


        private bool m_IsUpdateIpView = true;

        /// <summary>
        /// Sets how many connect rounds TestSpeed makes for each link. A round adds one timing in
        /// Http mode and two timings in any other mode, so a non-Http link with this value at 1 is
        /// averaged over two timings.
        /// </summary>
        private int m_iTestSpeedcount = 1;
        /// <summary>
        /// Keyed by link id, it holds the links whose speed result has not come back yet.
        /// Hashtable.Add throws on a key that is already present, and the test button sits inside
        /// p_main, which stays disabled until every entry has been removed.
        /// </summary>
        private Hashtable m_htTestSpeed = new Hashtable();

    
        public ServiceSetForm()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Style is applied before the rows are added. Services are loaded before links because
        /// InitServicesView may select a service, and InitLinksView reads that service's m_bSelect
        /// flag.
        /// </summary>
        private void ServiceSetForm_Load(object sender, EventArgs e)
        {
            SetLanguage();
            SetFormStyle();
            InitServicesView();
            InitLinksView();

            // The form starts fully transparent, and timer_Tick fades it in. The first tick comes
            // after 100 ms.
            this.Opacity = 0;
            timer.Interval = 100;
            timer.Start();
        }


        #region IFormSetting 成员

        public void SetLanguage()
        {
        }

        public void SetFormStyle()
        {
            this.SetMinMaxHide();
            this.Icon = Program.g_Picture.GetIcon("mainicon");
            this.VistaBackColor = GlobalInfo.g_cVistaFormColor;

            SetGridViewStytle(dataGridView_service);
            SetGridViewStytle(dataGridView_link);
        }

        /// <summary>
        /// Some of these settings override the designer's values. The background goes from White to
        /// WhiteSmoke, and the selection colour goes from InactiveBorder to GradientActiveCaption.
        /// The service grid's header height mode also changes from AutoSize to DisableResizing.
        /// </summary>
        private void SetGridViewStytle(DataGridView view)
        {
            view.BackgroundColor = Color.WhiteSmoke;
            view.AlternatingRowsDefaultCellStyle.BackColor = SystemColors.Menu;
            view.GridColor = Color.White;
            view.RowsDefaultCellStyle.BackColor = Color.WhiteSmoke;
            //设置选中行
            view.RowsDefaultCellStyle.SelectionBackColor = SystemColors.GradientActiveCaption;
            view.RowsDefaultCellStyle.SelectionForeColor = Color.Black;
            // The row font comes from the global account settings, not from the designer's style.
            view.RowsDefaultCellStyle.Font = GlobalInfo.g_oAccountLocalSystemInfo.m_fGridViewDefaultCellFont;

            view.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            view.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            view.CellBorderStyle = DataGridViewCellBorderStyle.Single;

            view.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

        }


        #endregion


        /// <summary>
        /// Rebuilds the service grid in the enumeration order of g_dirServices and highlights each
        /// service whose m_bSelect is set. When no service is flagged, it behaves as if the first
        /// row were clicked, which stores that service as the choice and loads its links.
        /// </summary>
        private void InitServicesView()
        {
            try
            {
                bool bHasSelect = false;
                // The grid is cleared first, so the repeated calls made after add, edit and delete
                // never duplicate rows.
                dataGridView_service.Rows.Clear();

                foreach (long lServiceId in GlobalInfo.g_dirServices.Keys)
                {
                    MyService service = GlobalInfo.g_dirServices[lServiceId];
                    // The mode column shows text only, and there are two labels: one for Http
                    // and one for every other mode.
                    if (service.m_enRunModeType == enServiceRunMode.Http)
                        dataGridView_service.Rows.Add(service.m_bSelect, service.m_szName, lServiceId, "普通模式");
                    else
                        dataGridView_service.Rows.Add(service.m_bSelect, service.m_szName, lServiceId, "安全模式");

                    if (service.m_bSelect)
                    {
                        bHasSelect = true;
                        dataGridView_service.Rows[dataGridView_service.RowCount - 1].Selected = true;
                    }
                }
                if (bHasSelect == false)
                {
                    if (dataGridView_service.RowCount > 0)
                    {
                        // The column index 1 (the name column) is never used, because
                        // dataGridView_service_CellClick only reads RowIndex.
                        dataGridView_service_CellClick(this, new DataGridViewCellEventArgs(1, 0));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and the grid is left with whatever rows had been added
                // before it.
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Opens ServiceNameForm without a ServiceId, placed 10 px to the right of this form. When
        /// that form raises its event, both grids are rebuilt.
        /// </summary>
        private void b_service_add_Click(object sender, EventArgs e)
        {
            ServiceNameForm form = new ServiceNameForm();
            form.m_AppEvent += new ServiceNameForm.ApplicationData(oServiceNameForm_m_AppEvent);
            form.Location = new Point(this.Location.X + this.Width + 10, this.Location.Y + 35);
            form.ShowDialog(this);
        }

        /// <summary>
        /// The isnew flag is ignored. The link grid is rebuilt too, because a changed or new
        /// service can change which service is flagged as chosen.
        /// </summary>
        void oServiceNameForm_m_AppEvent(bool isnew)
        {
            InitServicesView();

            InitLinksView();
        }

        /// <summary>
        /// Does nothing unless a service row is selected. The chosen id is read from the hidden
        /// col_service_id column and passed to ServiceNameForm for editing.
        /// </summary>
        private void b_service_edit_Click(object sender, EventArgs e)
        {
            if (dataGridView_service.SelectedRows.Count > 0)
            {
                ServiceNameForm form = new ServiceNameForm();
                form.ServiceId = Convert.ToInt64(dataGridView_service.SelectedRows[0].Cells["col_service_id"].Value);
                form.m_AppEvent += new ServiceNameForm.ApplicationData(oServiceNameForm_m_AppEvent);
                form.Location = new Point(this.Location.X + this.Width + 10, this.Location.Y + 50);
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Asks for confirmation first. If no service row is selected, an empty id is passed to
        /// DeleteService. The grids are rebuilt only when DeleteService returns true.
        /// </summary>
        private void b_service_delete_Click(object sender, EventArgs e)
        {
            DialogResult res = HolyskyComm.tool.HSMessageBox.Instance().ShowDialog("你确定要删除此项?");
            if (res == DialogResult.OK)
            {
                string sServiceId = "";
                if (dataGridView_service.SelectedRows.Count > 0)
                {
                    sServiceId = dataGridView_service.SelectedRows[0].Cells["col_service_id"].Value.ToString();
                }

                if (MyServiceXml.Instance().DeleteService(sServiceId))
                {
                    InitServicesView();
                    InitLinksView();
                }
            }
        }

        /// <summary>
        /// A new link always belongs to the currently selected service, so nothing happens while
        /// the service grid has no selected row.
        /// </summary>
        private void b_link_add_Click(object sender, EventArgs e)
        {
            if (dataGridView_service.SelectedRows.Count > 0)
            {
                long lServiceId = Convert.ToInt64(dataGridView_service.SelectedRows[0].Cells["col_service_id"].Value);

                ServiceLinkSetForm form = new ServiceLinkSetForm();
                form.ServiceId = lServiceId;
                form.m_AppEvent += new ServiceLinkSetForm.ApplicationData(oServiceLinkSetForm_m_AppEvent);
                form.Location = new Point(this.Location.X + this.Width + 10, this.Location.Y + 250);
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// Only the link grid is rebuilt, because a link change leaves the service list as it was.
        /// </summary>
        void oServiceLinkSetForm_m_AppEvent(bool isnew)
        {
            InitLinksView();
        }

        /// <summary>
        /// Both a service row and a link row must be selected. The two ids are read from their
        /// hidden columns and passed to ServiceLinkSetForm for editing.
        /// </summary>
        private void b_link_edit_Click(object sender, EventArgs e)
        {
            if (dataGridView_service.SelectedRows.Count > 0)
            {
                long lServiceId = Convert.ToInt64(dataGridView_service.SelectedRows[0].Cells["col_service_id"].Value);

                if (dataGridView_link.SelectedRows.Count > 0)
                {
                    long lLinkId = Convert.ToInt64(dataGridView_link.SelectedRows[0].Cells["col_link_id"].Value);

                    ServiceLinkSetForm form = new ServiceLinkSetForm();
                    form.ServiceId = lServiceId;
                    form.LinkId = lLinkId;
                    form.m_AppEvent += new ServiceLinkSetForm.ApplicationData(oServiceLinkSetForm_m_AppEvent);
                    form.Location = new Point(this.Location.X + this.Width + 10, this.Location.Y + 250);
                    form.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Asks for confirmation first. A missing selection in either grid becomes an empty id for
        /// DeleteLink. The link grid is rebuilt only when DeleteLink returns true.
        /// </summary>
        private void b_link_delete_Click(object sender, EventArgs e)
        {
            DialogResult res = HolyskyComm.tool.HSMessageBox.Instance().ShowDialog("你确定要删除此项?");
            if (res == DialogResult.OK)
            {
                string sServiceId = "";
                if (dataGridView_service.SelectedRows.Count > 0)
                {
                    sServiceId = dataGridView_service.SelectedRows[0].Cells["col_service_id"].Value.ToString();
                }
                string sLinkId = "";
                if (dataGridView_link.SelectedRows.Count > 0)
                {
                    sLinkId = dataGridView_link.SelectedRows[0].Cells["col_link_id"].Value.ToString();
                }

                if (MyServiceXml.Instance().DeleteLink(sServiceId, sLinkId))
                {
                    InitLinksView();
                }
            }
        }

        /// <summary>
        /// Lists the links of the first service with m_bSelect set, in enumeration order. Unlike
        /// InitServicesView this has no try/catch, so an exception here reaches the caller, for
        /// example the catch in dataGridView_service_CellClick.
        /// </summary>
        private void InitLinksView()
        {
            bool bHasSelect = false;
            dataGridView_link.Rows.Clear();

            MyService oService = null;
            MyServiceLink oLink = null;
            foreach (long lServiceId in GlobalInfo.g_dirServices.Keys)
            {
                oService = GlobalInfo.g_dirServices[lServiceId];
                if (oService.m_bSelect)
                {
                    foreach (long lLinkId in oService.m_dirLinks.Keys)
                    {
                        oLink = oService.m_dirLinks[lLinkId];
                        // The values must follow the designer's column order: check, name,
                        // address, port, safe port, id, response, speed. The address column shows
                        // m_szUrlAlia, while TestSpeed connects to m_szUrl. The last two cells
                        // stay blank until a speed test fills them.
                        dataGridView_link.Rows.Add(oLink.m_bSelect, oLink.m_szName, oLink.m_szUrlAlia, oLink.m_iPort, oLink.m_iSafePort, oLink.m_lId, "", "");

                        if (oLink.m_bSelect)
                        {
                            bHasSelect = true;
                            dataGridView_link.Rows[dataGridView_link.RowCount - 1].Selected = true;
                        }
                    }
                    // Only one service's links are listed, which matches the single flagged
                    // service that b_speedtest_Click tests.
                    break;
                }
            }

            if (bHasSelect == false)
            {
                if (dataGridView_link.RowCount > 0)
                {
                    // With no flagged link, the first row is treated as clicked, so that link is
                    // stored as the choice.
                    dataGridView_link_CellClick(this, new DataGridViewCellEventArgs(1, 0));
                }
            }
        }

        /// <summary>
        /// Opens the same edit form as b_service_edit_Click, for the selected row rather than the
        /// clicked cell.
        /// </summary>
        private void dataGridView_service_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridView_service.SelectedRows.Count > 0)
            {
                ServiceNameForm form = new ServiceNameForm();
                form.ServiceId = Convert.ToInt64(dataGridView_service.SelectedRows[0].Cells["col_service_id"].Value);
                form.m_AppEvent += new ServiceNameForm.ApplicationData(oServiceNameForm_m_AppEvent);
                form.Location = new Point(this.Location.X + this.Width + 10, this.Location.Y + 50);
                form.ShowDialog(this);
            }
        }

        private void dataGridView_link_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }


        /// <summary>
        /// The service and link choices were already passed to MyServiceXml when the rows were
        /// clicked, so this only notifies subscribers and closes.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            if (m_AppEvent != null)
            {
                m_AppEvent();
            }

            this.Close();
        }

        /// <summary>
        /// b_cancle is also the form's CancelButton, so Esc reaches this same Close.
        /// </summary>
        private void b_cancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Draws a 1-based row number, centred in the row header, which is RowHeadersWidth wide (30
        /// px here). RowIndex 0 is drawn as "1".
        /// </summary>
        private void dataGridView_service_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                DataGridView view = sender as DataGridView;
                if (view != null)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        sf.FormatFlags = StringFormatFlags.NoWrap;
                        // Mono hands RowPostPaint an empty inherited style, so the grid's own font stands in.
                        e.Graphics.DrawString((e.RowIndex + 1).ToString(), e.InheritedRowStyle.Font ?? view.Font, new SolidBrush(Color.Black), new System.Drawing.Rectangle(e.RowBounds.X, e.RowBounds.Y, view.RowHeadersWidth, e.RowBounds.Height), sf);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Works the same way as dataGridView_service_RowPostPaint, for the link grid.
        /// </summary>
        private void dataGridView_link_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                DataGridView view = sender as DataGridView;
                if (view != null)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        sf.FormatFlags = StringFormatFlags.NoWrap;

                        // Mono hands RowPostPaint an empty inherited style, so the grid's own font stands in.
                        e.Graphics.DrawString((e.RowIndex + 1).ToString(), e.InheritedRowStyle.Font ?? view.Font, new SolidBrush(Color.Black), new System.Drawing.Rectangle(e.RowBounds.X, e.RowBounds.Y, view.RowHeadersWidth, e.RowBounds.Height), sf);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Runs on a user click and also from InitServicesView with row 0. The grid changes only
        /// when UpdateServiceCheck returns true. A header click gives RowIndex -1, so Rows[-1]
        /// throws inside the try and the exception is only logged.
        /// </summary>
        private void dataGridView_service_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                string sServiceId = dataGridView_service.Rows[e.RowIndex].Cells["col_service_id"].Value.ToString();
                if (MyServiceXml.Instance().UpdateServiceCheck(sServiceId))
                {
                    // Clears every check box and then sets only the clicked row's, so exactly one
                    // service shows as chosen, and its links are reloaded.
                    foreach (DataGridViewRow row in dataGridView_service.Rows)
                    {
                        row.Cells["col_service_check"].Value = false;
                        if (row.Index == e.RowIndex)
                        {
                            row.Cells["col_service_check"].Value = true;
                            row.Selected = true;
                        }
                    }
                    InitLinksView();
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// The link is stored against the selected service row. If no service row is selected, an
        /// empty service id is passed to UpdateLinkCheck.
        /// </summary>
        private void dataGridView_link_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                string sServiceId = "";
                if (dataGridView_service.SelectedRows.Count > 0)
                {
                    sServiceId = dataGridView_service.SelectedRows[0].Cells["col_service_id"].Value.ToString();
                }
                string sLinkId = dataGridView_link.Rows[e.RowIndex].Cells["col_link_id"].Value.ToString();
                if (MyServiceXml.Instance().UpdateLinkCheck(sServiceId, sLinkId))
                {
                    // Leaves exactly one link checked, matching the choice just stored.
                    foreach (DataGridViewRow row in dataGridView_link.Rows)
                    {
                        row.Cells["col_link_check"].Value = false;
                        if (row.Index == e.RowIndex)
                        {
                            row.Cells["col_link_check"].Value = true;
                        }
                    }
                    MyServiceXml.Instance().LoadSeverce();
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Fade-in: 0 becomes 0.5 on the first tick and the interval drops to 10 ms. Each later
        /// tick adds 0.1 (0.6, 0.7 and so on) until the last branch pins the value at exactly 1.0,
        /// stops the timer and resets the interval.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (this.Opacity < 0.5)
            {
                this.Opacity += 0.5;
                timer.Interval = 10;
            }
            else if (this.Opacity < 1.0)
            {
                this.Opacity += 0.1;
            }
            else
            {
                this.Opacity = 1.0;
                timer.Stop();
                timer.Interval = 1000;
            }
        }

        /// <summary>
        /// Marks every link row as being tested and clears its speed text. The panel is disabled
        /// inside the row loop, so an empty link grid leaves it enabled, and in that case no
        /// callback would come to re-enable it.
        /// </summary>
        private void b_speedtest_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in dataGridView_link.Rows)
                {
                    row.Cells["col_link_timespan"].Value = "正在测速";
                    row.Cells["col_link_info"].Value = "";
                    p_main.Enabled = false;
                }
                foreach (long lServiceId in GlobalInfo.g_dirServices.Keys)
                {
                    MyService service = GlobalInfo.g_dirServices[lServiceId];
                    if (service.m_bSelect)
                    {
                        foreach (long lLinkId in service.m_dirLinks.Keys)
                        {
                            // Each link is registered before its job is queued, so
                            // TestSpeed_Callback always finds the entry it removes.
                            m_htTestSpeed.Add(lLinkId, service.m_dirLinks[lLinkId]);

                            MyTestSpeed test = new MyTestSpeed();
                            test.m_enServiceRunMode = service.m_enRunModeType;
                            // Each job gets the run mode of its service, which decides whether one
                            // port or two are tried.
                            test.m_oServiceLink = service.m_dirLinks[lLinkId] as MyServiceLink;
                            ThreadPool.QueueUserWorkItem(new WaitCallback(TestSpeed_Link), test);
                        }
                        // Only the first flagged service is tested, the same one whose links
                        // InitLinksView shows.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The panel is re-enabled on failure, but any links already added to m_htTestSpeed
                // stay there.
                Program.g_HSLog.Write(ex);
                p_main.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. m_bIsSuccess and m_lTimeSpan are set only on success;
        /// otherwise the result is posted as it was constructed. The finally block posts the result
        /// even after an exception, so the UI thread can still remove the link from m_htTestSpeed.
        /// </summary>
        private void TestSpeed_Link(object state)
        {
            MyTestSpeedResult result = new MyTestSpeedResult();
            try
            {
                MyTestSpeed test = state as MyTestSpeed;
                if (test != null)
                {
                    result.m_lLinkId = test.m_oServiceLink.m_lId;

                    long lTimeSpan = 0;
                    if (TestSpeed(test.m_enServiceRunMode, test.m_oServiceLink, out lTimeSpan))
                    {
                        result.m_bIsSuccess = true;
                        result.m_lTimeSpan = lTimeSpan;
                    }
                }

            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            finally
            {
                try
                {
                    // BeginInvoke needs a window handle. Once the form is closed and the handle is
                    // gone, the result is dropped.
                    if (this.IsHandleCreated == true)
                    {
                        CallbackTestSpeed b = new CallbackTestSpeed(TestSpeed_Callback);
                        this.BeginInvoke(b, new object[] { result });
                    }
                }
                catch (Exception ex)
                {
                    Program.g_HSLog.Write(ex);
                }

            }
        }



        /// <summary>
        /// Times TCP connects for m_iTestSpeedcount rounds. Http mode connects to m_iPort only.
        /// Other modes try m_iSafePort and then m_iPort, and a round succeeds only when both
        /// connect. The duration of a failed attempt is also kept in listtimespan. bConnect is
        /// never reset, so one good round makes the whole test succeed.
        /// </summary>
        private bool TestSpeed(enServiceRunMode runmode, MyServiceLink link, out long timespan)
        {
            bool bResult = false;
            timespan = 0;

            try
            {
                System.Collections.ArrayList listtimespan = new System.Collections.ArrayList();
                bool bConnect = false;
                for (int i = 0; i < m_iTestSpeedcount; i++)
                {
                    if (runmode == enServiceRunMode.Http)
                    {
                        System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient();
                        // The time is measured with DateTime.Now around the blocking Connect call,
                        // so the value includes name resolution as well as the handshake.
                        DateTime start = DateTime.Now;
                        try
                        {
                            client.Connect(link.m_szUrl, link.m_iPort);
                            TimeSpan ts = DateTime.Now - start;
                            bConnect = true;
                            listtimespan.Add((int)ts.TotalMilliseconds);
                        }
                        catch (Exception)
                        {
                            TimeSpan ts = DateTime.Now - start;
                            listtimespan.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                // When the connect failed, GetStream throws because the socket is
                                // not connected, and that exception is logged here.
                                client.GetStream().Close();
                            }
                            catch (Exception ex)
                            {
                                Program.g_HSLog.Write(ex);
                            }
                            try
                            {
                                client.Close();
                            }
                            catch (Exception ex)
                            {
                                Program.g_HSLog.Write(ex);
                            }
                        }
                    }
                    else
                    {
                        bool bSafe = false;
                        bool bNormal = false;

                        System.Net.Sockets.TcpClient clientsafe = new System.Net.Sockets.TcpClient();
                        DateTime startsafe = DateTime.Now;
                        try
                        {
                            clientsafe.Connect(link.m_szUrl, link.m_iSafePort);
                            TimeSpan ts = DateTime.Now - startsafe;
                            bSafe = true;
                            listtimespan.Add((int)ts.TotalMilliseconds);
                        }
                        catch
                        {
                            TimeSpan ts = DateTime.Now - startsafe;
                            listtimespan.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                clientsafe.GetStream().Close();
                            }
                            catch (Exception ex)
                            {
                                Program.g_HSLog.Write(ex);
                            }
                            try
                            {
                                clientsafe.Close();
                            }
                            catch (Exception ex)
                            {
                                Program.g_HSLog.Write(ex);
                            }
                        }

                        System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient();
                        DateTime start = DateTime.Now;
                        try
                        {
                            client.Connect(link.m_szUrl, link.m_iPort);
                            TimeSpan ts = DateTime.Now - start;
                            bNormal = true;
                            listtimespan.Add((int)ts.TotalMilliseconds);
                        }
                        catch
                        {
                            TimeSpan ts = DateTime.Now - start;
                            listtimespan.Add((int)ts.TotalMilliseconds);
                        }
                        finally
                        {
                            try
                            {
                                client.GetStream().Close();
                            }
                            catch (Exception ex)
                            {
                                Program.g_HSLog.Write(ex);
                            }
                            try
                            {
                                client.Close();
                            }
                            catch (Exception ex)
                            {
                                Program.g_HSLog.Write(ex);
                            }
                        }

                        // In the non-Http modes, a link counts as reachable only when both ports
                        // accepted a connection in this round.
                        if (bSafe && bNormal)
                        {
                            bConnect = true;
                        }
                    }
                }

                // A failed test leaves timespan at 0 and returns false.
                if (bConnect)
                {
                    long lac = 0;
                    foreach (int i in listtimespan)
                    {
                        lac = lac + i;
                    }

                    // Integer division truncates: a safe-port timing of 30 ms and a normal-port
                    // timing of 45 ms average to 75 / 2 = 37.
                    if (listtimespan.Count == 0)
                        lac = 0;
                    else
                        lac = lac / listtimespan.Count;

                    timespan = lac;
                }
                bResult = bConnect;
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. It finds the row by link id and writes the
        /// average with an "ms" suffix, followed by one of five ratings: up to 40, 80, 120 or 160
        /// ms, or slower. For example, 95 ms falls in the third rating. If the grid was rebuilt and
        /// the id is gone, no row is written.
        /// </summary>
        private void TestSpeed_Callback(MyTestSpeedResult result)
        {
            try
            {
                if (result != null)
                {
                    foreach (DataGridViewRow row in dataGridView_link.Rows)
                    {
                        long lLinkId = Convert.ToInt64(row.Cells["col_link_id"].Value);
                        if (lLinkId == result.m_lLinkId)
                        {

                            if (result.m_bIsSuccess)
                            {
                                row.Cells["col_link_timespan"].Value = result.m_lTimeSpan + "ms";
                                if (result.m_lTimeSpan <= 40)
                                    row.Cells["col_link_info"].Value = "快";
                                else if (result.m_lTimeSpan <= 80)
                                    row.Cells["col_link_info"].Value = "较快";
                                else if (result.m_lTimeSpan <= 120)
                                    row.Cells["col_link_info"].Value = "中等";
                                else if (result.m_lTimeSpan <= 160)
                                    row.Cells["col_link_info"].Value = "较慢";
                                else
                                    row.Cells["col_link_info"].Value = "慢";
                            }
                            else
                            {
                                row.Cells["col_link_timespan"].Value = "失败";
                                row.Cells["col_link_info"].Value = "";
                            }
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
            finally
            {
                // The finally block releases the link whether or not a row was found, and the
                // panel is re-enabled only once the last pending link has reported.
                if (m_htTestSpeed.ContainsKey(result.m_lLinkId))
                {
                    m_htTestSpeed.Remove(result.m_lLinkId);
                }
                if (m_htTestSpeed.Count <= 0)
                {
                    p_main.Enabled = true;
                }
            }
        }

    }

}
