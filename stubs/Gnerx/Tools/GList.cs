// Stand-in for the maker's Gnerx binding list, written from how the editor calls it.
using System.Collections.Generic;
using System.ComponentModel;

namespace Gnerx.Tools.Collection
{
    public delegate void HandlerItemAdded<T>(object sender, T item);
    public delegate void HandlerItemRemoving<T>(object sender, int index, T item);
    public delegate void HandlerItemChanged<T>(object sender, int index, T item, string propertyName);

    /// <summary>
    /// A binding list that also reports added, removing and changed items; none of the three
    /// events is raised while <see cref="BindingList{T}.RaiseListChangedEvents"/> is false.
    /// </summary>
    public class GList<T> : BindingList<T>
    {
        /// <summary>After an item is inserted (also through AddNew).</summary>
        public event HandlerItemAdded<T> OnAdded;
        /// <summary>Before an item is removed (per item on Clear).</summary>
        public event HandlerItemRemoving<T> OnRemoving;
        /// <summary>When a property of an item (INotifyPropertyChanged) changes.</summary>
        public event HandlerItemChanged<T> OnItemChanged;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Hook(item, true);
            if (RaiseListChangedEvents)
                OnAdded?.Invoke(this, item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            if (RaiseListChangedEvents)
                OnRemoving?.Invoke(this, index, item);
            Hook(item, false);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            List<T> items = new List<T>(this);
            for (int i = 0; i < items.Count; i++)
            {
                if (RaiseListChangedEvents)
                    OnRemoving?.Invoke(this, i, items[i]);
                Hook(items[i], false);
            }
            base.ClearItems();
        }

        protected override void SetItem(int index, T item)
        {
            Hook(this[index], false);
            base.SetItem(index, item);
            Hook(item, true);
        }

        protected override bool SupportsSortingCore => true;

        /// <summary>Sorts the items in place on the property, without the item events.</summary>
        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            List<T> items = new List<T>(Items);
            items.Sort((x, y) => Comparer<object>.Default.Compare(property.GetValue(x), property.GetValue(y)) * (direction == ListSortDirection.Ascending ? 1 : -1));
            for (int i = 0; i < items.Count; i++)
                Items[i] = items[i];
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        private void Hook(T item, bool on)
        {
            if (item is INotifyPropertyChanged notifier)
            {
                notifier.PropertyChanged -= Item_PropertyChanged;
                if (on)
                    notifier.PropertyChanged += Item_PropertyChanged;
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!RaiseListChangedEvents || !(sender is T item))
                return;
            int index = IndexOf(item);
            if (index >= 0)
                OnItemChanged?.Invoke(this, index, item, e.PropertyName);
        }
    }

    /// <summary>List helpers.</summary>
    public static class GListHelper
    {
        private static readonly System.Random s_random = new System.Random();

        /// <summary>Shuffles the list in place (Fisher-Yates).</summary>
        public static void Shuffle<T>(IList<T> list)
        {
            if (list == null)
                return;
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = s_random.Next(i + 1);
                T swap = list[i];
                list[i] = list[j];
                list[j] = swap;
            }
        }
    }
}
