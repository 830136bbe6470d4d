namespace MemberRiskClient
{
    partial class ChartContractForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            MemberRiskClient.ChartContractCardColorTable chartContractCardColorTable1 = new MemberRiskClient.ChartContractCardColorTable();
            this.ccc_contractinfo = new MemberRiskClient.ChartContractCard();
            this.SuspendLayout();
            // 
            // ccc_contractinfo
            // 
            this.ccc_contractinfo.BackColor = System.Drawing.Color.Black;
            chartContractCardColorTable1.BorderColor = System.Drawing.Color.FromArgb(176, 0, 0);
            chartContractCardColorTable1.BorderWidth = 1F;
            chartContractCardColorTable1.CommonColor = System.Drawing.Color.FromArgb(192, 192, 192);
            chartContractCardColorTable1.CommonFontSize = 10F;
            chartContractCardColorTable1.DownColor = System.Drawing.Color.FromArgb(0, 230, 0);
            chartContractCardColorTable1.QquantityColor = System.Drawing.Color.FromArgb(240, 248, 138);
            chartContractCardColorTable1.RowHeight = 22;
            chartContractCardColorTable1.Title_FontSize = 11F;
            chartContractCardColorTable1.TitleColor = System.Drawing.Color.FromArgb(240, 248, 136);
            chartContractCardColorTable1.UpColor = System.Drawing.Color.FromArgb(255, 50, 50);
            this.ccc_contractinfo.ColorTable = chartContractCardColorTable1;
            this.ccc_contractinfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ccc_contractinfo.IsShowContractName = true;
            this.ccc_contractinfo.IsShowContractPrice = true;
            this.ccc_contractinfo.IsShowOrderPrice = true;
            this.ccc_contractinfo.IsShowPriceDetatil = true;
            this.ccc_contractinfo.IsShowRightMenu = true;
            this.ccc_contractinfo.Location = new System.Drawing.Point(0, 0);
            this.ccc_contractinfo.Margin = new System.Windows.Forms.Padding(0);
            this.ccc_contractinfo.Name = "ccc_contractinfo";
            this.ccc_contractinfo.Size = new System.Drawing.Size(200, 347);
            this.ccc_contractinfo.TabIndex = 2;
            this.ccc_contractinfo.SubmitOrderEvent += new MemberRiskClient.ChartContractCard.Del_SubmitOrder(this.ccc_contractinfo_SubmitOrderEvent);
            // 
            // ChartContractForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(200, 347);
            this.CloseButton = false;
            this.Controls.Add(this.ccc_contractinfo);
            this.DockAreas = ((DockForm.DockAreas)((((DockForm.DockAreas.DockLeft | DockForm.DockAreas.DockRight)
                        | DockForm.DockAreas.DockTop)
                        | DockForm.DockAreas.DockBottom)
                        | DockForm.DockAreas.Document));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "ChartContractForm";
            this.TabText = "图表";
            this.Text = "图表";
            this.Load += new System.EventHandler(this.ChartContractForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChartContractForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private ChartContractCard ccc_contractinfo;
    }
}
