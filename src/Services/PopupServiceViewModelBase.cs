using System;
using System.ComponentModel;

namespace Rendazo.ApplicationModel.Services
{
  /// <summary>
  /// Defines the base class for ViewModels used in PopupWindows or Dialogs
  /// </summary>
  public class PopupServiceViewModelBase : IPopupServiceViewModelBase, IPopupServiceCloseProvider
  {

    /// <summary>
    /// Closes the popup if invoked
    /// </summary>
    /// <param name="result">Popup DialogResult</param>
    public void ClosePopupService(bool result)
    {
      // With no subscriber the call does nothing; the popup service subscribes only while a window
      // for this view model is pending a close request.
      if (ClosePopupServiceEvent != null)
      {
        ClosePopupServiceEvent(this, new CloseEventArgs(result));
      }
    }

    /// <summary>
    /// Notifies a Popup to close it
    /// </summary>
    public event EventHandler<CloseEventArgs> ClosePopupServiceEvent;

    /// <summary>
    /// Popup raises this event if it does no derive from <see cref="BaseWindow"/> or does not receive any callback on WindowState events.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Popup raises this if it does no derive from <see cref="BaseWindow"/> or does not receive any callback on WindowState events.
    /// </summary>
    /// <param name="name"></param>
    public virtual void OnPropertyChanged(string name)
    {
      // Raised only when called explicitly; nothing in this base class calls it.
      PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(name));
    }


    /// <summary>
    /// If popup does not derive from a BaseWindow than this method will be invoked from popup via <see cref="IPopupServiceClosedAware"/>.
    /// </summary>
    /// <param name="result">The result.</param>
    public virtual void OnClosed(bool? result)
    {
      
    }

    /// <summary>
    /// If popup does not derive from a BaseWindow than this method will be invoked from popup via <see cref="IPopupServiceClosedAware"/>.
    /// </summary>
    /// <param name="result">The result.</param>
    /// <returns><c>true</c> close the popup, otherwise <c>false</c>.</returns>
    public virtual bool OnClosing(bool? result)
    {
      // Returning true lets the window close; a derived view model returns false to cancel the
      // close.
      return true;
    }

    /// <summary>
    ///  If popup does not derive from a BaseWindow than this method will be called from popup via <see cref="IPopupServiceActivated"/>.
    /// </summary>
    public void Activated()
    {
      
    }

    /// <summary>
    ///   If popup does not derive from a BaseWindow than this method will be called from popup via <see cref="IPopupServiceActivated"/>.
    /// </summary>
    public void Deactivated()
    {
     
    }

    /// <summary>
    /// If popup does not derive from a BaseWindow than this method will be called from popup via <see cref="IPopupServiceContentRendered"/>.
    /// </summary>
    public virtual void ContentRendered()
    {
      
    }
  }
}
