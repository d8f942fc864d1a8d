using Gnerx.Tools.Presentation;
using PELSAVIA.Core.Data;

namespace PELSAVIA.Core.Presentation
{
    /// <summary>
    /// A scene shape of a fact's area (Tag is the Fact_Media); it knows the fact whose scene it
    /// belongs to, so a click finds that fact's actions attached to the area.
    /// </summary>
    public class FactMediaShape : G2DSceneShape
    {
        public Fact Fact { get; set; }
    }
}
