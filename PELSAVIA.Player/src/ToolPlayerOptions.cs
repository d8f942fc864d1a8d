/*
 * Player settings passed to the options dialog, built over the languages the user may choose from.
 */
using System.Windows.Forms;
using Gnerx.Tools.Control.WinForm;
using PELSAVIA.Core;
using PELSAVIA.Player;
namespace PELSAVIA.Player
{
    public class ToolPlayerOptions : ToolOptions
    {
        public ToolPlayerOptions(System.Globalization.CultureInfo[] languages)
            : base(languages)
        {
        }
    }
}
