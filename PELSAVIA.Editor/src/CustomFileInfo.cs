using System.ComponentModel;

namespace PELSAVIA.Editor
{
    namespace Generation
    {
        public class CustomFileInfo : INotifyPropertyChanged
        {
            private string m_name;
            private string m_renamedFrom;

            public event PropertyChangedEventHandler PropertyChanged;

            private void NotifyPropertyChanged(string info)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
            }

            public string Name
            {
                get { return m_name; }
                set
                {
                    // Assigning the same name raises no PropertyChanged, so no rename reaches the
                    // DB.
                    if (m_name != value)
                    {
                        m_renamedFrom = m_name;
                        m_name = value;
                        NotifyPropertyChanged("Name");
                        m_renamedFrom = null;
                    }
                }
            }

            public string Directory { get; set; }

            public CustomFileInfo()
            {
                // The placeholder is replaced by "newfile.txt" when the item is added to a mod's
                // custom file list.
                Name = "<Enter file name>";
            }

            public CustomFileInfo(string directory, string name)
            {
                Name = name;
                Directory = directory;
            }

            /// <summary>
            /// Built on each read from Directory and Name. With Directory unset it becomes "/"
            /// followed by the name. While a new name is notified it is still the old path, so the
            /// handler can rename the DB file from Path to Name.
            /// </summary>
            public string Path { get { return Directory + "/" + (m_renamedFrom ?? Name); } }
        }
    }
}
