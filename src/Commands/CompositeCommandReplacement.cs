/*
 * Combines registered commands into one. CanExecute is true only when at least one command is
 * registered and each of them can execute, and Execute runs them all. CanExecuteChanged is routed
 * to CommandManager.RequerySuggested, so invokers requery on WPF's global triggers rather than
 * when a subcommand's own state changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Rendazo.ApplicationModel.Commands
{
    public sealed class CompositeCommandReplacement : ICommand
    {
        private IList<ICommand> Subcommands { get; } = new List<ICommand>();

        event EventHandler ICommand.CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void RegisterCommand(ICommand command)
        {
            lock (Subcommands)
            {
                // Duplicates are detected with Contains, which uses the command's Equals, and are
                // rejected with an InvalidOperationException.
                if (Subcommands.Contains(command))
                {
                    throw new InvalidOperationException("Das gleiche Command kann nicht zweimal registriert werden!");
                }

                Subcommands.Add(command);
            }
        }

        public void UnregisterCommand(ICommand command)
        {
            lock (Subcommands)
            {
                Subcommands.Remove(command);
            }
        }

        bool ICommand.CanExecute(object parameter)
        {
            var hasSubcommands = false;
            foreach (ICommand command in Subcommands)
            {
                hasSubcommands = true;
                if (!command.CanExecute(parameter))
                    return false;
            }

            // With nothing registered this is false, so an empty composite stays disabled.
            return hasSubcommands;
        }

        public void Execute(object parameter)
        {
                // Runs every subcommand in registration order without checking its CanExecute. A
                // copy is run through, so a subcommand may register or unregister commands.
                foreach (ICommand command in new List<ICommand>(Subcommands))
                {
                    command.Execute(parameter);
                }
        }
    }
}
