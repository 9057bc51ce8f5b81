/*
 * Receives WPF popup size changes and exposes a ChangeSize event carrying EnlargeDialogEventArgs.
 */
using System;
using System.Windows;

namespace Rendazo.ApplicationModel.Services
{
    public interface IPopupserviceSizeChanged
    {
        void OnPopupSizeChanged(SizeChangedEventArgs args);

        event EventHandler<EnlargeDialogEventArgs> ChangeSize; 
    }
}
