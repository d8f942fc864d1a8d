// Stand-in for the maker's Gnerx text alignment, written from how the player calls it.
namespace Gnerx.Tools.Text
{
    public enum GTextAlign
    {
        Left,
        Center,
        Right,
        Justify
    }
}
