/*
 * Wraps an Action<T> and an optional Func<T, bool> as an ICommand whose delegates can be replaced
 * through public properties, with CanExecuteChanged tied to CommandManager.RequerySuggested. It
 * also implements Prism's IActiveAware: IsActive is only stored and reported and does not affect
 * CanExecute or Execute.
 */
using System;
using System.Windows.Input;
using Microsoft.Practices.Prism;

namespace Rendazo.ApplicationModel.Commands
{
    public sealed class DelegateCommandReplacement<T> : ICommand, IActiveAware
    {
        private bool _isActive;

        public Action<T> Execute { get; set; }

        public Func<T, bool> CanExecute { get; set; }

        public DelegateCommandReplacement(Action<T> execute) : this(execute, null)
        {
        }

        public DelegateCommandReplacement(Action<T> execute, Func<T, bool> canExecute)
        {
            Execute = execute;
            CanExecute = canExecute;
        }

        event EventHandler ICommand.CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        bool ICommand.CanExecute(object parameter)
        {
            // With no predicate the command is always executable; otherwise the parameter is cast
            // to T, which throws for a parameter of another type.
            return CanExecute == null || CanExecute((T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
                Execute((T) parameter);
        }

        public event EventHandler IsActiveChanged;
        public bool IsActive
        {
            get { return this._isActive; }
            set
            {
                // IsActiveChanged fires only on a real change; setting the same value again raises
                // nothing.
                if (this._isActive != value)
                {
                    this._isActive = value;
                    OnIsActiveChanged();
                }
            }
        }

        private void OnIsActiveChanged()
        {
            var handler = IsActiveChanged;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
