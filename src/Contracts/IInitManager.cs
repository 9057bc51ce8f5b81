/*
 * Defines before-load and after-load hooks, an initialized flag and a completion event.
 */
using System;

namespace Rendazo.ApplicationModel.Contracts
{
    public interface IInitManager
    {
        void DoBeforeLoad();
        void DoAfterLoad();
        bool IsInit { get; }

        event EventHandler<EventArgs> InitComplete;
    }
}
