using System;
using System.Windows.Input;

namespace Norvetor.ModelCreator.Core.Utilities
{
    public sealed class RelayCommand(Action execute) : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute();
    }

    /// <summary>
    ///     A window that a view model may close.
    /// </summary>
    public interface ICloseable
    {
        void Close();
    }
}
