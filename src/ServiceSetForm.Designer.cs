namespace MemberRiskClient
{
    partial class ServiceSetForm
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

        #region Windows Form Designer generated code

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
            this.dataGridView_service = new System.Windows.Forms.DataGridView();
            this.col_service_check = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_service_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_service_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_runmode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.b_link_delete = new System.Windows.Forms.Button();
            this.b_link_edit = new System.Windows.Forms.Button();
            this.b_link_add = new System.Windows.Forms.Button();
            this.dataGridView_link = new System.Windows.Forms.DataGridView();
            this.col_link_check = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col_link_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_link_url = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_link_port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_link_safeport = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_link_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_link_timespan = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_link_info = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.b_cancle = new System.Windows.Forms.Button();
            this.b_save = new System.Windows.Forms.Button();
            this.p_main = new System.Windows.Forms.Panel();
            this.b_speedtest = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.b_service_delete = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.b_service_edit = new System.Windows.Forms.Button();
            this.b_service_add = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_service)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_link)).BeginInit();
            this.p_main.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView_service
            // 
            this.dataGridView_service.AllowUserToAddRows = false;
            this.dataGridView_service.AllowUserToDeleteRows = false;
            this.dataGridView_service.AllowUserToResizeColumns = false;
            this.dataGridView_service.AllowUserToResizeRows = false;
            this.dataGridView_service.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_service.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_service.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_service.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_service.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_service_check,
            this.col_service_name,
            this.col_service_id,
            this.col_runmode});
            this.dataGridView_service.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView_service.Location = new System.Drawing.Point(12, 25);
            this.dataGridView_service.MultiSelect = false;
            this.dataGridView_service.Name = "dataGridView_service";
            this.dataGridView_service.RowHeadersWidth = 30;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView_service.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView_service.RowTemplate.Height = 23;
            this.dataGridView_service.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_service.Size = new System.Drawing.Size(414, 143);
            this.dataGridView_service.TabIndex = 0;
            this.dataGridView_service.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_service_CellDoubleClick);
            this.dataGridView_service.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView_service_RowPostPaint);
            this.dataGridView_service.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_service_CellClick);
            // 
            // col_service_check
            // 
            this.col_service_check.FillWeight = 18.39779F;
            this.col_service_check.HeaderText = "";
            this.col_service_check.Name = "col_service_check";
            this.col_service_check.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_service_check.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // col_service_name
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.col_service_name.DefaultCellStyle = dataGridViewCellStyle3;
            this.col_service_name.FillWeight = 162.8205F;
            this.col_service_name.HeaderText = "名称";
            this.col_service_name.Name = "col_service_name";
            this.col_service_name.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col_service_id
            // 
            this.col_service_id.HeaderText = "ID";
            this.col_service_id.Name = "col_service_id";
            this.col_service_id.Visible = false;
            // 
            // col_runmode
            // 
            this.col_runmode.HeaderText = "运行模式";
            this.col_runmode.Name = "col_runmode";
            // 
            // b_link_delete
            // 
            this.b_link_delete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_link_delete.Location = new System.Drawing.Point(126, 400);
            this.b_link_delete.Name = "b_link_delete";
            this.b_link_delete.Size = new System.Drawing.Size(44, 23);
            this.b_link_delete.TabIndex = 6;
            this.b_link_delete.Text = "删除";
            this.b_link_delete.UseVisualStyleBackColor = true;
            this.b_link_delete.Visible = false;
            this.b_link_delete.Click += new System.EventHandler(this.b_link_delete_Click);
            // 
            // b_link_edit
            // 
            this.b_link_edit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_link_edit.Location = new System.Drawing.Point(76, 400);
            this.b_link_edit.Name = "b_link_edit";
            this.b_link_edit.Size = new System.Drawing.Size(44, 23);
            this.b_link_edit.TabIndex = 5;
            this.b_link_edit.Text = "编辑";
            this.b_link_edit.UseVisualStyleBackColor = true;
            this.b_link_edit.Visible = false;
            this.b_link_edit.Click += new System.EventHandler(this.b_link_edit_Click);
            // 
            // b_link_add
            // 
            this.b_link_add.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_link_add.Location = new System.Drawing.Point(26, 400);
            this.b_link_add.Name = "b_link_add";
            this.b_link_add.Size = new System.Drawing.Size(44, 23);
            this.b_link_add.TabIndex = 4;
            this.b_link_add.Text = "添加";
            this.b_link_add.UseVisualStyleBackColor = true;
            this.b_link_add.Visible = false;
            this.b_link_add.Click += new System.EventHandler(this.b_link_add_Click);
            // 
            // dataGridView_link
            // 
            this.dataGridView_link.AllowUserToAddRows = false;
            this.dataGridView_link.AllowUserToDeleteRows = false;
            this.dataGridView_link.AllowUserToResizeColumns = false;
            this.dataGridView_link.AllowUserToResizeRows = false;
            this.dataGridView_link.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_link.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView_link.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView_link.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_link_check,
            this.col_link_name,
            this.col_link_url,
            this.col_link_port,
            this.col_link_safeport,
            this.col_link_id,
            this.col_link_timespan,
            this.col_link_info});
            this.dataGridView_link.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView_link.Location = new System.Drawing.Point(12, 236);
            this.dataGridView_link.MultiSelect = false;
            this.dataGridView_link.Name = "dataGridView_link";
            this.dataGridView_link.RowHeadersWidth = 30;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.InactiveBorder;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView_link.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridView_link.RowTemplate.Height = 23;
            this.dataGridView_link.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_link.Size = new System.Drawing.Size(414, 158);
            this.dataGridView_link.TabIndex = 1;
            this.dataGridView_link.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_link_CellDoubleClick);
            this.dataGridView_link.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView_link_RowPostPaint);
            this.dataGridView_link.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_link_CellClick);
            // 
            // col_link_check
            // 
            this.col_link_check.FillWeight = 18.39779F;
            this.col_link_check.HeaderText = "";
            this.col_link_check.Name = "col_link_check";
            this.col_link_check.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_link_check.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.col_link_check.Width = 31;
            // 
            // col_link_name
            // 
            this.col_link_name.HeaderText = "名称";
            this.col_link_name.Name = "col_link_name";
            this.col_link_name.Width = 80;
            // 
            // col_link_url
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.col_link_url.DefaultCellStyle = dataGridViewCellStyle6;
            this.col_link_url.FillWeight = 169.0972F;
            this.col_link_url.HeaderText = "地址";
            this.col_link_url.Name = "col_link_url";
            this.col_link_url.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.col_link_url.Width = 150;
            // 
            // col_link_port
            // 
            this.col_link_port.FillWeight = 9.46202F;
            this.col_link_port.HeaderText = "端口";
            this.col_link_port.Name = "col_link_port";
            this.col_link_port.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.col_link_port.Visible = false;
            this.col_link_port.Width = 60;
            // 
            // col_link_safeport
            // 
            this.col_link_safeport.HeaderText = "安全端口";
            this.col_link_safeport.Name = "col_link_safeport";
            this.col_link_safeport.Visible = false;
            this.col_link_safeport.Width = 60;
            // 
            // col_link_id
            // 
            this.col_link_id.HeaderText = "ID";
            this.col_link_id.Name = "col_link_id";
            this.col_link_id.Visible = false;
            // 
            // col_link_timespan
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.col_link_timespan.DefaultCellStyle = dataGridViewCellStyle7;
            this.col_link_timespan.HeaderText = "响应";
            this.col_link_timespan.Name = "col_link_timespan";
            this.col_link_timespan.Width = 60;
            // 
            // col_link_info
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.col_link_info.DefaultCellStyle = dataGridViewCellStyle8;
            this.col_link_info.HeaderText = "速度";
            this.col_link_info.Name = "col_link_info";
            this.col_link_info.Width = 60;
            // 
            // b_cancle
            // 
            this.b_cancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_cancle.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_cancle.Location = new System.Drawing.Point(378, 422);
            this.b_cancle.Name = "b_cancle";
            this.b_cancle.Size = new System.Drawing.Size(45, 23);
            this.b_cancle.TabIndex = 12;
            this.b_cancle.Text = "关闭";
            this.b_cancle.UseVisualStyleBackColor = true;
            this.b_cancle.Click += new System.EventHandler(this.b_cancle_Click);
            // 
            // b_save
            // 
            this.b_save.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_save.Location = new System.Drawing.Point(321, 422);
            this.b_save.Name = "b_save";
            this.b_save.Size = new System.Drawing.Size(45, 23);
            this.b_save.TabIndex = 10;
            this.b_save.Text = "确认";
            this.b_save.UseVisualStyleBackColor = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // p_main
            // 
            this.p_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.p_main.BackColor = System.Drawing.Color.WhiteSmoke;
            this.p_main.Controls.Add(this.b_speedtest);
            this.p_main.Controls.Add(this.b_link_delete);
            this.p_main.Controls.Add(this.b_link_edit);
            this.p_main.Controls.Add(this.label2);
            this.p_main.Controls.Add(this.b_link_add);
            this.p_main.Controls.Add(this.b_service_delete);
            this.p_main.Controls.Add(this.label1);
            this.p_main.Controls.Add(this.b_service_edit);
            this.p_main.Controls.Add(this.dataGridView_link);
            this.p_main.Controls.Add(this.b_service_add);
            this.p_main.Controls.Add(this.b_save);
            this.p_main.Controls.Add(this.b_cancle);
            this.p_main.Controls.Add(this.dataGridView_service);
            this.p_main.Location = new System.Drawing.Point(2, 27);
            this.p_main.Name = "p_main";
            this.p_main.Size = new System.Drawing.Size(441, 453);
            this.p_main.TabIndex = 13;
            // 
            // b_speedtest
            // 
            this.b_speedtest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_speedtest.Location = new System.Drawing.Point(176, 422);
            this.b_speedtest.Name = "b_speedtest";
            this.b_speedtest.Size = new System.Drawing.Size(44, 23);
            this.b_speedtest.TabIndex = 16;
            this.b_speedtest.Text = "测速";
            this.b_speedtest.UseVisualStyleBackColor = true;
            this.b_speedtest.Click += new System.EventHandler(this.b_speedtest_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Location = new System.Drawing.Point(15, 215);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "服务器配置详情";
            // 
            // b_service_delete
            // 
            this.b_service_delete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_service_delete.Location = new System.Drawing.Point(126, 173);
            this.b_service_delete.Name = "b_service_delete";
            this.b_service_delete.Size = new System.Drawing.Size(44, 23);
            this.b_service_delete.TabIndex = 3;
            this.b_service_delete.Text = "删除";
            this.b_service_delete.UseVisualStyleBackColor = true;
            this.b_service_delete.Visible = false;
            this.b_service_delete.Click += new System.EventHandler(this.b_service_delete_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(14, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(215, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "服务器 (双击服务列表可切换运行模式)";
            // 
            // b_service_edit
            // 
            this.b_service_edit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_service_edit.Location = new System.Drawing.Point(76, 173);
            this.b_service_edit.Name = "b_service_edit";
            this.b_service_edit.Size = new System.Drawing.Size(44, 23);
            this.b_service_edit.TabIndex = 2;
            this.b_service_edit.Text = "编辑";
            this.b_service_edit.UseVisualStyleBackColor = true;
            this.b_service_edit.Visible = false;
            this.b_service_edit.Click += new System.EventHandler(this.b_service_edit_Click);
            // 
            // b_service_add
            // 
            this.b_service_add.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.b_service_add.Location = new System.Drawing.Point(26, 173);
            this.b_service_add.Name = "b_service_add";
            this.b_service_add.Size = new System.Drawing.Size(44, 23);
            this.b_service_add.TabIndex = 1;
            this.b_service_add.Text = "添加";
            this.b_service_add.UseVisualStyleBackColor = true;
            this.b_service_add.Visible = false;
            this.b_service_add.Click += new System.EventHandler(this.b_service_add_Click);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // ServiceSetForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = this.b_cancle;
            this.ClientSize = new System.Drawing.Size(445, 482);
            this.Controls.Add(this.p_main);
            this.MaximumSize = new System.Drawing.Size(445, 482);
            this.MinimumSize = new System.Drawing.Size(445, 482);
            this.Name = "ServiceSetForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "网络设置";
            this.Load += new System.EventHandler(this.ServiceSetForm_Load);
            this.Controls.SetChildIndex(this.p_main, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_service)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_link)).EndInit();
            this.p_main.ResumeLayout(false);
            this.p_main.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView_service;
        private System.Windows.Forms.DataGridView dataGridView_link;
        private System.Windows.Forms.Button b_link_delete;
        private System.Windows.Forms.Button b_link_edit;
        private System.Windows.Forms.Button b_link_add;
        private System.Windows.Forms.Button b_cancle;
        private System.Windows.Forms.Button b_save;
        private System.Windows.Forms.Panel p_main;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button b_service_delete;
        private System.Windows.Forms.Button b_service_edit;
        private System.Windows.Forms.Button b_service_add;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_service_check;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_service_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_service_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_runmode;
        private System.Windows.Forms.Button b_speedtest;
        private System.Windows.Forms.DataGridViewCheckBoxColumn col_link_check;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_link_name;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_link_url;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_link_port;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_link_safeport;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_link_id;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_link_timespan;
        private System.Windows.Forms.DataGridViewTextBoxColumn col_link_info;
    }
}
