/*
 * Shows a dialog that sends a scheduling request for one preselected contract and waits for the
 * reply without blocking the window. The constructor only stores the contract, the maximum
 * quantity and the storage id. OnLoad connects a private message client and then fills the locked
 * contract combo and the quantity and price limits. Submitting validates the form, sends message
 * 19003 to the business service and starts a one-second timer that counts pb_status up to
 * m_CommitWaitTime. A 19003 reply, passed onto the UI thread, or the timer reaching its maximum
 * ends the wait; only a Response reply closes the dialog with OK.
 */
namespace MemberRiskClient
{

    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using HolyskyComm.library;
    using HolyskyComm.message;

    public partial class ScheduleApplyForm : Form, IFormSetting, IMessageDeal
    {

        #region 变量

        /// <summary>
        /// Each dialog owns its own client: it is connected in OnLoad and disposed in OnClosed.
        /// </summary>
        HSMessageClient m_oMessageClient = new HSMessageClient();

        /// <summary>
        /// Filled in OnLoad and sent as the request's Sender.
        /// </summary>
        string m_szIdentity = string.Empty;

        /// <summary>
        /// Becomes pb_status.Maximum, so with the 1000 ms interval and Step 1 the wait lasts about
        /// two minutes before timing out.
        /// </summary>
        int m_CommitWaitTime = 120;

        #endregion

        #region 私有

        private ContractInfo m_selectedContract;
        /// <summary>
        /// Serves as both the upper bound and the starting value of the quantity box.
        /// </summary>
        private decimal m_maxScheduleNo;
        /// <summary>
        /// Sent unchanged as Schedule_req_ioid.
        /// </summary>
        private Int64 m_waitInOutStorageId;

        #endregion

        #region 自定义加载

        /// <summary>
        /// Only stores the arguments; nothing that depends on them runs until OnLoad.
        /// </summary>
        public ScheduleApplyForm(ContractInfo selectedcontract, decimal maxscheduleno, Int64 waitinoutstorageid)
        {
            InitializeComponent();
            this.m_selectedContract = selectedcontract;
            this.m_maxScheduleNo = maxscheduleno;
            this.m_waitInOutStorageId = waitinoutstorageid;
        }

        #endregion

        #region 初始化

        /// <summary>
        /// Maps every global contract id to its name and binds the map through a BindingSource,
        /// with Key as the value member so SelectedValue can be set to an id. Dictionary.Add throws
        /// if the global list holds the same id twice.
        /// </summary>
        private void InitContract(Int64 selectedctid)
        {
            if (GlobalInfo.g_oContractList.Count > 0)
            {

                Dictionary<Int64, string> contractList = new Dictionary<Int64, string>();
                foreach (ContractInfo cont in GlobalInfo.g_oContractList)
                {
                    contractList.Add(cont.m_lId, cont.m_szName);
                }
                BindingSource contractSource = new BindingSource();
                contractSource.DataSource = contractList;
                this.cbb_contract.DisplayMember = "Value";
                this.cbb_contract.ValueMember = "Key";
                this.cbb_contract.DataSource = contractSource;
                if (contractList != null && contractList.Count > 0)
                {
                    this.cbb_contract.SelectedValue = selectedctid;
                }
            }
            else
            {
                // With no contracts the combo stays empty, so SelectedValue is null and
                // VailidateForm blocks submission.
                this.cbb_contract.Items.Clear();
            }
            // The combo is always disabled, so only the contract passed to the constructor can be
            // used.
            cbb_contract.Enabled = false;

        }

        /// <summary>
        /// Quantity runs from the contract's minimum up to m_maxScheduleNo and starts at the
        /// maximum. Price starts at zero, so the user must enter a positive price before validation
        /// passes.
        /// </summary>
        private void InitQty()
        {
            this.nud_qty.Minimum = this.m_selectedContract.m_cCParameterQty.m_dbMinQty;
            this.nud_qty.Maximum = this.m_maxScheduleNo;
            this.nud_qty.Increment = this.m_selectedContract.m_dbStepUnit;
            this.nud_qty.Value = this.m_maxScheduleNo;
            this.nud_qty.DecimalPlaces = this.m_selectedContract.QtyDecimalPlaces();
            this.nud_price.DecimalPlaces = this.m_selectedContract.m_iScale;
            this.nud_price.Increment = this.m_selectedContract.GetFactor_Narrow();
            // Replaces the designer's 100000 upper limit on the price box.
            this.nud_price.Maximum = decimal.MaxValue;
            this.nud_price.Minimum = decimal.Zero;
            this.nud_price.Value = decimal.Zero;
            // For example, a minimum of 1 and a maximum of 50 give "范围[1-50]".
            this.l_qty_desc.Text = string.Format("范围[{0}-{1}]", this.nud_qty.Minimum, this.m_maxScheduleNo);
        }

        private Dictionary<string, object> GetSubmitContent()
        {
            // Quantity and price are read at call time, after b_submit_Click has called CommitText
            // on both boxes.
            Dictionary<string, object> Content = new Dictionary<string, object>();
            Content.Add(MyKeys.Schedule_req_did, GlobalInfo.g_oLoginInfo.m_oTraderInfo.m_lDid);
            Content.Add(MyKeys.Schedule_req_ioid, this.m_waitInOutStorageId);
            Content.Add(MyKeys.Schedule_req_qty, this.nud_qty.Value);
            Content.Add(MyKeys.Schedule_req_fee, this.nud_price.Value);
            //商户申请
            Content.Add(MyKeys.Schedule_req_type, 2);
            return Content;
        }

        /// <summary>
        /// 验证
        /// </summary>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        private bool VailidateForm(out string errorMsg)
        {
            // The checks run in order: contract, then quantity, then price. The first one that
            // fails focuses its control, sets errorMsg and returns false.
            errorMsg = string.Empty;
            if (cbb_contract.SelectedValue==null)
            {
                cbb_contract.Focus();
                errorMsg = "必须要选择商品！";
                return false;
            }
            if (this.nud_qty.Value<=0)
            {
                nud_qty.Focus();
                errorMsg = "排期数量必须大于0！";
                return false;
            }
            if (this.nud_price.Value <=0)
            {
                nud_price.Focus();
                errorMsg = "排期价格必须大于0！";
                return false;
            }
            return true;
        }

        #endregion
        
        #region 重写

        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, then the message client is connected before the controls
            // are filled.
            base.OnLoad(e);
            this.SetLanguage();
            this.SetFormStyle();
            this.pb_status.Maximum = this.m_CommitWaitTime;

            // Reading Handle makes sure the window handle exists, so the identity differs between
            // open dialogs.
            m_szIdentity = this.ToString() + '_' + this.Handle;
            m_oMessageClient.Identity = m_szIdentity;
            m_oMessageClient.MessageReceived += Message_MessageReceived;
            m_oMessageClient.Connect(HSMessageServer.ServerSite);

            this.InitContract(this.m_selectedContract.m_lId);
            this.InitQty();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (m_oMessageClient != null)
            {
                m_oMessageClient.Dispose();
            }
        }

        #endregion

        #region 实现接口 IFormSetting

        public void SetLanguage()
        {

        }

        public void SetFormStyle()
        {
            // Double-buffered user painting.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            Icon = Program.g_Picture.GetIcon("fico_fundsflow");
        }

        #endregion

        #region 实现接口IMessageDeal

        /// <summary>
        /// Called by the message client. The reply is posted to the UI thread with BeginInvoke, it
        /// is dropped if the window handle doesn't exist yet, and any exception is only logged.
        /// </summary>
        public void Message_MessageReceived(object sender, MessageEventArgs e)
        {
            try
            {
                HSMessageStruct message = e.Message.Annex as HSMessageStruct;
                GlobalInfo.Del_MessageResponse msgResponse = new GlobalInfo.Del_MessageResponse(this.MsgResponse);
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(msgResponse, message);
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
                string reason;
                // Only message 19003 is handled; any other id is ignored.
                switch (msg.MsgId)
                {
                    case 19003:
                        // Stopping the timer first keeps a later tick from replacing the result
                        // text with the timeout notice.
                        this.timer.Stop();
                        this.ntLoadingCircle_submit.Active = false;
                        this.ntLoadingCircle_submit.Visible = false;
                        this.pb_status.Visible = false;
                        this.l_errnotice.Visible = true;
                        this.b_submit.Enabled = true;
                        this.l_errnotice.Text = "";
                        // Only Response counts as success. Any other reply type is shown as a
                        // failure, with the reason only when Content is an ErrMsg.
                        if (msg.MsgType == enHSMessageType.Response)
                        {
                            this.l_errnotice.Text = "提交排期申请成功!";
                            MessageBox.Show(this, this.l_errnotice.Text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Setting DialogResult on a modal form closes it.
                            this.DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            ErrMsg errMsg = msg.Content as ErrMsg;
                            reason = "提交排期申请失败!\r\n\r\n";
                            if (errMsg != null)
                            {
                                reason += string.Format("原因：{0}", errMsg.FormatErrMessage);
                                this.l_errnotice.Text = errMsg.FormatErrMessage;
                            }
                            MessageBox.Show(this, reason, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // On failure the dialog stays open and focus returns to the submit
                            // button so the user can try again.
                            this.b_submit.Select();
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

        #region 控件事件

        private void b_submit_Click(object sender, EventArgs e)
        {
            try
            {
                // Called before validation and before GetSubmitContent reads the two Value
                // properties.
                MyNumericUpDown.CommitText(this.nud_qty);
                MyNumericUpDown.CommitText(this.nud_price);
                string errmsg;
                if (VailidateForm(out errmsg))
                {
                    bool isSucess = false;
                    // Stays disabled until a reply or the timeout turns it back on, so a second
                    // request can't be sent while one is pending.
                    this.b_submit.Enabled = false;

                    HSMessageStruct messageWaitSubmit = new HSMessageStruct();
                    // The id 19003 here is the same one MsgResponse matches on, so the reply is
                    // recognised.
                    messageWaitSubmit.Sign = String.Format(GlobalInfo.g_MsgFormat, 19003, (int)enHSMessageType.Request, GlobalInfo.g_iMsgQuantity);
                    messageWaitSubmit.Sender = m_szIdentity;
                    messageWaitSubmit.Receiver = Program.g_BizComm.ServiceIdentity;
                    messageWaitSubmit.Content = GetSubmitContent();
                    m_oMessageClient.Notify(messageWaitSubmit.Receiver, messageWaitSubmit.oMessageDocument);
                    // Once Notify returns without throwing the flag is true, so the wait
                    // indicators always start after a send.
                    isSucess = true;
                    this.l_errnotice.Visible = true;
                    this.l_errnotice.Text = "正在处理,请稍后...";
 
                    if (isSucess)
                    {
                        this.ntLoadingCircle_submit.Visible = true;
                        this.ntLoadingCircle_submit.Active = true;
                        // Resetting to zero restarts the full wait on every submission.
                        this.pb_status.Value = 0;
                        this.timer.Start();
                    }
                }
                else
                {
                    MessageBox.Show(errmsg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            catch (Exception ex)
            {
                Program.g_HSLog.Write(ex);
            }
        }

        /// <summary>
        /// Each tick adds Step to the bar until it reaches Maximum. With 120 that takes 120 ticks,
        /// and the next tick reports the timeout.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (this.pb_status.Value < this.pb_status.Maximum)
            {
                this.pb_status.Value += this.pb_status.Step;
                return;
            }
            // This restores the same controls a reply would, but it does not cancel the request,
            // so a late 19003 reply is still handled and shown.
            this.timer.Stop();
            this.ntLoadingCircle_submit.Active = false;
            this.ntLoadingCircle_submit.Visible = false;
            this.pb_status.Visible = false;
            this.l_errnotice.Visible = true;
            this.l_errnotice.Text = "申请超时,请重试!";
            this.b_submit.Enabled = true;
        }

        #endregion

    }
}
