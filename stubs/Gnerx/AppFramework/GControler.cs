// Stand-in for the maker's Gnerx document controller, written from how the two programs call it.
using System;
using System.IO;

namespace Gnerx.AppFramework
{
    public delegate void HandlerStatus(string status);
    public delegate void HandlerProgress(int position, int start, int total);

    /// <summary>
    /// The controler of one document: the application shell calls New, Open, Save, SaveAs and Close,
    /// which run the protected hooks a program's engine overrides.
    /// </summary>
    public class GControler
    {
        public GApplicationWinform Application { get; set; }

        /// <summary>The file of the open document, null when none is open.</summary>
        public string FileName { get; private set; }

        /// <summary>True while the document is a new one that has no name of its own yet.</summary>
        public bool IsFileTemporar { get; private set; }

        public bool IsOpen => FileName != null;
        public bool IsRunning { get; set; }

        /// <summary>Extension of the documents, without the dot.</summary>
        public virtual string FileExtension => "dat";
        public virtual string FileDescription => "Document";
        public virtual string ContextFileExtension => "sav";

        public event HandlerStatus OnStatus;
        public event HandlerProgress OnProgress;

        public virtual void Initialize()
        {
        }

        protected virtual bool InitializeInternal()
        {
            return true;
        }

        public bool New()
        {
            Close();
            string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + FileExtension);
            FileName = fileName;
            IsFileTemporar = true;
            if (!NewInternal())
            {
                FileName = null;
                IsFileTemporar = false;
                return false;
            }
            return true;
        }

        public bool Open(string fileName)
        {
            Close();
            FileName = fileName;
            if (!OpenInternal(fileName))
            {
                FileName = null;
                return false;
            }
            return true;
        }

        /// <summary>Saves under the current name; a temporary document is saved through SaveAs by the shell.</summary>
        public bool Save()
        {
            return IsOpen && SaveInternal();
        }

        public bool SaveAs(string fileName)
        {
            if (!IsOpen)
                return false;
            string previous = FileName;
            FileName = fileName;
            if (!SaveInternal())
            {
                FileName = previous;
                return false;
            }
            IsFileTemporar = false;
            return true;
        }

        public void Close()
        {
            if (!IsOpen)
                return;
            CloseInternal();
            FileName = null;
            IsFileTemporar = false;
            IsRunning = false;
        }

        /// <summary>Loads a saved play state; a file that cannot be read gives false.</summary>
        public bool LoadContext(string fileName)
        {
            try
            {
                return IsOpen && LoadContextInternal(fileName);
            }
            catch (IOException)
            {
                return false;
            }
        }

        public bool SaveContext(string fileName)
        {
            try
            {
                return IsOpen && SaveContextInternal(fileName);
            }
            catch (IOException)
            {
                return false;
            }
        }

        protected virtual bool NewInternal()
        {
            return false;
        }

        protected virtual bool OpenInternal(string fileName)
        {
            return false;
        }

        protected virtual bool SaveInternal()
        {
            return false;
        }

        protected virtual void CloseInternal()
        {
        }

        protected virtual bool LoadContextInternal(string fileName)
        {
            return false;
        }

        protected virtual bool SaveContextInternal(string fileName)
        {
            return false;
        }

        public virtual bool Import(string path)
        {
            return false;
        }

        public virtual bool Export(string directory)
        {
            return false;
        }

        public void SetStatus(string text)
        {
            OnStatus?.Invoke(text);
            System.Windows.Forms.Application.DoEvents();
        }

        public void SetStatus(bool success, string task)
        {
            SetStatus(task + (success ? ": done" : ": failed"));
        }

        public void SetProgress(int current, int start, int total)
        {
            OnProgress?.Invoke(current, start, total);
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
