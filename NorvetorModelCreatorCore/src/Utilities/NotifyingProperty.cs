using System.ComponentModel;

namespace Norvetor.ModelCreator.Core.Utilities
{
    /// <summary>
    ///     A value that tells its bindings when it changes.
    /// </summary>
    public sealed class NotifyingProperty<T> : INotifyPropertyChanged
    {
        private T value;

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get => value;
            set
            {
                this.value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }
    }
}
