/*
 * Declares a callback type for refreshing the view, with three flags: zoom-to-fit, centering and
 * showing errors.
 */
namespace PELSAVIA.Editor.Generation
{
    public delegate void HandlerRefreshUI(bool zoomFit, bool center, bool showErrors);
}
