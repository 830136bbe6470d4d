// Stand-in for the docking library that the program names (DockForm.dll). It is a small plain
// implementation written for this project: it mirrors only the public shape the program uses.
using System;

namespace DockForm
{
    /// <summary>
    /// Where a content may be docked. The values follow the usual docking-library numbering, so
    /// combined values read the same as there. This stand-in lays out Document and DockRight only;
    /// the other areas are accepted and kept.
    /// </summary>
    [Flags]
    public enum DockAreas
    {
        Float = 1,
        DockLeft = 2,
        DockRight = 4,
        DockTop = 8,
        DockBottom = 16,
        Document = 32,
    }

    /// <summary>
    /// Where a content is shown in its DockPanel.
    /// </summary>
    public enum DockState
    {
        /// <summary>Not in a panel.</summary>
        Unknown = 0,
        /// <summary>A tab in the document area that fills the panel.</summary>
        Document,
        /// <summary>A tab in the area at the right of the panel.</summary>
        DockRight,
        /// <summary>Still in the panel's Contents, but not shown.</summary>
        Hidden,
    }

    /// <summary>
    /// How documents are presented. The stand-in always shows them as tabs.
    /// </summary>
    public enum DocumentStyle
    {
        DockingWindow = 0,
    }
}
