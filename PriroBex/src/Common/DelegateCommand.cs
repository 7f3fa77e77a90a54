/*
 * Wraps an execute delegate and an optional can-execute predicate as an ICommand that controls can
 * bind to; the one-argument constructor makes the command permanently enabled.
 */
using System;
using System.Windows.Input;

namespace PriroBex.Common
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public DelegateCommand(Action<object> execute)
        {
            this.execute = execute;
            this.canExecute = x => true;
        }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute(parameter);
        }
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Only explicit calls raise CanExecuteChanged, so owners must call this when the
        /// predicate's inputs change or bound controls keep a stale enabled state.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
