using System.Runtime.CompilerServices;
using System.Windows;

namespace Norvetor.ModelCreator.Utilities
{
    internal sealed class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(nameof(Data),
            typeof(object),
            typeof(BindingProxy),
            new UIPropertyMetadata(null));

        public object Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (object) GetValue(DataProperty);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(DataProperty, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
    }
}
