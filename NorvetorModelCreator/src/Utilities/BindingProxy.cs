/*
 * Stores one object in the bindable Data dependency property, which defaults to null. Because it
 * derives from Freezable, it can sit in resources and still take bindings.
 */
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
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        /// <summary>
        /// Freezable requires this override so it can create blank instances when cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
    }
}
