using System;

namespace Rendazo.ApplicationModel.Services
{
    /// <summary>
    /// The change in size a view model asks of its window; negative values shrink it.
    /// </summary>
    public class EnlargeDialogEventArgs : EventArgs
    {
        public double DeltaWidth { get; set; }

        public double DeltaHeight { get; set; }
    }
}
