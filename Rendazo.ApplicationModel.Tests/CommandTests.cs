/*
 * Tests the command types: a can-execute check that runs in the background and keeps a result for
 * each parameter, an execute that runs off the calling thread, a delegate command whose delegates
 * can be replaced, a composite command, and the shared MainApplicationCommands. The test that uses
 * the static ExitApplicationCommand unregisters its subcommand in finally, so the shared command
 * is left as it was found.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Rendazo.ApplicationModel.Commands;
using Xunit;

namespace Rendazo.ApplicationModel.Tests
{
    public class CommandTests
    {
        [Fact]
        public async Task AsyncCanExecuteAnswersFalseFirstThenTheBackgroundResult()
        {
            // Awaited, not waited on: a handler may be posted to this test's synchronization
            // context, whose only thread must stay free for it.
            var command = new AsyncCanExecuteDelegateCommand<string>(_ => { }, parameter => parameter == "ja");
            // Counts CanExecuteChanged raises, and each WaitAsync consumes one. A test that
            // expects two changes must therefore wait twice.
            var changed = new SemaphoreSlim(0);
            EventHandler handler = (s, e) => changed.Release();
            command.CanExecuteChanged += handler;

            // The first query for a parameter answers false and starts the check. The test then
            // waits for the change notification before it expects the real answer.
            Assert.False(command.CanExecute("ja"));
            Assert.True(await changed.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.True(command.CanExecute("ja"));
            // Each parameter gets its own check and result.
            Assert.False(command.CanExecute("nein"));
            Assert.True(await changed.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.False(command.CanExecute("nein"));
            Assert.True(command.CanExecute("ja"));

            // After RaiseCanExecuteChanged the stored answer for "ja" no longer counts: the next
            // query answers false and starts a new check.
            command.RaiseCanExecuteChanged();
            Assert.False(command.CanExecute("ja"));
            // The change RaiseCanExecuteChanged raised, then the one the background check raises.
            Assert.True(await changed.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.True(await changed.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.True(command.CanExecute("ja"));
            // Keeps the handler reachable until every notification has been awaited, so the test
            // does not depend on how the command holds its subscribers.
            GC.KeepAlive(handler);
        }

        [Fact]
        public void AsyncExecuteRunsTheActionOffTheCallingThread()
        {
            int actionThread = 0;
            var done = new ManualResetEventSlim();
            // The action records its thread id and then signals. Execute may return before the
            // action runs, so the test waits up to ten seconds.
            var command = new AsyncExecuteDelegateCommand<string>(_ => { actionThread = Thread.CurrentThread.ManagedThreadId; done.Set(); });

            command.Execute("los");

            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, actionThread);
        }

        [Fact]
        public void DelegateCommandReplacementUsesItsCurrentDelegatesAndAnnouncesOnlyChanges()
        {
            var calls = new List<string>();
            // CanExecute and Execute are settable delegate properties. Through ICommand the
            // command calls whichever delegates are current at call time.
            var command = new DelegateCommandReplacement<string>(calls.Add, _ => false);
            int activeChanges = 0;
            command.IsActiveChanged += (s, e) => activeChanges++;

            Assert.False(((ICommand)command).CanExecute("a"));
            // With no CanExecute delegate, the ICommand check answers true.
            command.CanExecute = null;
            command.Execute = parameter => calls.Add("neu " + parameter);
            Assert.True(((ICommand)command).CanExecute("a"));
            ((ICommand)command).Execute("a");
            command.IsActive = true;
            // Setting IsActive to the value it already holds raises no IsActiveChanged, so two
            // assignments count as one change.
            command.IsActive = true;

            Assert.Equal(new[] { "neu a" }, calls);
            Assert.Equal(1, activeChanges);
        }

        [Fact]
        public void CompositeCommandNeedsEverySubcommandAndRunsThemInOrder()
        {
            var calls = new List<string>();
            var composite = new CompositeCommandReplacement();
            var first = new DelegateCommandReplacement<string>(parameter => calls.Add("1" + parameter));
            var second = new DelegateCommandReplacement<string>(parameter => calls.Add("2" + parameter), _ => false);

            // A composite with no subcommands answers false. Once subcommands are registered, it
            // answers true only while every one of them can execute.
            Assert.False(((ICommand)composite).CanExecute("x"));
            composite.RegisterCommand(first);
            Assert.True(((ICommand)composite).CanExecute("x"));
            composite.RegisterCommand(second);
            Assert.False(((ICommand)composite).CanExecute("x"));
            // Registering the same command a second time throws.
            Assert.Throws<InvalidOperationException>(() => composite.RegisterCommand(first));

            // Execute runs the subcommands in the order they were registered, even though the
            // second one's check answers false.
            composite.Execute("x");
            // A subcommand that unregisters itself while the composite runs.
            DelegateCommandReplacement<string> closing = null;
            // The expected calls show that "3y" runs and its removal inside the loop throws
            // nothing. The next Execute no longer calls it.
            closing = new DelegateCommandReplacement<string>(parameter => { calls.Add("3" + parameter); composite.UnregisterCommand(closing); });
            composite.RegisterCommand(closing);
            composite.Execute("y");
            composite.Execute("z");

            Assert.Equal(new[] { "1x", "2x", "1y", "2y", "3y", "1z", "2z" }, calls);
        }

        [Fact]
        public void MainApplicationCommandsAreSharedByEveryCaller()
        {
            var closed = new List<string>();
            var command = new DelegateCommandReplacement<string>(closed.Add);
            // ExitApplicationCommand is static, so a registration here is seen by every caller
            // until the finally block removes it.
            MainApplicationCommands.ExitApplicationCommand.RegisterCommand(command);
            try
            {
                MainApplicationCommands.ExitApplicationCommand.Execute("Ende");
            }
            finally
            {
                MainApplicationCommands.ExitApplicationCommand.UnregisterCommand(command);
            }

            Assert.Equal(new[] { "Ende" }, closed);
        }
    }
}
