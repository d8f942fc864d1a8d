using System.ComponentModel;

namespace PELSAVIA.Core
{
    /// <summary>
    /// Limits the language drop-down of ToolOptions to the languages it was given.
    /// </summary>
    public class LanguageConverter : CultureInfoConverter
    {
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return context?.Instance is ToolOptions options ? new StandardValuesCollection(options.Languages) : base.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
