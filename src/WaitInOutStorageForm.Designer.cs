namespace MemberRiskClient
{
    partial class WaitInOutStorageForm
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menu_view = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuitem_schedule = new System.Windows.Forms.ToolStripMenuItem();
            this.view_main = new System.Windows.Forms.DataGridView();
            this.p_tool = new System.Windows.Forms.Panel();
            this.t_qty = new System.Windows.Forms.TextBox();
            this.dtp_time = new System.Windows.Forms.DateTimePicker();
            this.cb_buysellflag = new System.Windows.Forms.ComboBox();
            this.l_buysellflag = new System.Windows.Forms.Label();
            this.b_reset = new System.Windows.Forms.Button();
            this.l_time = new System.Windows.Forms.Label();
            this.nud_interval = new System.Windows.Forms.NumericUpDown();
            this.l_interval = new System.Windows.Forms.Label();
            this.l_qty = new System.Windows.Forms.Label();
            this.b_monitor = new System.Windows.Forms.Button();
            this.ntViewTool = new HolyskyComm.tool.HSViewTool();
            this.timer_monitor = new System.Windows.Forms.Timer(this.components);
            this.menu_view.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.view_main)).BeginInit();
            this.p_tool.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_interval)).BeginInit();
            this.SuspendLayout();
            // 
            // menu_view
            // 
            this.menu_view.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuitem_schedule});
            this.menu_view.Name = "menu_view";
            this.menu_view.Size = new System.Drawing.Size(125, 26);
            this.menu_view.Opening += new System.ComponentModel.CancelEventHandler(this.menu_view_Opening);
            this.menu_view.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menu_view_ItemClicked);
            // 
            // menuitem_schedule
            // 
            this.menuitem_schedule.Name = "menuitem_schedule";
            this.menuitem_schedule.Size = new System.Drawing.Size(124, 22);
            this.menuitem_schedule.Text = "申请排期";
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
            this.view_main.Location = new System.Drawing.Point(0, 27);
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
            this.view_main.Size = new System.Drawing.Size(1140, 416);
            this.view_main.TabIndex = 4;
            this.view_main.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.view_main_CellFormatting);
            this.view_main.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.view_main_CellPainting);
            this.view_main.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.view_main_RowPostPaint);
            this.view_main.Paint += new System.Windows.Forms.PaintEventHandler(this.view_main_Paint);
            this.view_main.MouseDown += new System.Windows.Forms.MouseEventHandler(this.view_main_MouseDown);
            // 
            // p_tool
            // 
            this.p_tool.BackColor = System.Drawing.SystemColors.Control;
            this.p_tool.Controls.Add(this.t_qty);
            this.p_tool.Controls.Add(this.dtp_time);
            this.p_tool.Controls.Add(this.cb_buysellflag);
            this.p_tool.Controls.Add(this.l_buysellflag);
            this.p_tool.Controls.Add(this.b_reset);
            this.p_tool.Controls.Add(this.l_time);
            this.p_tool.Controls.Add(this.nud_interval);
            this.p_tool.Controls.Add(this.l_interval);
            this.p_tool.Controls.Add(this.l_qty);
            this.p_tool.Controls.Add(this.b_monitor);
            this.p_tool.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_tool.Location = new System.Drawing.Point(0, 0);
            this.p_tool.Name = "p_tool";
            this.p_tool.Size = new System.Drawing.Size(1140, 27);
            this.p_tool.TabIndex = 10;
            // 
            // t_qty
            // 
            this.t_qty.Location = new System.Drawing.Point(423, 3);
            this.t_qty.Name = "t_qty";
            this.t_qty.Size = new System.Drawing.Size(100, 21);
            this.t_qty.TabIndex = 35;
            this.t_qty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.t_qty_KeyPress);
            // 
            // dtp_time
            // 
            this.dtp_time.Location = new System.Drawing.Point(97, 2);
            this.dtp_time.Name = "dtp_time";
            this.dtp_time.Size = new System.Drawing.Size(106, 21);
            this.dtp_time.TabIndex = 34;
            // 
            // cb_buysellflag
            // 
            this.cb_buysellflag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_buysellflag.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cb_buysellflag.Font = new System.Drawing.Font("宋体", 8.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cb_buysellflag.FormattingEnabled = true;
            this.cb_buysellflag.Location = new System.Drawing.Point(279, 4);
            this.cb_buysellflag.Name = "cb_buysellflag";
            this.cb_buysellflag.Size = new System.Drawing.Size(73, 20);
            this.cb_buysellflag.TabIndex = 31;
            // 
            // l_buysellflag
            // 
            this.l_buysellflag.AutoSize = true;
            this.l_buysellflag.ForeColor = System.Drawing.Color.DimGray;
            this.l_buysellflag.Location = new System.Drawing.Point(219, 6);
            this.l_buysellflag.Name = "l_buysellflag";
            this.l_buysellflag.Size = new System.Drawing.Size(53, 12);
            this.l_buysellflag.TabIndex = 32;
            this.l_buysellflag.Text = "买卖方向";
            // 
            // b_reset
            // 
            this.b_reset.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_reset.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.b_reset.ForeColor = System.Drawing.Color.Black;
            this.b_reset.Location = new System.Drawing.Point(833, 2);
            this.b_reset.Margin = new System.Windows.Forms.Padding(0);
            this.b_reset.Name = "b_reset";
            this.b_reset.Size = new System.Drawing.Size(56, 22);
            this.b_reset.TabIndex = 28;
            this.b_reset.Text = "重置";
            this.b_reset.UseVisualStyleBackColor = true;
            this.b_reset.Click += new System.EventHandler(this.b_reset_Click);
            // 
            // l_time
            // 
            this.l_time.AutoSize = true;
            this.l_time.ForeColor = System.Drawing.Color.DimGray;
            this.l_time.Location = new System.Drawing.Point(15, 4);
            this.l_time.Name = "l_time";
            this.l_time.Size = new System.Drawing.Size(77, 12);
            this.l_time.TabIndex = 25;
            this.l_time.Text = "启始履约日期";
            // 
            // nud_interval
            // 
            this.nud_interval.Location = new System.Drawing.Point(617, 3);
            this.nud_interval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_interval.Name = "nud_interval";
            this.nud_interval.Size = new System.Drawing.Size(49, 21);
            this.nud_interval.TabIndex = 4;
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
            this.l_interval.Location = new System.Drawing.Point(541, 6);
            this.l_interval.Name = "l_interval";
            this.l_interval.Size = new System.Drawing.Size(77, 12);
            this.l_interval.TabIndex = 24;
            this.l_interval.Text = "监控频率(秒)";
            // 
            // l_qty
            // 
            this.l_qty.AutoSize = true;
            this.l_qty.ForeColor = System.Drawing.Color.DimGray;
            this.l_qty.Location = new System.Drawing.Point(364, 7);
            this.l_qty.Name = "l_qty";
            this.l_qty.Size = new System.Drawing.Size(53, 12);
            this.l_qty.TabIndex = 22;
            this.l_qty.Text = "履约数量";
            // 
            // b_monitor
            // 
            this.b_monitor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_monitor.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.b_monitor.ForeColor = System.Drawing.Color.Black;
            this.b_monitor.Location = new System.Drawing.Point(747, 2);
            this.b_monitor.Margin = new System.Windows.Forms.Padding(0);
            this.b_monitor.Name = "b_monitor";
            this.b_monitor.Size = new System.Drawing.Size(65, 22);
            this.b_monitor.TabIndex = 5;
            this.b_monitor.Text = "开启监控";
            this.b_monitor.UseVisualStyleBackColor = true;
            this.b_monitor.Click += new System.EventHandler(this.b_monitor_Click);
            // 
            // ntViewTool
            // 
            this.ntViewTool.BackColor = System.Drawing.SystemColors.Menu;
            this.ntViewTool.CurPage = 0;
            this.ntViewTool.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ntViewTool.Location = new System.Drawing.Point(0, 443);
            this.ntViewTool.Margin = new System.Windows.Forms.Padding(0);
            this.ntViewTool.MaxPage = 0;
            this.ntViewTool.Name = "ntViewTool";
            this.ntViewTool.OperateRight = 0;
            this.ntViewTool.PageRecordCount = 50;
            this.ntViewTool.Size = new System.Drawing.Size(1140, 23);
            this.ntViewTool.TabIndex = 11;
            this.ntViewTool.PageChangeEvent += new HolyskyComm.tool.HSViewTool.PageChange(this.ntViewTool_PageChangeEvent);
            // 
            // timer_monitor
            // 
            this.timer_monitor.Interval = 1000;
            this.timer_monitor.Tick += new System.EventHandler(this.timer_monitor_Tick);
            // 
            // WaitInOutStorageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1140, 466);
            this.Controls.Add(this.view_main);
            this.Controls.Add(this.ntViewTool);
            this.Controls.Add(this.p_tool);
            this.DockAreas = ((DockForm.DockAreas)(((((DockForm.DockAreas.DockLeft | DockForm.DockAreas.DockRight) 
            | DockForm.DockAreas.DockTop) 
            | DockForm.DockAreas.DockBottom) 
            | DockForm.DockAreas.Document)));
            this.KeyPreview = true;
            this.Name = "WaitInOutStorageForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.TabText = "待出入库单监控";
            this.Text = "待出入库单监控";
            this.menu_view.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.view_main)).EndInit();
            this.p_tool.ResumeLayout(false);
            this.p_tool.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_interval)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ContextMenuStrip menu_view;
        private System.Windows.Forms.DataGridView view_main;
        private System.Windows.Forms.ToolStripMenuItem menuitem_schedule;
        private System.Windows.Forms.Panel p_tool;
        private System.Windows.Forms.ComboBox cb_buysellflag;
        private System.Windows.Forms.Label l_buysellflag;
        private System.Windows.Forms.Button b_reset;
        private System.Windows.Forms.Label l_time;
        private System.Windows.Forms.NumericUpDown nud_interval;
        private System.Windows.Forms.Label l_interval;
        private System.Windows.Forms.Label l_qty;
        private System.Windows.Forms.Button b_monitor;
        private System.Windows.Forms.DateTimePicker dtp_time;
        private HolyskyComm.tool.HSViewTool ntViewTool;
        private System.Windows.Forms.Timer timer_monitor;
        private System.Windows.Forms.TextBox t_qty;
    }
}
