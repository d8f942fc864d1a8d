/*
 * Declares a callback type that receives statistics as a single string.
 */
using PELSAVIA.Editor.Generation;
using System.Collections.Concurrent;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PELSAVIA.Editor.Viewer
{
    public delegate void HandlerStatistics(string statistics);
}
