/*
 * Adapts two delegates to WPF's ICommand. Execute calls the action, and CanExecute calls the
 * predicate, treating a missing predicate as always executable. CanExecuteChanged passes
 * subscriptions on to CommandManager.RequerySuggested, so bound controls check again whenever WPF
 * suggests a requery, not when the command raises an event itself.
 */
using System;
using System.Windows.Input;
using System.Diagnostics;

namespace ViewModel
{
    public class RelayCommand : ICommand
    {
        #region Fields
 
        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;
  
        #endregion // Fields
 
        #region Constructors
 
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }
 
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // An execute action is required; only canExecute may be null.
            if (execute == null)
                throw new ArgumentNullException("execute");
 
            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors
 
        #region ICommand Members
 
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null ? true : _canExecute(parameter);
        }
 
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
 
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
        #endregion // ICommand Members
    }
}
