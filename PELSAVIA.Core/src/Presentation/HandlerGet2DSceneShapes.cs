using Gnerx.Tools.Presentation;

namespace PELSAVIA.Core.Presentation
{
    /// <summary>Asks the shapes of the scene to draw, bottom first.</summary>
    public delegate G2DSceneShape[] HandlerGet2DSceneShapes();
}
