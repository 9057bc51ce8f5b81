using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Rendazo.ApplicationModel.Services
{
  /// <summary>
  /// Defines values holding parameter for the Popup / Dialog execution
  /// </summary>
  /// <remarks>These settings can be defined in the ShowDialog and ShowPopup method using the PopupArgs.</remarks>
  public class PopupArgs : INotifyPropertyChanged
  {
    private string _title;

    /// <summary>
    /// Initializes a new instance of the <see cref="PopupArgs"/> class.
    /// </summary>
    public PopupArgs()
    {
      // Defaults apply to every constructor: centered on screen, overlay shown, movable, closable
      // and centered on the owner when one exists.
      WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
      ShowOverlay = true;
      CanMove = true;
      CanClose = true;
      CenterOwner = true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PopupArgs"/> class.
    /// </summary>
    /// <param name="title"></param>
    public PopupArgs(string title)
      : this()
    {
      // Sets the field directly, so no PropertyChanged is raised during construction.
      _title = title;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PopupArgs"/> class.
    /// </summary>
    /// <param name="title">Title of the dialog.</param>
    /// <param name="canMove">Can the dialog be moved.</param>
    public PopupArgs(string title, bool canMove)
      : this(title)
    {
      // Chains through the title constructor, so all other defaults from the parameterless
      // constructor still apply.
      CanMove = canMove;
    }

    /// <summary>
    /// Gets or sets the show overlay indicator.
    /// </summary>
    /// <value><c>true</c> if overlay is show; otherwise, <c>false</c>.</value>
    /// <remarks>You can set it <c>false</c> when dragging the Window to avoid slow down.</remarks>
    public bool ShowOverlay { get; set; }

    /// <summary>
    /// Only the dialog path passes this to the window; popups shown with ShowViewModelInPopup
    /// ignore it.
    /// </summary>
    public bool HasFooter { get; set; } = true;

    /// <summary>
    /// Gets or sets the title of the dialog.
    /// </summary>
    /// <value>The title.</value>
    public string Title
    {
      get { return _title; }
      set
      {
        // Raises PropertyChanged on every set, even when the value is unchanged, which lets a
        // bound dialog title update while the dialog is open.
        _title = value;
        OnPropertyChanged("Title");
      }
    }

    /// <summary>
    /// Gets or sets the can resize indicator.
    /// </summary>
    /// <value><c>true</c> if resizing allowed; otherwise, <c>false</c>.</value>
    public bool CanResize { get; set; }

    /// <summary>
    /// Gets or sets the can move indicator.
    /// </summary>
    /// <value><c>true</c> if can move; otherwise, <c>false</c>.</value>
    /// <remarks>Set to <c>false</c> if you want to prevent dragging the Window via mouse on it.</remarks>
    public bool CanMove { get; set; }

    /// <summary>
    /// Gets a value indicating whether this instance can close. Will be set to <value>true</value>, if flags ShortCutsEnabled and OkEnabled are set.
    /// </summary>
    /// <value><c>true</c> if this instance can close; otherwise, <c>false</c>.</value>
    public bool CanClose { get; set; }

    /// <summary>
    /// Gets or sets the size of the window.
    /// </summary>
    /// <value>The size of the window.</value>
    public Size WindowSize { get; set; }

    /// <summary>
    /// Specifies the minimum size of the window.
    /// </summary>
    public Size MinSize { get; set; }

    /// <summary>
    /// Gets or sets the top.
    /// </summary>
    /// <value>The top.</value>
    public double Top { get; set; }

    /// <summary>
    /// Gets or sets the left.
    /// </summary>
    /// <value>The left.</value>
    public double Left { get; set; }

    /// <summary>
    /// Gets or sets the window startup location.
    /// </summary>
    /// <value>The window startup location.</value>
    public WindowStartupLocation WindowStartupLocation { get; set; }

    /// <summary>
    /// Gets or sets the show in taskbar indicator.
    /// </summary>
    /// <value><c>true</c> if showing the dialog in the taskbar is allowed; otherwise, <c>false</c>.</value>
    public bool ShowInTaskbar { get; set; }

    ///<summary>
    /// Represents an available Icon for dialog or popup window.
    /// </summary>
    public ImageSource Icon { get; set; }

    /// <summary>
    /// Gets or sets the topmost indicator.
    /// </summary>
    /// <value><c>true</c> if the dialog box should be in the topmost z-order; otherwise, <c>false</c>.</value>
    public bool TopMost { get; set; }

    /// <summary>
    /// Gets or sets the state of the window when opened.
    /// </summary>
    /// <value>The state of the window.</value>
    public WindowState WindowState { get; set; }

    /// <summary>
    /// Gets or sets an action that delegates the closing behavior before the popup or dialog actually gets closed.
    /// </summary>
    /// <value>The close action.</value>
    public Action<IPopupService> CloseAction { get; set; }

    /// <summary>
    /// Gets or sets an action that delegates the closing behavior as soon as popup or dialog actually gets closed.
    /// </summary>
    /// <value>The close action.</value>
    public Action<IPopupService> ClosingAction { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether popup should be centered to owner window.
    /// </summary>
    /// <value><c>true</c> if popup should be centered; otherwise, <c>false</c>.</value>
    public bool CenterOwner { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether popup should be shown with frame.
    /// </summary>
    /// <value><c>true</c> popup should be shown without frame; otherwise, <c>false</c>.</value>
    public bool Frameless { get; set; }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises the <see cref="E:PropertyChanged"/> event.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      // The handler is copied once by the null-conditional call, so an unsubscribe on another
      // thread cannot cause a null reference between the check and the call.
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
