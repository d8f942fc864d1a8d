// Stand-in for the maker's Gnerx application parameters, written from how the two programs set them.
using System.Windows.Forms;

namespace Gnerx.AppFramework
{
    /// <summary>The controls a program hands to the shell, which wires them; a struct, so default() is usable.</summary>
    public struct GApplicationParameters
    {
        public ToolStripItem BtnAbout;
        public ToolStripItem BtnChangeConfidentialityPassword;
        public ToolStripItem BtnChangeEditionPassword;
        public ToolStripItem BtnChangeReadPassword;
        public ToolStripItem BtnConfidentiality;
        public ToolStripItem BtnDonate;
        public ToolStripItem BtnFileClose;
        public ToolStripItem BtnFileExport;
        public ToolStripItem BtnFileImport;
        public ToolStripItem BtnFileLoadContext;
        public ToolStripItem BtnFileNew;
        public ToolStripItem BtnFileOpen;
        public ToolStripItem BtnFilePrint;
        public ToolStripItem BtnFileRun;
        public ToolStripItem BtnFileSave;
        public ToolStripItem BtnFileSaveAs;
        public ToolStripItem BtnFileSaveContext;
        public ToolStripItem BtnFullScreen;
        public ToolStripItem BtnTrayFileQuit;
        public ToolStripComboBox CbbLanguages;
        public bool CreateFileAssociation;
        public ToolStripStatusLabel LblStatus;
        public Control MainControl;
        public Form MainForm;
        public ToolStripProgressBar TbpProgress;
        public ToolStripTextBox TbxEnterConfidentialityPassword;
        public NotifyIcon TrayControl;
    }
}
