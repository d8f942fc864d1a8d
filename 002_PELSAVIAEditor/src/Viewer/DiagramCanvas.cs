using PELSAVIA.Editor.Generation;
using PELSAVIA.Editor.Helpers;
using PELSAVIA.Editor.UI;
using PELSAVIA.Editor.Utilities;
using PELSAVIA.Editor.Windows;
using PELSAVIA.Editor.WorkingDirectory;
using Gnerx.Messaging;
using System.Collections.Concurrent;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PELSAVIA.Editor.UI.Helpers;
using Gnerx.Libraries.Logging;
using PELSAVIA.Editor.Shapes;
using PELSAVIA.Editor.Serialization;
using PELSAVIA.Editor.DiagramModel;
using PELSAVIA.Editor.Diagram;
using PELSAVIA.Editor.Diagram.Constraints;
using Gnerx.Libraries.Collections;
using Gnerx.Libraries.Diagram;
using Gnerx.Tools.Java;
using PELSAVIA.Editor.DBdef;

namespace PELSAVIA.Editor.Viewer
{
    /// <summary>
    /// Receives statistics about the current diagram as one preformatted text summary, so
    /// subscribers display it rather than parse individual values.
    /// </summary>
    public delegate void HandlerStatistics(string statistics);
}
