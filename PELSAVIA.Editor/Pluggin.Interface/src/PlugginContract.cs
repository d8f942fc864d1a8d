namespace PELSAVIA.Editor.Pluggin.Interface
{
    /// <summary>
    /// Root of the editor's plug-in contracts; each kind of plug-in has its own sub-namespace
    /// (Generation).
    /// </summary>
    public static class PlugginContract
    {
    }
}
