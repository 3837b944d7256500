// Test helper standing in for WPF's CollectionView, through which the charts show the points of one type and state.
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace System.Windows.Data
{
    public class CollectionView(IEnumerable collection) : ICollectionView
    {
        public Predicate<object> Filter { get; set; }

        public IEnumerator GetEnumerator() => collection.Cast<object>().Where(item => Filter == null || Filter(item)).GetEnumerator();
    }

    public static class CollectionViewSource
    {
        public static ICollectionView GetDefaultView(object source) => new CollectionView((IEnumerable)source);
    }
}
