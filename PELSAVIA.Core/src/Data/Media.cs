using Gnerx.Tools.Collection.Graph;

namespace PELSAVIA.Core.Data
{
    /// <summary>
    /// A picture or sound stored in the game file, under the folder of its kind.
    /// </summary>
    public class Media : G2DGraphElement
    {
        public int Id { get; internal set; }

        /// <summary>Short file name inside the game's DB folder of its kind.</summary>
        public string Filename { get; set; } = string.Empty;

        /// <summary>A kind returned by Model.GetMediaKind: "Image", "Sound" or "Video".</summary>
        public string Kind { get; set; } = string.Empty;
        public string Label { get; set; } = string.Empty;
    }
}
