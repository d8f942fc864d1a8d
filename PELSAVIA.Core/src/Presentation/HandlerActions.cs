namespace PELSAVIA.Core.Presentation
{
    /// <summary>Actions proposed by a click in a scene area.</summary>
    public delegate void HandlerActions(PELSAVIA.Core.Data.Action[] actions);
}
