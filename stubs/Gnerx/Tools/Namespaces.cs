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

namespace Gnerx.AppFramework.Preferences.UserData
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GUserData
    {
    }
}

namespace Gnerx.Languages
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GLanguages
    {
    }
}

namespace Gnerx.Languages.XmlHelpers
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GXmlHelpers
    {
    }
}

namespace Gnerx.Tools.Control.Common
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GCommon
    {
    }
}

namespace Gnerx.Tools.InterfaceInstanciator
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GInterfaceInstanciator
    {
    }
}

namespace Gnerx.Tools.Logging
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GLogging
    {
    }
}

namespace Gnerx.Tools.Presentation.Controls
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GControls
    {
    }
}

namespace Gnerx.Tools.Presentation.Draw
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GDraw
    {
    }
}

namespace Gnerx.Tools.StateUtility
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GStateUtility
    {
    }
}

namespace Gnerx.Tools.Threading
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GThreading
    {
    }
}

namespace Gnerx.Tools.Timer
{
    /// <summary>Placeholder: the programs import this namespace.</summary>
    public static class GTimer
    {
    }
}
