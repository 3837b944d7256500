// Test helper standing in for WPF's System.Windows.Point and ICollectionView, which the tests cannot load off Windows.
namespace System.Windows
{
    public struct Point(double x, double y)
    {
        public double X { get; set; } = x;

        public double Y { get; set; } = y;
    }
}

namespace System.ComponentModel
{
    public interface ICollectionView : Collections.IEnumerable;
}
