namespace MemberRiskClient
{
    partial class ScheduleApplyForm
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
            this.p_bottom = new System.Windows.Forms.Panel();
            this.l_line_2 = new System.Windows.Forms.Label();
            this.pb_status = new System.Windows.Forms.ProgressBar();
            this.l_errnotice = new System.Windows.Forms.Label();
            this.ntLoadingCircle_submit = new HolyskyComm.tool.HSLoadingCircle();
            this.b_cancle = new System.Windows.Forms.Button();
            this.b_submit = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.cbb_contract = new System.Windows.Forms.ComboBox();
            this.l_qty_desc = new System.Windows.Forms.Label();
            this.b_maxqty = new System.Windows.Forms.Button();
            this.nud_qty = new System.Windows.Forms.NumericUpDown();
            this.l_qty = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.nud_price = new System.Windows.Forms.NumericUpDown();
            this.l_contrat = new System.Windows.Forms.Label();
            this.p_bottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_qty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_price)).BeginInit();
            this.SuspendLayout();
            // 
            // p_bottom
            // 
            this.p_bottom.Controls.Add(this.l_line_2);
            this.p_bottom.Controls.Add(this.pb_status);
            this.p_bottom.Controls.Add(this.l_errnotice);
            this.p_bottom.Controls.Add(this.ntLoadingCircle_submit);
            this.p_bottom.Controls.Add(this.b_cancle);
            this.p_bottom.Controls.Add(this.b_submit);
            this.p_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_bottom.Location = new System.Drawing.Point(0, 165);
            this.p_bottom.Name = "p_bottom";
            this.p_bottom.Size = new System.Drawing.Size(384, 45);
            this.p_bottom.TabIndex = 1;
            // 
            // l_line_2
            // 
            this.l_line_2.BackColor = System.Drawing.Color.DimGray;
            this.l_line_2.Location = new System.Drawing.Point(-6, 2);
            this.l_line_2.Name = "l_line_2";
            this.l_line_2.Size = new System.Drawing.Size(660, 1);
            this.l_line_2.TabIndex = 15;
            // 
            // pb_status
            // 
            this.pb_status.Location = new System.Drawing.Point(198, 17);
            this.pb_status.Name = "pb_status";
            this.pb_status.Size = new System.Drawing.Size(11, 15);
            this.pb_status.Step = 1;
            this.pb_status.TabIndex = 14;
            this.pb_status.Visible = false;
            // 
            // l_errnotice
            // 
            this.l_errnotice.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.l_errnotice.ForeColor = System.Drawing.Color.Black;
            this.l_errnotice.Location = new System.Drawing.Point(7, 12);
            this.l_errnotice.Name = "l_errnotice";
            this.l_errnotice.Size = new System.Drawing.Size(147, 21);
            this.l_errnotice.TabIndex = 13;
            this.l_errnotice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ntLoadingCircle_submit
            // 
            this.ntLoadingCircle_submit.Active = false;
            this.ntLoadingCircle_submit.BackColor = System.Drawing.Color.Transparent;
            this.ntLoadingCircle_submit.Color = System.Drawing.Color.Red;
            this.ntLoadingCircle_submit.InnerCircleRadius = 5;
            this.ntLoadingCircle_submit.Location = new System.Drawing.Point(157, 11);
            this.ntLoadingCircle_submit.Name = "ntLoadingCircle_submit";
            this.ntLoadingCircle_submit.NumberSpoke = 12;
            this.ntLoadingCircle_submit.OuterCircleRadius = 11;
            this.ntLoadingCircle_submit.RotationSpeed = 100;
            this.ntLoadingCircle_submit.Size = new System.Drawing.Size(34, 25);
            this.ntLoadingCircle_submit.SpokeThickness = 2;
            this.ntLoadingCircle_submit.StylePreset = HolyskyComm.tool.HSLoadingCircle.StylePresets.MacOSX;
            this.ntLoadingCircle_submit.TabIndex = 12;
            this.ntLoadingCircle_submit.Visible = false;
            // 
            // b_cancle
            // 
            this.b_cancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_cancle.Location = new System.Drawing.Point(304, 11);
            this.b_cancle.Name = "b_cancle";
            this.b_cancle.Size = new System.Drawing.Size(70, 27);
            this.b_cancle.TabIndex = 1;
            this.b_cancle.Text = "取消";
            this.b_cancle.UseVisualStyleBackColor = true;
            // 
            // b_submit
            // 
            this.b_submit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_submit.Location = new System.Drawing.Point(213, 11);
            this.b_submit.Name = "b_submit";
            this.b_submit.Size = new System.Drawing.Size(70, 27);
            this.b_submit.TabIndex = 0;
            this.b_submit.Text = "提交";
            this.b_submit.UseVisualStyleBackColor = true;
            this.b_submit.Click += new System.EventHandler(this.b_submit_Click);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // cbb_contract
            // 
            this.cbb_contract.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbb_contract.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbb_contract.Font = new System.Drawing.Font("宋体", 8.8F);
            this.cbb_contract.FormattingEnabled = true;
            this.cbb_contract.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbb_contract.Location = new System.Drawing.Point(71, 29);
            this.cbb_contract.Name = "cbb_contract";
            this.cbb_contract.Size = new System.Drawing.Size(209, 20);
            this.cbb_contract.TabIndex = 0;
            // 
            // l_qty_desc
            // 
            this.l_qty_desc.Location = new System.Drawing.Point(286, 73);
            this.l_qty_desc.Name = "l_qty_desc";
            this.l_qty_desc.Size = new System.Drawing.Size(93, 21);
            this.l_qty_desc.TabIndex = 43;
            this.l_qty_desc.Text = "数量提示";
            this.l_qty_desc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // b_maxqty
            // 
            this.b_maxqty.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_maxqty.Location = new System.Drawing.Point(215, 72);
            this.b_maxqty.Name = "b_maxqty";
            this.b_maxqty.Size = new System.Drawing.Size(65, 23);
            this.b_maxqty.TabIndex = 2;
            this.b_maxqty.Text = "&M最大量";
            this.b_maxqty.UseVisualStyleBackColor = true;
            // 
            // nud_qty
            // 
            this.nud_qty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nud_qty.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold);
            this.nud_qty.Location = new System.Drawing.Point(71, 67);
            this.nud_qty.Name = "nud_qty";
            this.nud_qty.Size = new System.Drawing.Size(138, 30);
            this.nud_qty.TabIndex = 1;
            this.nud_qty.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // l_qty
            // 
            this.l_qty.AutoSize = true;
            this.l_qty.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.l_qty.ForeColor = System.Drawing.Color.Black;
            this.l_qty.Location = new System.Drawing.Point(12, 76);
            this.l_qty.Name = "l_qty";
            this.l_qty.Size = new System.Drawing.Size(53, 12);
            this.l_qty.TabIndex = 41;
            this.l_qty.Text = "排期数量";
            this.l_qty.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.l_qty.UseMnemonic = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(12, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 45;
            this.label1.Text = "排期价格";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label1.UseMnemonic = false;
            // 
            // nud_price
            // 
            this.nud_price.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nud_price.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold);
            this.nud_price.Location = new System.Drawing.Point(71, 113);
            this.nud_price.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nud_price.Name = "nud_price";
            this.nud_price.Size = new System.Drawing.Size(138, 30);
            this.nud_price.TabIndex = 3;
            this.nud_price.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // l_contrat
            // 
            this.l_contrat.AutoSize = true;
            this.l_contrat.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.l_contrat.ForeColor = System.Drawing.Color.Black;
            this.l_contrat.Location = new System.Drawing.Point(12, 32);
            this.l_contrat.Name = "l_contrat";
            this.l_contrat.Size = new System.Drawing.Size(53, 12);
            this.l_contrat.TabIndex = 46;
            this.l_contrat.Text = "商品名称";
            this.l_contrat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.l_contrat.UseMnemonic = false;
            // 
            // ScheduleApplyForm
            // 
            this.AcceptButton = this.b_submit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.b_cancle;
            this.ClientSize = new System.Drawing.Size(384, 210);
            this.Controls.Add(this.l_contrat);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nud_price);
            this.Controls.Add(this.l_qty_desc);
            this.Controls.Add(this.b_maxqty);
            this.Controls.Add(this.nud_qty);
            this.Controls.Add(this.l_qty);
            this.Controls.Add(this.cbb_contract);
            this.Controls.Add(this.p_bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleApplyForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "排期申请";
            this.p_bottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nud_qty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_price)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel p_bottom;
        private System.Windows.Forms.Button b_submit;
        private System.Windows.Forms.Button b_cancle;
        private HolyskyComm.tool.HSLoadingCircle ntLoadingCircle_submit;
        private System.Windows.Forms.Label l_errnotice;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.ProgressBar pb_status;
        private System.Windows.Forms.Label l_line_2;
        private System.Windows.Forms.ComboBox cbb_contract;
        private System.Windows.Forms.Label l_qty_desc;
        private System.Windows.Forms.Button b_maxqty;
        private System.Windows.Forms.NumericUpDown nud_qty;
        private System.Windows.Forms.Label l_qty;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nud_price;
        private System.Windows.Forms.Label l_contrat;
    }
}
