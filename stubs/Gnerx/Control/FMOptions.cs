// Stand-in for the maker's Gnerx options dialog, written from how the two programs call it.
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>Edits an object's properties in a PropertyGrid; Cancel puts the previous values back.</summary>
    public class FMOptions : FMDialog
    {
        private FMOptions(string title, object options)
            : base(title, 460, 480)
        {
            AddContent(new PropertyGrid { SelectedObject = options, ToolbarVisible = false });
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("OK", DialogResult.OK);
        }

        /// <summary>Edits options in place; true on OK, false (and the values restored) otherwise.</summary>
        public static bool Show(string title, object options)
        {
            var saved = new Dictionary<PropertyInfo, object>();
            foreach (PropertyInfo property in options.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    saved[property] = property.GetValue(options, null);
            }
            using (var form = new FMOptions(title, options))
            {
                if (form.ShowModal())
                    return true;
            }
            foreach (KeyValuePair<PropertyInfo, object> pair in saved)
            {
                try
                {
                    pair.Key.SetValue(options, pair.Value, null);
                }
                catch (TargetInvocationException)
                {
                }
            }
            return false;
        }
    }
}
