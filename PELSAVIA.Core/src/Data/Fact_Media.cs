using System.ComponentModel;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;

namespace PELSAVIA.Core.Data
{
    /// <summary>
    /// An area of a fact's scene showing a media; actions may be attached to it.
    /// </summary>
    public class Fact_Media : G2DGraphElement, INotifyPropertyChanged
    {
        private GRectangle m_areaRect = new GRectangle(0, 0, 1, 1);
        private int m_editTransparency;

        public int Id { get; internal set; }

        /// <summary>The fact that owns the area.</summary>
        public Fact Fact { get; internal set; }

        /// <summary>The media shown, or null for an empty area.</summary>
        public Media Media { get; internal set; }

        /// <summary>The area as fractions 0..1 of the scene.</summary>
        public GRectangle AreaRect
        {
            get { return m_areaRect; }
            set { m_areaRect = value; OnPropertyChanged(nameof(AreaRect)); }
        }

        /// <summary>Overlay transparency in the editor: 0 solid, 100 outline only.</summary>
        public int EditTransparency
        {
            get { return m_editTransparency; }
            set { m_editTransparency = value; OnPropertyChanged(nameof(EditTransparency)); }
        }

        /// <summary>Number of the area in the current fact's list (own and inherited), from 0.</summary>
        public int InheritedNumber { get; internal set; } = -1;

        public string Label => Media?.Label ?? string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
