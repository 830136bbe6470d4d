namespace MemberRiskClient
{
    partial class CustomerFundsForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgv_funds = new System.Windows.Forms.DataGridView();
            this.timer_monitor = new System.Windows.Forms.Timer(this.components);
            this.p_funds = new System.Windows.Forms.Panel();
            this.b_fourceclose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_sdirection = new System.Windows.Forms.ComboBox();
            this.cb_sfield = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.b_funds_search = new System.Windows.Forms.Button();
            this.tb_account = new System.Windows.Forms.TextBox();
            this.l_account = new System.Windows.Forms.Label();
            this.l_riskflag = new System.Windows.Forms.Label();
            this.tb_risk = new System.Windows.Forms.TextBox();
            this.nud_interval = new System.Windows.Forms.NumericUpDown();
            this.l_interval = new System.Windows.Forms.Label();
            this.tb_membernumber = new System.Windows.Forms.TextBox();
            this.l_membernumber = new System.Windows.Forms.Label();
            this.cb_risk_condition = new System.Windows.Forms.ComboBox();
            this.l_risk = new System.Windows.Forms.Label();
            this.b_funds_monitor = new System.Windows.Forms.Button();
            this.l_qp_account = new System.Windows.Forms.Label();
            this.ntViewTool = new HolyskyComm.tool.HSViewTool();
            this.sc_main = new System.Windows.Forms.SplitContainer();
            this.dgv_holdorder = new System.Windows.Forms.DataGridView();
            this.p_holdorder = new System.Windows.Forms.Panel();
            this.l_sh_account = new System.Windows.Forms.Label();
            this.b_holdorder_search = new System.Windows.Forms.Button();
            this.tb_holdorder_account = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_funds)).BeginInit();
            this.p_funds.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_interval)).BeginInit();
            this.sc_main.Panel1.SuspendLayout();
            this.sc_main.Panel2.SuspendLayout();
            this.sc_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_holdorder)).BeginInit();
            this.p_holdorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv_funds
            // 
            this.dgv_funds.AllowUserToAddRows = false;
            this.dgv_funds.AllowUserToDeleteRows = false;
            this.dgv_funds.AllowUserToOrderColumns = true;
            this.dgv_funds.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Menu;
            this.dgv_funds.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_funds.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dgv_funds.BackgroundColor = System.Drawing.Color.White;
            this.dgv_funds.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_funds.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_funds.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_funds.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.HotTrack;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ButtonHighlight;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_funds.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_funds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_funds.EnableHeadersVisualStyles = false;
            this.dgv_funds.GridColor = System.Drawing.Color.White;
            this.dgv_funds.Location = new System.Drawing.Point(0, 92);
            this.dgv_funds.Margin = new System.Windows.Forms.Padding(0);
            this.dgv_funds.MultiSelect = false;
            this.dgv_funds.Name = "dgv_funds";
            this.dgv_funds.ReadOnly = true;
            this.dgv_funds.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_funds.RowHeadersWidth = 40;
            this.dgv_funds.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dgv_funds.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgv_funds.RowTemplate.Height = 23;
            this.dgv_funds.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_funds.Size = new System.Drawing.Size(644, 330);
            this.dgv_funds.TabIndex = 8;
            this.dgv_funds.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgv_funds_MouseDown);
            this.dgv_funds.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_funds_CellMouseDown);
            this.dgv_funds.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgv_funds_RowPostPaint);
            this.dgv_funds.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgv_funds_CellPainting);
            this.dgv_funds.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_funds_CellMouseDoubleClick);
            this.dgv_funds.Paint += new System.Windows.Forms.PaintEventHandler(this.dgv_funds_Paint);
            // 
            // timer_monitor
            // 
            this.timer_monitor.Interval = 1000;
            this.timer_monitor.Tick += new System.EventHandler(this.timer_monitor_Tick);
            // 
            // p_funds
            // 
            this.p_funds.BackColor = System.Drawing.SystemColors.Control;
            this.p_funds.Controls.Add(this.b_fourceclose);
            this.p_funds.Controls.Add(this.label2);
            this.p_funds.Controls.Add(this.cb_sdirection);
            this.p_funds.Controls.Add(this.cb_sfield);
            this.p_funds.Controls.Add(this.label1);
            this.p_funds.Controls.Add(this.b_funds_search);
            this.p_funds.Controls.Add(this.tb_account);
            this.p_funds.Controls.Add(this.l_account);
            this.p_funds.Controls.Add(this.l_riskflag);
            this.p_funds.Controls.Add(this.tb_risk);
            this.p_funds.Controls.Add(this.nud_interval);
            this.p_funds.Controls.Add(this.l_interval);
            this.p_funds.Controls.Add(this.tb_membernumber);
            this.p_funds.Controls.Add(this.l_membernumber);
            this.p_funds.Controls.Add(this.cb_risk_condition);
            this.p_funds.Controls.Add(this.l_risk);
            this.p_funds.Controls.Add(this.b_funds_monitor);
            this.p_funds.Controls.Add(this.l_qp_account);
            this.p_funds.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_funds.Location = new System.Drawing.Point(0, 0);
            this.p_funds.Name = "p_funds";
            this.p_funds.Size = new System.Drawing.Size(644, 92);
            this.p_funds.TabIndex = 9;
            // 
            // b_fourceclose
            // 
            this.b_fourceclose.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.b_fourceclose.ForeColor = System.Drawing.Color.Black;
            this.b_fourceclose.Location = new System.Drawing.Point(298, 62);
            this.b_fourceclose.Margin = new System.Windows.Forms.Padding(0);
            this.b_fourceclose.Name = "b_fourceclose";
            this.b_fourceclose.Size = new System.Drawing.Size(70, 27);
            this.b_fourceclose.TabIndex = 33;
            this.b_fourceclose.Text = "强平";
            this.b_fourceclose.UseVisualStyleBackColor = true;
            this.b_fourceclose.Click += new System.EventHandler(this.b_fourceclose_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Location = new System.Drawing.Point(458, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 36;
            this.label2.Text = "排序";
            // 
            // cb_sdirection
            // 
            this.cb_sdirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_sdirection.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cb_sdirection.Font = new System.Drawing.Font("宋体", 8.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_sdirection.FormattingEnabled = true;
            this.cb_sdirection.Location = new System.Drawing.Point(394, 38);
            this.cb_sdirection.Name = "cb_sdirection";
            this.cb_sdirection.Size = new System.Drawing.Size(64, 20);
            this.cb_sdirection.TabIndex = 35;
            // 
            // cb_sfield
            // 
            this.cb_sfield.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_sfield.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cb_sfield.Font = new System.Drawing.Font("宋体", 8.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_sfield.FormattingEnabled = true;
            this.cb_sfield.Location = new System.Drawing.Point(298, 38);
            this.cb_sfield.Name = "cb_sfield";
            this.cb_sfield.Size = new System.Drawing.Size(94, 20);
            this.cb_sfield.TabIndex = 34;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(276, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 33;
            this.label1.Text = "按";
            // 
            // b_funds_search
            // 
            this.b_funds_search.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.b_funds_search.ForeColor = System.Drawing.Color.Black;
            this.b_funds_search.Location = new System.Drawing.Point(551, 36);
            this.b_funds_search.Margin = new System.Windows.Forms.Padding(0);
            this.b_funds_search.Name = "b_funds_search";
            this.b_funds_search.Size = new System.Drawing.Size(70, 27);
            this.b_funds_search.TabIndex = 7;
            this.b_funds_search.Text = "查询";
            this.b_funds_search.UseVisualStyleBackColor = true;
            this.b_funds_search.Click += new System.EventHandler(this.b_funds_search_Click);
            // 
            // tb_account
            // 
            this.tb_account.Location = new System.Drawing.Point(233, 4);
            this.tb_account.MaxLength = 15;
            this.tb_account.Name = "tb_account";
            this.tb_account.Size = new System.Drawing.Size(144, 21);
            this.tb_account.TabIndex = 2;
            this.tb_account.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // l_account
            // 
            this.l_account.AutoSize = true;
            this.l_account.ForeColor = System.Drawing.Color.DimGray;
            this.l_account.Location = new System.Drawing.Point(177, 7);
            this.l_account.Name = "l_account";
            this.l_account.Size = new System.Drawing.Size(53, 12);
            this.l_account.TabIndex = 28;
            this.l_account.Text = "交易账号";
            // 
            // l_riskflag
            // 
            this.l_riskflag.AutoSize = true;
            this.l_riskflag.ForeColor = System.Drawing.Color.DimGray;
            this.l_riskflag.Location = new System.Drawing.Point(202, 40);
            this.l_riskflag.Name = "l_riskflag";
            this.l_riskflag.Size = new System.Drawing.Size(11, 12);
            this.l_riskflag.TabIndex = 26;
            this.l_riskflag.Text = "%";
            // 
            // tb_risk
            // 
            this.tb_risk.Location = new System.Drawing.Point(139, 37);
            this.tb_risk.MaxLength = 6;
            this.tb_risk.Name = "tb_risk";
            this.tb_risk.Size = new System.Drawing.Size(62, 21);
            this.tb_risk.TabIndex = 4;
            this.tb_risk.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tb_risk.TextChanged += new System.EventHandler(this.tb_risk_TextChanged);
            this.tb_risk.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_risk_KeyPress);
            // 
            // nud_interval
            // 
            this.nud_interval.Location = new System.Drawing.Point(470, 5);
            this.nud_interval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_interval.Name = "nud_interval";
            this.nud_interval.Size = new System.Drawing.Size(49, 21);
            this.nud_interval.TabIndex = 5;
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
            this.l_interval.Location = new System.Drawing.Point(394, 8);
            this.l_interval.Name = "l_interval";
            this.l_interval.Size = new System.Drawing.Size(77, 12);
            this.l_interval.TabIndex = 24;
            this.l_interval.Text = "监控频率(秒)";
            // 
            // tb_membernumber
            // 
            this.tb_membernumber.Location = new System.Drawing.Point(79, 4);
            this.tb_membernumber.MaxLength = 5;
            this.tb_membernumber.Name = "tb_membernumber";
            this.tb_membernumber.Size = new System.Drawing.Size(87, 21);
            this.tb_membernumber.TabIndex = 1;
            this.tb_membernumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // l_membernumber
            // 
            this.l_membernumber.AutoSize = true;
            this.l_membernumber.ForeColor = System.Drawing.Color.DimGray;
            this.l_membernumber.Location = new System.Drawing.Point(23, 7);
            this.l_membernumber.Name = "l_membernumber";
            this.l_membernumber.Size = new System.Drawing.Size(53, 12);
            this.l_membernumber.TabIndex = 22;
            this.l_membernumber.Text = "会员编号";
            // 
            // cb_risk_condition
            // 
            this.cb_risk_condition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_risk_condition.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cb_risk_condition.Font = new System.Drawing.Font("宋体", 8.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_risk_condition.FormattingEnabled = true;
            this.cb_risk_condition.Location = new System.Drawing.Point(80, 38);
            this.cb_risk_condition.Name = "cb_risk_condition";
            this.cb_risk_condition.Size = new System.Drawing.Size(57, 20);
            this.cb_risk_condition.TabIndex = 3;
            // 
            // l_risk
            // 
            this.l_risk.AutoSize = true;
            this.l_risk.ForeColor = System.Drawing.Color.DimGray;
            this.l_risk.Location = new System.Drawing.Point(12, 41);
            this.l_risk.Name = "l_risk";
            this.l_risk.Size = new System.Drawing.Size(65, 12);
            this.l_risk.TabIndex = 20;
            this.l_risk.Text = "风险覆盖率";
            // 
            // b_funds_monitor
            // 
            this.b_funds_monitor.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.b_funds_monitor.ForeColor = System.Drawing.Color.Black;
            this.b_funds_monitor.Location = new System.Drawing.Point(551, 4);
            this.b_funds_monitor.Margin = new System.Windows.Forms.Padding(0);
            this.b_funds_monitor.Name = "b_funds_monitor";
            this.b_funds_monitor.Size = new System.Drawing.Size(70, 27);
            this.b_funds_monitor.TabIndex = 6;
            this.b_funds_monitor.Text = "开启监控";
            this.b_funds_monitor.UseVisualStyleBackColor = true;
            this.b_funds_monitor.Click += new System.EventHandler(this.b_funds_monitor_Click);
            // 
            // l_qp_account
            // 
            this.l_qp_account.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.l_qp_account.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.l_qp_account.ForeColor = System.Drawing.Color.Red;
            this.l_qp_account.Location = new System.Drawing.Point(0, 66);
            this.l_qp_account.Name = "l_qp_account";
            this.l_qp_account.Size = new System.Drawing.Size(644, 26);
            this.l_qp_account.TabIndex = 37;
            this.l_qp_account.Text = "当前强平账号：";
            this.l_qp_account.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ntViewTool
            // 
            this.ntViewTool.BackColor = System.Drawing.SystemColors.Menu;
            this.ntViewTool.CurPage = 0;
            this.ntViewTool.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ntViewTool.Location = new System.Drawing.Point(0, 422);
            this.ntViewTool.Margin = new System.Windows.Forms.Padding(0);
            this.ntViewTool.MaxPage = 0;
            this.ntViewTool.Name = "ntViewTool";
            this.ntViewTool.OperateRight = 0;
            this.ntViewTool.PageRecordCount = 50;
            this.ntViewTool.RecordTotalCount = 0;
            this.ntViewTool.Size = new System.Drawing.Size(644, 23);
            this.ntViewTool.TabIndex = 10;
            this.ntViewTool.PageChangeEvent += new HolyskyComm.tool.HSViewTool.PageChange(this.ntViewTool_PageChangeEvent);
            // 
            // sc_main
            // 
            this.sc_main.BackColor = System.Drawing.Color.White;
            this.sc_main.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sc_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sc_main.Location = new System.Drawing.Point(0, 0);
            this.sc_main.Name = "sc_main";
            // 
            // sc_main.Panel1
            // 
            this.sc_main.Panel1.Controls.Add(this.dgv_funds);
            this.sc_main.Panel1.Controls.Add(this.ntViewTool);
            this.sc_main.Panel1.Controls.Add(this.p_funds);
            // 
            // sc_main.Panel2
            // 
            this.sc_main.Panel2.Controls.Add(this.dgv_holdorder);
            this.sc_main.Panel2.Controls.Add(this.p_holdorder);
            this.sc_main.Size = new System.Drawing.Size(1024, 449);
            this.sc_main.SplitterDistance = 648;
            this.sc_main.TabIndex = 11;
            // 
            // dgv_holdorder
            // 
            this.dgv_holdorder.AllowUserToAddRows = false;
            this.dgv_holdorder.AllowUserToDeleteRows = false;
            this.dgv_holdorder.AllowUserToOrderColumns = true;
            this.dgv_holdorder.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Menu;
            this.dgv_holdorder.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgv_holdorder.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dgv_holdorder.BackgroundColor = System.Drawing.Color.White;
            this.dgv_holdorder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_holdorder.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_holdorder.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgv_holdorder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.HotTrack;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.ButtonHighlight;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_holdorder.DefaultCellStyle = dataGridViewCellStyle7;
            this.dgv_holdorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_holdorder.EnableHeadersVisualStyles = false;
            this.dgv_holdorder.GridColor = System.Drawing.Color.White;
            this.dgv_holdorder.Location = new System.Drawing.Point(0, 71);
            this.dgv_holdorder.Margin = new System.Windows.Forms.Padding(0);
            this.dgv_holdorder.MultiSelect = false;
            this.dgv_holdorder.Name = "dgv_holdorder";
            this.dgv_holdorder.ReadOnly = true;
            this.dgv_holdorder.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgv_holdorder.RowHeadersWidth = 40;
            this.dgv_holdorder.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            this.dgv_holdorder.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.dgv_holdorder.RowTemplate.Height = 23;
            this.dgv_holdorder.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_holdorder.Size = new System.Drawing.Size(368, 374);
            this.dgv_holdorder.TabIndex = 9;
            this.dgv_holdorder.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgv_holdorder_RowPostPaint);
            this.dgv_holdorder.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgv_holdorder_CellPainting);
            // 
            // p_holdorder
            // 
            this.p_holdorder.BackColor = System.Drawing.SystemColors.Control;
            this.p_holdorder.Controls.Add(this.l_sh_account);
            this.p_holdorder.Controls.Add(this.b_holdorder_search);
            this.p_holdorder.Controls.Add(this.tb_holdorder_account);
            this.p_holdorder.Controls.Add(this.label3);
            this.p_holdorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_holdorder.Location = new System.Drawing.Point(0, 0);
            this.p_holdorder.Name = "p_holdorder";
            this.p_holdorder.Size = new System.Drawing.Size(368, 71);
            this.p_holdorder.TabIndex = 0;
            // 
            // l_sh_account
            // 
            this.l_sh_account.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.l_sh_account.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.l_sh_account.ForeColor = System.Drawing.Color.Red;
            this.l_sh_account.Location = new System.Drawing.Point(0, 45);
            this.l_sh_account.Name = "l_sh_account";
            this.l_sh_account.Size = new System.Drawing.Size(368, 26);
            this.l_sh_account.TabIndex = 32;
            this.l_sh_account.Text = "当前查询账号：";
            this.l_sh_account.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // b_holdorder_search
            // 
            this.b_holdorder_search.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.b_holdorder_search.ForeColor = System.Drawing.Color.Black;
            this.b_holdorder_search.Location = new System.Drawing.Point(255, 8);
            this.b_holdorder_search.Margin = new System.Windows.Forms.Padding(0);
            this.b_holdorder_search.Name = "b_holdorder_search";
            this.b_holdorder_search.Size = new System.Drawing.Size(70, 27);
            this.b_holdorder_search.TabIndex = 31;
            this.b_holdorder_search.Text = "查询";
            this.b_holdorder_search.UseVisualStyleBackColor = true;
            this.b_holdorder_search.Click += new System.EventHandler(this.b_holdorder_search_Click);
            // 
            // tb_holdorder_account
            // 
            this.tb_holdorder_account.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_holdorder_account.Location = new System.Drawing.Point(78, 9);
            this.tb_holdorder_account.MaxLength = 15;
            this.tb_holdorder_account.Name = "tb_holdorder_account";
            this.tb_holdorder_account.Size = new System.Drawing.Size(144, 26);
            this.tb_holdorder_account.TabIndex = 29;
            this.tb_holdorder_account.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Location = new System.Drawing.Point(22, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 30;
            this.label3.Text = "交易账号";
            // 
            // CustomerFundsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1024, 449);
            this.Controls.Add(this.sc_main);
            this.DockAreas = ((DockForm.DockAreas)((((((DockForm.DockAreas.DockLeft | DockForm.DockAreas.DockRight)
            | DockForm.DockAreas.DockTop)
            | DockForm.DockAreas.DockBottom)
            | DockForm.DockAreas.Document))));
            this.Name = "CustomerFundsForm";
            this.TabText = "客户资金监控";
            this.Text = "客户资金监控";
            this.Load += new System.EventHandler(this.CustomerFundsForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomerFundsForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_funds)).EndInit();
            this.p_funds.ResumeLayout(false);
            this.p_funds.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_interval)).EndInit();
            this.sc_main.Panel1.ResumeLayout(false);
            this.sc_main.Panel2.ResumeLayout(false);
            this.sc_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_holdorder)).EndInit();
            this.p_holdorder.ResumeLayout(false);
            this.p_holdorder.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgv_funds;
        private System.Windows.Forms.Timer timer_monitor;
        private System.Windows.Forms.Panel p_funds;
        private System.Windows.Forms.NumericUpDown nud_interval;
        private System.Windows.Forms.Label l_interval;
        private System.Windows.Forms.TextBox tb_membernumber;
        private System.Windows.Forms.Label l_membernumber;
        private System.Windows.Forms.ComboBox cb_risk_condition;
        private System.Windows.Forms.Label l_risk;
        private System.Windows.Forms.Button b_funds_monitor;
        private HolyskyComm.tool.HSViewTool ntViewTool;
        private System.Windows.Forms.TextBox tb_risk;
        private System.Windows.Forms.Label l_riskflag;
        private System.Windows.Forms.TextBox tb_account;
        private System.Windows.Forms.Label l_account;
        private System.Windows.Forms.Button b_funds_search;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cb_sdirection;
        private System.Windows.Forms.ComboBox cb_sfield;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer sc_main;
        private System.Windows.Forms.Panel p_holdorder;
        private System.Windows.Forms.DataGridView dgv_holdorder;
        private System.Windows.Forms.Button b_holdorder_search;
        private System.Windows.Forms.TextBox tb_holdorder_account;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label l_sh_account;
        private System.Windows.Forms.Button b_fourceclose;
        private System.Windows.Forms.Label l_qp_account;
    }
}
