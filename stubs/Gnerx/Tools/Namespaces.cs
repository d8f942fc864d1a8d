// Stand-in for the maker's Gnerx namespaces that the programs import without naming a type in them.
namespace Gnerx.Tools.IO
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GIO
    {
    }
}

namespace Gnerx.Tools.WinForm
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GWinForm
    {
    }
}
