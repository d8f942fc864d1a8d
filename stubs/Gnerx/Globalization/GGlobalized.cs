// Stand-in for the maker's Gnerx globalization attributes, written from how the editor calls them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;

namespace Gnerx.Tools.Globalization
{
    /// <summary>The display name and description of a property, as keys of the resource table Table.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GGlobalizedPropertyAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Table { get; set; }
    }

    /// <summary>The category of a property, as a key of the resource table Table; translated again at each language.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GGlobalizedCategoryAttribute : CategoryAttribute
    {
        public GGlobalizedCategoryAttribute(string categoryKey)
            : base(categoryKey)
        {
            Key = categoryKey;
        }

        internal string Key { get; }
        public string Table { get; set; }

        protected override string GetLocalizedString(string value)
        {
            return GGlobalizedTypeDescriptionProvider.Translate(Table, value);
        }
    }

    /// <summary>
    /// Gives the properties carrying a GGlobalizedPropertyAttribute or a GGlobalizedCategoryAttribute their translated name,
    /// description and category wherever TypeDescriptor is asked (PropertyGrid), the objects staying themselves.
    /// </summary>
    internal class GGlobalizedTypeDescriptionProvider : TypeDescriptionProvider
    {
        private static readonly Dictionary<string, ResourceManager> s_tables = new Dictionary<string, ResourceManager>();
        private static readonly Dictionary<Type, bool> s_globalized = new Dictionary<Type, bool>();
        private static bool s_registered;

        private GGlobalizedTypeDescriptionProvider(TypeDescriptionProvider parent)
            : base(parent)
        {
        }

        /// <summary>Puts the provider in front of every type, once.</summary>
        internal static void Register()
        {
            if (s_registered)
                return;
            s_registered = true;
            TypeDescriptor.AddProvider(new GGlobalizedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(object))), typeof(object));
        }

        /// <summary>The text of key in the resource table (current UI culture), found in the loaded assemblies; the key itself when missing.</summary>
        internal static string Translate(string table, string key)
        {
            if (key == null || table == null)
                return key;
            ResourceManager manager;
            lock (s_tables)
            {
                if (!s_tables.TryGetValue(table, out manager))
                {
                    System.Reflection.Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains(table + ".resources"));
                    if (assembly == null)
                        return key;
                    s_tables[table] = manager = new ResourceManager(table, assembly);
                }
            }
            try
            {
                return manager.GetString(key) ?? key;
            }
            catch (MissingManifestResourceException)
            {
                return key;
            }
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor descriptor = base.GetTypeDescriptor(objectType, instance);
            if (objectType == null)
                return descriptor;
            bool globalized;
            lock (s_globalized)
            {
                if (!s_globalized.TryGetValue(objectType, out globalized))
                    s_globalized[objectType] = globalized = objectType.GetProperties().Any(p => p.IsDefined(typeof(GGlobalizedPropertyAttribute), true) || p.IsDefined(typeof(GGlobalizedCategoryAttribute), true));
            }
            return globalized ? new Descriptor(descriptor) : descriptor;
        }

        private sealed class Descriptor : CustomTypeDescriptor
        {
            public Descriptor(ICustomTypeDescriptor parent)
                : base(parent)
            {
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return Wrap(base.GetProperties());
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return Wrap(base.GetProperties(attributes));
            }

            private static PropertyDescriptorCollection Wrap(PropertyDescriptorCollection properties)
            {
                var wrapped = new PropertyDescriptor[properties.Count];
                for (int i = 0; i < wrapped.Length; i++)
                {
                    var attribute = properties[i].Attributes[typeof(GGlobalizedPropertyAttribute)] as GGlobalizedPropertyAttribute;
                    wrapped[i] = attribute == null && properties[i].Attributes[typeof(GGlobalizedCategoryAttribute)] == null ? properties[i] : new GlobalizedProperty(properties[i], attribute ?? new GGlobalizedPropertyAttribute());
                }
                return new PropertyDescriptorCollection(wrapped, true);
            }
        }

        /// <summary>A property that reads and writes through the real one, under translated texts.</summary>
        private sealed class GlobalizedProperty : PropertyDescriptor
        {
            private readonly PropertyDescriptor m_property;
            private readonly GGlobalizedPropertyAttribute m_attribute;

            public GlobalizedProperty(PropertyDescriptor property, GGlobalizedPropertyAttribute attribute)
                : base(property)
            {
                m_property = property;
                m_attribute = attribute;
            }

            public override string DisplayName => m_attribute.DisplayName == null ? m_property.DisplayName : Translate(m_attribute.Table, m_attribute.DisplayName);
            public override string Description => m_attribute.Description == null ? m_property.Description : Translate(m_attribute.Table, m_attribute.Description);
            public override string Category => Attributes[typeof(GGlobalizedCategoryAttribute)] is GGlobalizedCategoryAttribute category ? Translate(category.Table, category.Key) : m_property.Category;
            public override Type ComponentType => m_property.ComponentType;
            public override bool IsReadOnly => m_property.IsReadOnly;
            public override Type PropertyType => m_property.PropertyType;
            public override bool CanResetValue(object component) => m_property.CanResetValue(component);
            public override object GetValue(object component) => m_property.GetValue(component);
            public override void ResetValue(object component) => m_property.ResetValue(component);
            public override void SetValue(object component, object value) => m_property.SetValue(component, value);
            public override bool ShouldSerializeValue(object component) => m_property.ShouldSerializeValue(component);
        }
    }
}
