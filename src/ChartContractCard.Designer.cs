namespace MemberRiskClient
{
    partial class ChartContractCard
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menu_view = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // menu_view
            // 
            this.menu_view.Name = "menu_view";
            this.menu_view.Size = new System.Drawing.Size(153, 26);
            this.menu_view.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menu_view_ItemClicked);
            // 
            // ChartContractCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ContextMenuStrip = this.menu_view;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ChartContractCard";
            this.Size = new System.Drawing.Size(180, 315);
            this.Load += new System.EventHandler(this.ChartContractCard_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ChartContractCard_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ChartContractCard_MouseMove);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ChartContractCard_MouseDoubleClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ChartContractCard_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ChartContractCard_MouseDown);
            this.SizeChanged += new System.EventHandler(this.ChartContractCard_SizeChanged);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip menu_view;
    }
}
