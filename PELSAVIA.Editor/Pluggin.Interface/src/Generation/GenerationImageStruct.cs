namespace PELSAVIA.Editor.Pluggin.Interface.Generation
{
    /// <summary>
    /// An image area of a fact's scene, in percent of the scene.
    /// </summary>
    public struct GenerationImageStruct
    {
        public double X;
        public double Y;
        public double Width;
        public double Height;
        /// <summary>File name of the image media.</summary>
        public string FileName;
    }
}
