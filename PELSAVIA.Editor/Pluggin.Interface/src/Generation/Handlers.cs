namespace PELSAVIA.Editor.Pluggin.Interface.Generation
{
    /// <summary>Lists the custom files of a mod whose names match a filter.</summary>
    public delegate string[] ListCustomFilesHandler(IGeneratorMod mod, string filter);
    /// <summary>Reports progress: current value between start and end, with a status text.</summary>
    public delegate void HandlerImportProgress(int current, int start, int end, string text);
    /// <summary>Gets the text of a custom file of a mod.</summary>
    public delegate string HandlerGetFileText(IGeneratorMod mod, string fileName);
    /// <summary>Designates a fact by label.</summary>
    public delegate bool HandlerFactDesignationLabel(string label);
    /// <summary>Designates a fact by number.</summary>
    public delegate bool HandlerFactDesignationNum(int number);
    /// <summary>Imports a fact by label.</summary>
    public delegate bool HandlerFactLabel(string name, string description);
    /// <summary>Imports a fact by label at a graph position.</summary>
    public delegate bool HandlerFactNamePosXPosY(string name, string description, double posX, double posY);
    /// <summary>Imports a fact by number.</summary>
    public delegate bool HandlerFactNum(int number, string description);
    /// <summary>Imports a media of a fact; kind is "Image" or "Sound".</summary>
    public delegate bool HandlerFactMedia(string name, string path, string kind);
    /// <summary>Imports an action between facts given by label; condition is like "helmet=True,key=False".</summary>
    public delegate bool HandlerRelationLabel(string nameSrc, string nameDst, string text, string condition);
    /// <summary>Imports an action from a fact label to a fact number.</summary>
    public delegate bool HandlerRelationNameNum(string nameSrc, int numDst, string text, string condition);
    /// <summary>Imports an action between facts given by number.</summary>
    public delegate bool HandlerRelationNum(int numSrc, int numDst, string text, string condition);
    /// <summary>Imports an action from a fact number to a fact label.</summary>
    public delegate bool HandlerRelationNumLabel(int numSrc, string nameDst, string text, string condition);
}
