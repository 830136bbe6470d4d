// Stand-in for the docking library that the program names (DockForm.dll). It is a small plain
// implementation written for this project: it mirrors only the public shape the program uses.
using System;
using System.Windows.Forms;

namespace DockForm
{
    /// <summary>
    /// A form that can be shown inside a DockPanel as a tab. Until Show(DockPanel, DockState) is
    /// called it is an ordinary form, so Show() and ShowDialog() still work as usual. Inside a
    /// panel it is a child window (TopLevel false, no border, filling its tab).
    /// </summary>
    public class DockContent : Form
    {
        #region 成员

        private DockPanel m_oDockPanel = null;
        private DockState m_enDockState = DockState.Unknown;
        /// <summary>
        /// The last visible state; a hidden content comes back there when it is activated.
        /// </summary>
        private DockState m_enShownState = DockState.Unknown;
        private TabPage m_oHostPage = null;
        private bool m_bCloseButton = true;
        private bool m_bHideOnClose = false;
        private string m_szTabText = null;
        private DockAreas m_enDockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight
            | DockAreas.DockTop | DockAreas.DockBottom | DockAreas.Document;

        #endregion

        #region 属性

        /// <summary>
        /// The panel this content is in, or null.
        /// </summary>
        public DockPanel DockPanel
        {
            get { return m_oDockPanel; }
        }

        /// <summary>
        /// Where the content is shown; Unknown when it is not in a panel.
        /// </summary>
        public DockState DockState
        {
            get { return m_enDockState; }
        }

        /// <summary>
        /// Whether the user may close the content from the panel's close button.
        /// </summary>
        public bool CloseButton
        {
            get { return m_bCloseButton; }
            set
            {
                m_bCloseButton = value;
                if (m_oDockPanel != null)
                {
                    m_oDockPanel.RefreshCloseButtons();
                }
            }
        }

        /// <summary>
        /// When true, the panel's close button only hides the content: it stays in Contents and
        /// comes back on Activate or Show. Close() itself always closes.
        /// </summary>
        public bool HideOnClose
        {
            get { return m_bHideOnClose; }
            set { m_bHideOnClose = value; }
        }

        /// <summary>
        /// The caption of the content's tab; falls back to Text when not set.
        /// </summary>
        public string TabText
        {
            get { return m_szTabText ?? Text; }
            set
            {
                m_szTabText = value;
                RefreshTab();
            }
        }

        /// <summary>
        /// The areas the content may be shown in. Show checks the requested state against it.
        /// </summary>
        public DockAreas DockAreas
        {
            get { return m_enDockAreas; }
            set { m_enDockAreas = value; }
        }

        /// <summary>
        /// The tab page that hosts the content while it is in a panel.
        /// </summary>
        internal TabPage HostPage
        {
            get { return m_oHostPage; }
        }

        internal DockState ShownState
        {
            get { return m_enShownState; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Puts the content into the panel in the given state (Document or DockRight) and brings
        /// its tab forward. Showing it again in the same panel moves it to that state if needed
        /// and activates it.
        /// </summary>
        public void Show(DockPanel dockPanel, DockState dockState)
        {
            if (dockPanel == null)
            {
                throw new ArgumentNullException("dockPanel");
            }
            DockAreas enArea;
            if (dockState == DockState.Document)
            {
                enArea = DockAreas.Document;
            }
            else if (dockState == DockState.DockRight)
            {
                enArea = DockAreas.DockRight;
            }
            else
            {
                throw new ArgumentOutOfRangeException("dockState", dockState, "Only Document and DockRight can be shown.");
            }
            if ((m_enDockAreas & enArea) == 0)
            {
                throw new InvalidOperationException("DockAreas does not allow " + dockState + ".");
            }

            if (m_oDockPanel != null && m_oDockPanel != dockPanel)
            {
                m_oDockPanel.RemoveContent(this);
            }
            if (m_oHostPage == null)
            {
                m_oHostPage = new TabPage();
                m_oHostPage.Padding = new Padding(0);
            }
            if (m_oHostPage.Controls.Contains(this) == false)
            {
                // A top-level form cannot be added to Controls; TopLevel must go first.
                this.TopLevel = false;
                this.FormBorderStyle = FormBorderStyle.None;
                this.Dock = DockStyle.Fill;
                m_oHostPage.Controls.Add(this);
            }
            m_oDockPanel = dockPanel;
            m_enDockState = dockState;
            m_enShownState = dockState;
            dockPanel.AddContent(this, dockState);
            this.Visible = true;
            RefreshTab();
        }

        /// <summary>
        /// In a panel: shows the content again if it was hidden and brings its tab forward.
        /// Otherwise it activates the form as usual.
        /// </summary>
        public new void Activate()
        {
            if (m_oDockPanel == null)
            {
                base.Activate();
                return;
            }
            if (m_enDockState == DockState.Hidden)
            {
                Show(m_oDockPanel, m_enShownState);
                return;
            }
            m_oDockPanel.SelectContent(this);
        }

        /// <summary>
        /// What the panel's close button does: hide when HideOnClose, otherwise Close().
        /// </summary>
        internal void CloseFromPanel()
        {
            if (m_bHideOnClose && m_oDockPanel != null)
            {
                m_oDockPanel.HideContent(this);
                m_enDockState = DockState.Hidden;
                this.Visible = false;
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Forgets the panel; the panel calls this after taking the content out of Contents.
        /// </summary>
        internal void DetachFromPanel(bool bDisposingPanel)
        {
            if (m_oHostPage != null && bDisposingPanel == false)
            {
                if (m_oHostPage.Controls.Contains(this))
                {
                    m_oHostPage.Controls.Remove(this);
                }
                m_oHostPage.Dispose();
            }
            m_oHostPage = null;
            m_oDockPanel = null;
            m_enDockState = DockState.Unknown;
        }

        private void RefreshTab()
        {
            if (m_oDockPanel != null && m_oHostPage != null)
            {
                m_oDockPanel.RefreshTab(this);
            }
        }

        #endregion

        #region 重载

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_szTabText == null)
            {
                RefreshTab();
            }
        }

        /// <summary>
        /// A closed content leaves its panel. Close() runs the normal close path (Closing,
        /// FormClosing, FormClosed, Dispose); disposing is the path that always runs, so the
        /// content is taken out in both places.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (m_oDockPanel != null)
            {
                m_oDockPanel.RemoveContent(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_oDockPanel != null)
            {
                m_oDockPanel.RemoveContent(this);
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
