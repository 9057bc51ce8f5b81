/*
 * Implements ICommand over a parameterised action, with variants that run the action on a
 * thread-pool task, compute CanExecute on a background task, or do both. The base turns the
 * synchronous action into a Func returning a completed task, so every variant awaits it the same
 * way. Async CanExecute answers false at first and starts Check, which caches the result per
 * parameter and raises CanExecuteChanged so invokers requery and read the cached value. Handlers
 * are held as weak references through Prism's WeakEventHandlerManager, so the command does not
 * keep subscribers alive.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;

namespace Rendazo.ApplicationModel.Commands
{
    public class AsyncDelegateCommandBase<T> : ICommand
    {
        /// <summary>
        /// Cached CanExecute results by parameter; a missing entry means not yet computed. Reset and
        /// RaiseCanExecuteChanged replace the whole cache, so a check still running fills the old one.
        /// </summary>
        private Dictionary<Tuple<T>, bool> _canExecuteResults = new Dictionary<Tuple<T>, bool>();

        #region Properties

        protected Func<T, bool> CanExecuteMethod
        {
            get;
        }

        protected Func<T, Task> ExecuteMethod { get; }

        #endregion

        protected AsyncDelegateCommandBase(Action<T> executeMethod) : this(executeMethod, null)
        { }

        protected AsyncDelegateCommandBase(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            // Task.Delay(0) returns an already completed task, so the action has finished
            // synchronously by the time the returned task is seen.
            ExecuteMethod = (T arg) => { executeMethod(arg); return Task.Delay(0); };
            this.CanExecuteMethod = canExecuteMethod;
        }

        public bool CanExecute(object parameter)
        {
            // Without a CanExecuteMethod the command is always enabled, and no background check is
            // started, in the async variants too.
            return CanExecuteMethod == null 
                ? true 
                : this.DoCanExecute(parameter);
        }

        protected virtual bool DoCanExecute(object parameter)
        {
            // The parameter must be a T; for a value-type T, a null parameter throws on this cast.
            return CanExecuteMethod((T)parameter);
        }

        /// <summary>
        /// The first query for a parameter returns false and starts a background check; after it
        /// completes and CanExecuteChanged fires, later queries for that parameter return the cached
        /// value.
        /// </summary>
        protected bool DoCanExecuteAsync(object parameter)
        {
            var arg = (T)parameter;
            // The current cache is read once, so a Reset during this call cannot split the lookup
            // and the Check between two dictionaries.
            var results = _canExecuteResults;
            bool result;
            lock (results)
            {
                if (results.TryGetValue(Tuple.Create(arg), out result))
                {
                    return result;
                }
            }

            // Each query that misses starts its own Check, so repeated queries made before the
            // first result arrives run the predicate several times.
            Check(arg, results);
            return false;
        }

        /// <summary>
        /// Because this is async void, no Task is returned, and the caller can neither await
        /// completion nor observe exceptions from the action.
        /// </summary>
        public async void Execute(object parameter)
        {
            await DoExecute(parameter).ConfigureAwait(false);
        }

        protected virtual async Task DoExecute(object parameter)
        {
            await ExecuteMethod((T)parameter).ConfigureAwait(false);
        }

        public void Reset()
        {
            _canExecuteResults = new Dictionary<Tuple<T>, bool>();
        }

        private async void Check(T args, Dictionary<Tuple<T>, bool> results)
        {
            var task = Task.Run(() => CanExecuteMethod(args));
            var result = await task.ConfigureAwait(false);
            lock (results)
            {
                results[Tuple.Create(args)] = result;
            }
            // Raised only after the result is stored, so unless the cache was replaced in the
            // meantime, a requery triggered by this event hits the cache instead of starting
            // another check.
            WeakEventHandlerManager.CallWeakReferenceHandlers(this, _canExecuteChangedHandlers);
        }


        private List<WeakReference> _canExecuteChangedHandlers;

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // The 2 is the initial list size passed to Prism when the handler list is first
            // created.
            add { WeakEventHandlerManager.AddWeakReferenceHandler(ref this._canExecuteChangedHandlers, value, 2); }
            remove { WeakEventHandlerManager.RemoveWeakReferenceHandler(this._canExecuteChangedHandlers, value); }
        }

        /// <summary>
        /// Raises <see cref="ICommand.CanExecuteChanged" /> so every
        /// command invoker can requery <see cref="ICommand.CanExecute" />.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // Every cached answer is dropped before notifying, so in the async variants the
            // requery that follows starts fresh background checks.
            this._canExecuteResults = new Dictionary<Tuple<T>, bool>();
            WeakEventHandlerManager.CallWeakReferenceHandlers(this, this._canExecuteChangedHandlers);
        }
    }

    public class AsyncCanExecuteDelegateCommand<T> : AsyncDelegateCommandBase<T>
    {

        public AsyncCanExecuteDelegateCommand(Action<T> executeMethod) : base(executeMethod)
        {

        }

        public AsyncCanExecuteDelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod) : base(executeMethod, canExecuteMethod)
        {
        }

        protected override bool DoCanExecute(object parameter)
        {
            return this.DoCanExecuteAsync(parameter);
        }
    }

    public class AsyncExecuteDelegateCommand<T> : AsyncDelegateCommandBase<T>
    {
        public AsyncExecuteDelegateCommand(Action<T> executeMethod) 
            : base(executeMethod)
        {

        }

        public AsyncExecuteDelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod) 
            : base(executeMethod, canExecuteMethod)
        {
        }

        protected override async Task DoExecute(object parameter)
        {
            await Task.Run(() => ExecuteMethod((T)parameter)).ConfigureAwait(false);

        }
    }

    public class AsyncDelegateCommand<T> : AsyncDelegateCommandBase<T>
    {
        public AsyncDelegateCommand(Action<T> executeMethod) 
            : base(executeMethod)
        {

        }

        public AsyncDelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod) 
            : base(executeMethod, canExecuteMethod)
        {
        }

        protected override bool DoCanExecute(object parameter)
        {
            return this.DoCanExecuteAsync(parameter);
        }

        protected override async Task DoExecute(object parameter)
        {
            await Task.Run( () => ExecuteMethod((T)parameter)).ConfigureAwait(false);
        }
    }
}
