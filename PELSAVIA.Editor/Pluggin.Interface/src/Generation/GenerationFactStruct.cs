using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace PELSAVIA.Editor.Pluggin.Interface.Generation
{
    /// <summary>
    /// A fact (chapter) as handed to a generator mod, or as read by the text scanner.
    /// </summary>
    public struct GenerationFactStruct
    {
        /// <summary>Identifier of the fact within the generation.</summary>
        public long Id;
        public string Label;
        /// <summary>Label preceded by the labels of its parents, separated by "/".</summary>
        public string FullLabel;
        /// <summary>Chapter number; negative when the fact is known by its label only.</summary>
        public int Number;
        public string RtfText;
        public string PlainText;
        /// <summary>Sound files of the fact.</summary>
        public string[] SoundFiles;
        /// <summary>Image areas of the fact's scene.</summary>
        public GenerationImageStruct[] Images;
        /// <summary>The merged scene image, or null.</summary>
        public Image MergedImage;
        public bool InitialyVisited;
        /// <summary>X position on the graph.</summary>
        public double PosX;
        /// <summary>Y position on the graph.</summary>
        public double PosY;
        /// <summary>Path of the merged scene image.</summary>
        public string MergedImagePath;
        /// <summary>The fact's actions (choices).</summary>
        public List<GenerationActionStruct> ActionStructs;

        /// <summary>File name part of <see cref="MergedImagePath"/>.</summary>
        public string MergedImageFile
        {
            get { return Path.GetFileName(MergedImagePath ?? string.Empty); }
        }
    }
}
