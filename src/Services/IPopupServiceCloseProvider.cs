/*
 * Lets content close its popup with a result, and exposes a close event carrying CloseEventArgs.
 */
using System;

namespace Rendazo.ApplicationModel.Services
{
    public interface IPopupServiceCloseProvider
    {
        event EventHandler<CloseEventArgs> ClosePopupServiceEvent;
        void ClosePopupService(bool result);
    }
}
