using System;

namespace Rendazo.ApplicationModel.Services
{
    /// <summary>
    /// Carries the result with which a view model asks its popup or dialog to close.
    /// </summary>
    public class CloseEventArgs : EventArgs
    {
        public CloseEventArgs(bool dialogResult)
        {
            DialogResult = dialogResult;
        }

        public bool? DialogResult { get; }
    }
}
