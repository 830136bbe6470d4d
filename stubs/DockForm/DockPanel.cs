// Stand-in for the docking library that the program names (DockForm.dll). It is a small plain
// implementation written for this project: it mirrors only the public shape the program uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DockForm
{
    /// <summary>
    /// A control that hosts DockContent forms as tabs: Document contents in a tab control that
    /// fills the panel, DockRight contents in a second tab control at the right, sized by
    /// DockRightPortion and resizable with a splitter. Each area has a small close button for its
    /// selected tab. No floating, auto-hide or drag-and-drop docking.
    /// </summary>
    public class DockPanel : Control
    {
        #region 成员

        private const int CLOSE_BUTTON_SIZE = 18;
        private const int MIN_AREA_WIDTH = 40;

        private readonly List<DockContent> m_lstContents = new List<DockContent>();
        private readonly ReadOnlyCollection<DockContent> m_oContents;
        private readonly TabControl m_tabDocument = new TabControl();
        private readonly TabControl m_tabRight = new TabControl();
        private readonly Splitter m_splitterRight = new Splitter();
        private readonly Button m_btnCloseDocument = new Button();
        private readonly Button m_btnCloseRight = new Button();
        private readonly ImageList m_imgIcons = new ImageList();

        private double m_dbDockRightPortion = 0.25;
        private DocumentStyle m_enDocumentStyle = DocumentStyle.DockingWindow;
        private bool m_bShowDocumentIcon = false;
        private DockContent m_oActiveAutoHideContent = null;
        /// <summary>
        /// Set while the panel sizes the right area itself, so that SplitterMoved does not
        /// overwrite DockRightPortion.
        /// </summary>
        private bool m_bSizingRight = false;

        #endregion

        #region 构造

        public DockPanel()
        {
            m_oContents = new ReadOnlyCollection<DockContent>(m_lstContents);

            m_imgIcons.ColorDepth = ColorDepth.Depth32Bit;
            m_imgIcons.ImageSize = new Size(16, 16);

            m_tabDocument.Dock = DockStyle.Fill;
            m_tabRight.Dock = DockStyle.Right;
            m_tabRight.Visible = false;
            m_splitterRight.Dock = DockStyle.Right;
            m_splitterRight.Visible = false;
            m_splitterRight.SplitterMoved += new SplitterEventHandler(SplitterRight_SplitterMoved);

            InitCloseButton(m_btnCloseDocument, m_tabDocument);
            InitCloseButton(m_btnCloseRight, m_tabRight);
            m_tabDocument.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);
            m_tabRight.SelectedIndexChanged += new EventHandler(Tab_SelectedIndexChanged);

            // Docking runs from the last control to the first, so the fill area goes in first.
            this.Controls.Add(m_tabDocument);
            this.Controls.Add(m_splitterRight);
            this.Controls.Add(m_tabRight);
            this.Controls.Add(m_btnCloseDocument);
            this.Controls.Add(m_btnCloseRight);
            m_btnCloseDocument.BringToFront();
            m_btnCloseRight.BringToFront();
            RefreshCloseButtons();
        }

        private void InitCloseButton(Button btn, TabControl tab)
        {
            btn.Text = "×";
            btn.Font = new Font(FontFamily.GenericSansSerif, 8F);
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.Size = new Size(CLOSE_BUTTON_SIZE, CLOSE_BUTTON_SIZE);
            btn.TabStop = false;
            btn.Tag = tab;
            btn.Click += new EventHandler(CloseButton_Click);
        }

        #endregion

        #region 属性

        /// <summary>
        /// The contents in this panel, in the order they were first shown; hidden contents
        /// included. Closing a content removes it.
        /// </summary>
        public ReadOnlyCollection<DockContent> Contents
        {
            get { return m_oContents; }
        }

        /// <summary>
        /// Width of the right area: a share of the panel's width when at most 1 (default 0.25),
        /// otherwise a width in pixels.
        /// </summary>
        public double DockRightPortion
        {
            get { return m_dbDockRightPortion; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "DockRightPortion must be positive.");
                }
                m_dbDockRightPortion = value;
                SizeRightArea();
            }
        }

        /// <summary>
        /// Accepted and kept; documents are always tabs.
        /// </summary>
        public DocumentStyle DocumentStyle
        {
            get { return m_enDocumentStyle; }
            set { m_enDocumentStyle = value; }
        }

        /// <summary>
        /// Whether tabs show their content's icon.
        /// </summary>
        public bool ShowDocumentIcon
        {
            get { return m_bShowDocumentIcon; }
            set
            {
                m_bShowDocumentIcon = value;
                m_tabDocument.ImageList = value ? m_imgIcons : null;
                m_tabRight.ImageList = value ? m_imgIcons : null;
                RefreshIcons();
            }
        }

        /// <summary>
        /// Accepted and kept; there is no auto-hide area.
        /// </summary>
        public DockContent ActiveAutoHideContent
        {
            get { return m_oActiveAutoHideContent; }
            set { m_oActiveAutoHideContent = value; }
        }

        #endregion

        #region 内容管理 (called by DockContent)

        /// <summary>
        /// Puts the content's tab page into the area of the state and selects it. The content has
        /// already placed itself on its page.
        /// </summary>
        internal void AddContent(DockContent content, DockState state)
        {
            TabControl target = (state == DockState.DockRight) ? m_tabRight : m_tabDocument;
            TabPage page = content.HostPage;

            if (page.Parent != target)
            {
                RemovePage(page);
                target.TabPages.Add(page);
            }
            if (m_lstContents.Contains(content) == false)
            {
                m_lstContents.Add(content);
            }
            target.SelectedTab = page;
            RefreshAreas();
        }

        /// <summary>
        /// Takes the content's tab out of its area but keeps it in Contents.
        /// </summary>
        internal void HideContent(DockContent content)
        {
            RemovePage(content.HostPage);
            RefreshAreas();
        }

        /// <summary>
        /// Takes the content out of Contents and out of the panel.
        /// </summary>
        internal void RemoveContent(DockContent content)
        {
            if (m_lstContents.Remove(content) == false && content.DockPanel != this)
            {
                return;
            }
            // While the panel itself is being disposed it takes its children down; the pages are
            // left alone then.
            bool bDisposingPanel = this.Disposing || this.IsDisposed;
            if (bDisposingPanel == false)
            {
                RemovePage(content.HostPage);
            }
            content.DetachFromPanel(bDisposingPanel);
            if (bDisposingPanel == false)
            {
                RefreshIcons();
                RefreshAreas();
            }
        }

        /// <summary>
        /// Takes a page out of its tab control, if it is in one. A selected page first hands the
        /// selection to its neighbour: Mono would mark the next tab selected without showing its page.
        /// </summary>
        private static void RemovePage(TabPage page)
        {
            TabControl tab = (page != null) ? page.Parent as TabControl : null;
            if (tab == null)
            {
                return;
            }
            int iIndex = tab.TabPages.IndexOf(page);
            if (iIndex == tab.SelectedIndex && tab.TabCount > 1)
            {
                tab.SelectedIndex = (iIndex + 1 < tab.TabCount) ? iIndex + 1 : iIndex - 1;
            }
            tab.TabPages.Remove(page);
        }

        /// <summary>
        /// Brings the content's tab forward.
        /// </summary>
        internal void SelectContent(DockContent content)
        {
            TabPage page = content.HostPage;
            TabControl tab = (page != null) ? page.Parent as TabControl : null;
            if (tab != null)
            {
                tab.SelectedTab = page;
                RefreshCloseButtons();
            }
        }

        /// <summary>
        /// Updates the tab's caption and the icons.
        /// </summary>
        internal void RefreshTab(DockContent content)
        {
            if (content.HostPage != null)
            {
                content.HostPage.Text = content.TabText;
                RefreshIcons();
            }
        }

        /// <summary>
        /// Rebuilds the tab icons from the contents. Indexes are reassigned every time, because
        /// a tab may keep the index of an image that another tab's removal has shifted.
        /// </summary>
        private void RefreshIcons()
        {
            m_imgIcons.Images.Clear();
            foreach (DockContent content in m_lstContents)
            {
                TabPage page = content.HostPage;
                if (page == null)
                {
                    continue;
                }
                if (m_bShowDocumentIcon && content.Icon != null)
                {
                    m_imgIcons.Images.Add(content.Icon);
                    page.ImageIndex = m_imgIcons.Images.Count - 1;
                }
                else
                {
                    page.ImageIndex = -1;
                }
            }
        }

        /// <summary>
        /// Each close button shows only while its area's selected content has CloseButton set.
        /// </summary>
        internal void RefreshCloseButtons()
        {
            RefreshCloseButton(m_btnCloseDocument, m_tabDocument);
            RefreshCloseButton(m_btnCloseRight, m_tabRight);
        }

        #endregion

        #region 布局

        private void RefreshAreas()
        {
            bool bRight = m_tabRight.TabCount > 0;
            if (m_tabRight.Visible != bRight)
            {
                m_tabRight.Visible = bRight;
                m_splitterRight.Visible = bRight;
                SizeRightArea();
            }
            RefreshCloseButtons();
        }

        private void SizeRightArea()
        {
            int iTotal = this.ClientSize.Width;
            if (iTotal <= 0)
            {
                return;
            }
            int iWidth = (m_dbDockRightPortion <= 1) ? (int)(iTotal * m_dbDockRightPortion) : (int)m_dbDockRightPortion;
            iWidth = Math.Max(MIN_AREA_WIDTH, Math.Min(iWidth, iTotal - MIN_AREA_WIDTH - m_splitterRight.Width));
            if (iWidth > 0 && m_tabRight.Width != iWidth)
            {
                m_bSizingRight = true;
                try
                {
                    m_tabRight.Width = iWidth;
                }
                finally
                {
                    m_bSizingRight = false;
                }
            }
        }

        private void RefreshCloseButton(Button btn, TabControl tab)
        {
            DockContent content = null;
            if (tab.Visible && tab.SelectedTab != null && tab.SelectedTab.Controls.Count > 0)
            {
                content = tab.SelectedTab.Controls[0] as DockContent;
            }
            btn.Visible = content != null && content.CloseButton;
            btn.Location = new Point(tab.Right - CLOSE_BUTTON_SIZE - 2, tab.Top + 2);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            SizeRightArea();
            base.OnLayout(levent);
            RefreshCloseButtons();
        }

        /// <summary>
        /// A tab reads as hidden while the panel is, so the close buttons are set again when the
        /// panel shows (the program hides it while it opens or activates a view).
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            RefreshCloseButtons();
        }

        #endregion

        #region 事件

        private void SplitterRight_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The user's width is kept in the same form, a share or pixels.
            if (m_bSizingRight == false && this.ClientSize.Width > 0)
            {
                m_dbDockRightPortion = (m_dbDockRightPortion <= 1)
                    ? (double)m_tabRight.Width / this.ClientSize.Width
                    : m_tabRight.Width;
            }
            RefreshCloseButtons();
        }

        private void Tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshCloseButtons();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            TabControl tab = ((Control)sender).Tag as TabControl;
            if (tab != null && tab.SelectedTab != null && tab.SelectedTab.Controls.Count > 0)
            {
                DockContent content = tab.SelectedTab.Controls[0] as DockContent;
                if (content != null && content.CloseButton)
                {
                    content.CloseFromPanel();
                }
            }
        }

        #endregion
    }
}
