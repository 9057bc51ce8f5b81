using System;
using System.Collections.Generic;
using System.Linq;

namespace Rendazo.ApplicationModel.Services
{
  /// <summary>
  /// Event arguments for global dialog events
  /// </summary>
  public class DialogEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DialogEventArgs"/> class.
    /// </summary>
    /// <param name="status">The status of the dialog</param>
    /// <param name="title">Title of the dialog</param>
    /// <param name="result">Result, relevant at end of the dialog</param>
    public DialogEventArgs(DialogStatus status, string title, bool? result)
    {
      Status = status;
      Title = title;
      Result = result;
    }

    /// <summary>
    /// Represents the status of a dialog
    /// </summary>
    public DialogStatus Status { get; }

    /// <summary>
    /// Gets the title.
    /// </summary>
    /// <value>The title.</value>
    public string Title { get; }

    /// <summary>
    /// Represents the dialog result. May be used to invoke the no-click event of a specific button
    /// </summary>
    public bool? Result { get; }
  }

  /// <summary>
  /// Holds process-wide state shared by every PopupService instance, so ViewModelName reflects the
  /// most recently started dialog only.
  /// </summary>
  public static class PopupService
  {
    /// <summary>
    /// Gets or sets the name of the view model of an PopupService instance.
    /// </summary>
    /// <value>The name of the view model.</value>
    public static string ViewModelName { get; set; }

    /// <summary>
    /// Occurs when a dialog or a popup finally starts
    /// </summary>
    public static event EventHandler<DialogEventArgs> DialogStartEvent;

    /// <summary>
    /// Informs other objects of the current popup status
    /// </summary>
    /// <param name="sender">Sender of the requests</param>
    /// <param name="status">The new status</param>
    /// <param name="title">Title of the popup</param>
    public static void InformOthers(object sender, DialogStatus status, string title)
    {
      InformOthers(sender, status, title, null);
    }

    /// <summary>
    /// Informs other objects of the current popup status
    /// </summary>
    /// <param name="sender">Sender of the requests</param>
    /// <param name="status">The new status</param>
    /// <param name="title">Title of the popup</param>
    /// <param name="result">Contains the result</param>
    public static void InformOthers(object sender, DialogStatus status, string title, bool? result)
    {
      // The same event carries start and end notices for both dialogs and popups; subscribers must
      // look at Status to tell them apart.
      if (DialogStartEvent != null)
      {
        DialogStartEvent(sender, new DialogEventArgs(status, title, result));
      }
    }
  }
  /// <summary>
  /// Represents the service that shows modal dialog and non-modal popup windows.
  /// </summary>
  /// <typeparam name="TViewType">Window Type which shoud be set the datacontext of.</typeparam>
  public class PopupService<TViewType> : IPopupService where TViewType : System.Windows.Controls.Control, new()
  {
    #region members
    /// <summary>
    /// Holds only the most recently shown window, so reusing one service instance for a second
    /// window replaces the reference used by ClosePopupService and BringInFront.
    /// </summary>
    private Controls.WindowExt _window;
    private double _actualWindowWidth;
    private double _actualWindowHeight;
    private EventHandler _handlerActivated;
    private EventHandler _handlerDeactivated;
    private EventHandler _handlerContentRendered;
    #endregion

    #region methods

    #region properties

    /// <summary>
    /// Result for non-modal popups, which have no DialogResult; passed to OnClosing instead of the
    /// window's DialogResult.
    /// </summary>
    private bool? PopupWindowResult { get; set; }
    private bool IsPopupWindow { get; set; }
    #endregion

    #region public

    #region IPopupService members

    /// <summary>
    /// Shows a dialog box with a view model associated with it and sets the dialog result. Ignores any DataTemplates for a view base.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <returns></returns>
    public bool? ShowViewModelInDialog(object viewModel)
    {
      return ShowViewModelInDialog(viewModel, null);
    }

    /// <summary>
    /// Shows a dialog box with a view model associated with it and sets the dialog result. Ignores any DataTemplates for a view base.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <param name="popupArgs"></param>
    /// <returns></returns>
    public bool? ShowViewModelInDialog(object viewModel, PopupArgs popupArgs)
    {
      try
      {
        // Throws on a null view model before any window is created, and the finally block then
        // throws on the null window as well.
        PopupService.ViewModelName = viewModel.ToString();
        PopupArgs args = popupArgs ?? new PopupArgs();
        
        // The start notice is sent before the window exists, so listeners hear of the dialog even
        // if window setup later fails.
        PopupService.InformOthers(this,DialogStatus.DialogStart, args.Title);
        IsPopupWindow = false;

        #region create window
        _window = new Controls.WindowExt
                                  {
                                    DataContext = viewModel,
                                    Frameless = args.Frameless
                                  };

        if (viewModel is Rendazo.ApplicationModel.PopupService.IDropable)
          _window.AllowDrop = true;
        
        // Display formatting keeps small text sharp in the dialog.
        _window.SetValue(System.Windows.Media.TextOptions.TextFormattingModeProperty, System.Windows.Media.TextFormattingMode.Display);

        var help = new System.Windows.Interop.WindowInteropHelper(_window);

        // define the owner window
        System.Windows.Window owner = null;
        // Picks the first active window as owner, so a dialog opened from another dialog stacks on
        // it rather than on the main window.
        foreach (System.Windows.Window win in System.Windows.Application.Current.Windows)
        {
          if (owner == null && win != null && win.IsActive)
            owner = win;
        }

        var mainWindow = System.Windows.Application.Current.MainWindow;
        if (owner == null)
          owner = mainWindow;

        // The native owner handle is set early so Screen.FromHandle below measures the owner's
        // monitor.
        help.Owner = new System.Windows.Interop.WindowInteropHelper(owner).Handle;
        #endregion
        
        var view = new TViewType();
        // The scale factor multiplies every explicit size and minimum size; with factor 1.25 a 400
        // by 300 size becomes a 500 by 375 window.
        double scaling = TrySetScaling(view);
        #region size
        //check for window size
        if (Math.Abs(args.WindowSize.Height) < 0.00001 && Math.Abs(args.WindowSize.Width) < 0.00001 && args.CanResize == false)
        {
          _window.ResizeMode = args.CanResize ? System.Windows.ResizeMode.CanResize : System.Windows.ResizeMode.NoResize;
          _window.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
        }
        else
        {
          _window.Height = args.WindowSize.Height * scaling;
          _window.Width = args.WindowSize.Width * scaling;
          _window.ResizeMode = args.CanResize ? System.Windows.ResizeMode.CanResize : System.Windows.ResizeMode.NoResize;
        }


        // Minimum size is applied only when both dimensions are nonzero; a single zero leaves the
        // WPF defaults.
        if (Math.Abs(args.MinSize.Height) > 0.00001 && Math.Abs(args.MinSize.Width) > 0.00001)
        {
          _window.MinWidth = args.MinSize.Width * scaling;
          _window.MinHeight = args.MinSize.Height * scaling;
        }

        // Allow to use maximum of the visible screen whose handle is provided here
        var screen = System.Windows.Forms.Screen.FromHandle(help.Owner);
        // Caps the window to the owner's monitor working area, which excludes the taskbar.
        _window.MaxWidth = screen.WorkingArea.Width;
        _window.MaxHeight = screen.WorkingArea.Height;
        #endregion

        #region content

        AutomationId.PolicyInjectionWrapper policyInjectionWrapper = new AutomationId.PolicyInjectionWrapper();
        // Wrapped before being set as content.
        policyInjectionWrapper.Wrap(view);
        _window.Content = view;
        #endregion

        #region location
        // Topmost has to be set before the startup location, as the inline note already says; keep
        // this order when moving code.
        _window.Topmost = args.TopMost; //set this before StartupLocation!
        if (args.WindowStartupLocation == System.Windows.WindowStartupLocation.Manual)
        {
          _window.WindowStartupLocation = args.WindowStartupLocation;
          _window.Top = args.Top;
          _window.Left = args.Left;
        }

        if (args.WindowStartupLocation == System.Windows.WindowStartupLocation.CenterScreen)
        {
          // The upward shift in OnWindow_SourceInitialized is applied only when the dialog belongs
          // to the main window.
          if (object.Equals(owner, mainWindow))
          {
            _window.SourceInitialized += OnWindow_SourceInitialized;
          }

          _window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        }
        else
        {
          _window.WindowStartupLocation = args.WindowStartupLocation;
        }
        #endregion

        _window.ShowInTaskbar = args.ShowInTaskbar;
        _window.Icon = System.Windows.Application.Current.MainWindow.Icon;
        _window.WindowState = args.WindowState;

        if (owner != null)
        {
          // Setting Owner can throw, for example when the chosen window is not shown; the dialog
          // then opens unowned instead of failing.
          try
          {
            _window.Owner = owner;
          }
          catch (Exception)
          {
            _window.Owner = null;
          }
        }

        // With an owner, CenterOwner overrides any startup location set above, including Manual,
        // unless args.CenterOwner is false.
        if (_window.Owner != null && args.CenterOwner)
        {
          _window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
        }

        _window.CanResize = args.CanResize;
        _window.CanMove = args.CanMove;
        _window.CanClose = args.CanClose;
        _window.IsDialog = true;
        _window.HasHostFooter = args.HasFooter;

        if (!string.IsNullOrEmpty(args.Title))
        {
          // Binding to args rather than copying lets a Title change on args after opening update
          // the caption.
          var binding = new System.Windows.Data.Binding("Title") { Source = args };
          _window.SetBinding(System.Windows.Window.TitleProperty, binding);
        }

        // Handlers are attached only for the interfaces the view model implements; each helper
        // returns on null.
        RegisterClosePopupServiceEventHandler(viewModel as IPopupServiceCloseProvider);
        SubScribeToClosedEvent(_window, viewModel as IPopupServiceClosedAware,args.CloseAction);
        SubScribeToClosingEvent(_window, viewModel as IPopupServiceClosingAware, args.ClosingAction);
        var activatedViewModel = viewModel as IPopupServiceActivated;
        SubscribeActivatedEvent(_window,activatedViewModel);
        SubscribeDeactivatedEvent(_window, activatedViewModel);
        var contentRenderedViewModel = viewModel as IPopupServiceContentRendered;
        SubScribeToContentRenderedEvent(_window, contentRenderedViewModel);
        var sizeChanged = viewModel as IPopupserviceSizeChanged;
        bool? result;
        // The size handlers are detached in finally so the view model and service are released
        // even if ShowDialog throws.
        try
        {
          if (sizeChanged != null)
          {
            sizeChanged.ChangeSize += OnViewModel_ChangeSize;
          }
          _window.SizeChanged += OnWindow_SizeChanged;
          result = _window.ShowDialog();
        }
        finally
        {
          if (sizeChanged != null)
          {
            sizeChanged.ChangeSize -= OnViewModel_ChangeSize;
          }
          _window.SizeChanged -= OnWindow_SizeChanged;
        }

        // Stored so GetActualWindowSize still works after the window closed.
        _actualWindowWidth = _window.ActualWidth;
        _actualWindowHeight = _window.ActualHeight;

      PopupService.InformOthers(this, DialogStatus.DialogEnde, args.Title, result);
      PopupService.ViewModelName = null;
      return result;
      }
      finally
      {
        // Runs on every exit path so the static-free instance handler does not keep firing if the
        // window is reused.
        _window.SourceInitialized -= OnWindow_SourceInitialized;
      }
    }

    /// <summary>
    /// Set content and footer of the TView if <paramref name="view"/> is an WindowExtHost. Return scale factor of PreviewScalingEvent.
    /// </summary>
    /// <param name="view">The WindowExtHost.</param>
    /// <returns>Scale factor of PreviewScalingEvent.</returns>
    private double TrySetScaling(TViewType view)
    {
      ScalingEventArgs scalingArgs = new ScalingEventArgs();
      // Passing the view lets the scaling handlers choose a factor for this view;
      // GetActualWindowSize passes null.
      ScalingManager.InvokePreviewScalingEvent(view, scalingArgs);

      var viewExtHost = view as Rendazo.ApplicationModel.Controls.WindowExtHost;

      if (viewExtHost != null)
      {
        var content = viewExtHost.Content as System.Windows.FrameworkElement;
        if (content != null)
        {
          // Content and footer get their own LayoutTransform, so the window chrome itself is not
          // scaled.
          content.LayoutTransform = new System.Windows.Media.ScaleTransform(scalingArgs.ScaleFactor, scalingArgs.ScaleFactor);
        }

        var footer = viewExtHost.FooterContent as System.Windows.FrameworkElement;
        if (footer != null)
        {
          footer.LayoutTransform = new System.Windows.Media.ScaleTransform(scalingArgs.ScaleFactor,
                                                                       scalingArgs.ScaleFactor);
        }
      }

      return scalingArgs.ScaleFactor;
    }

    /// <summary>
    /// After it can be possible that the <seealso cref="Controls.WindowExt"/> was resized by user interaction, this
    /// informs the <seealso cref="PopupService{TViewType}"/> about this behavior.
    /// </summary>
    /// <returns>The new Window size in regards of the current scaling by the runmode.</returns>
    public System.Windows.Size GetActualWindowSize()
    {
      // A zero width means nothing was captured yet, so the live window size is read instead.
      if (Math.Abs(_actualWindowWidth) < 0.00001)
      {
        _actualWindowWidth = _window.ActualWidth;
      }
      if (Math.Abs(_actualWindowHeight) < 0.00001)
      {
        _actualWindowHeight = _window.ActualHeight;
      }
      var scaling = new ScalingEventArgs();
      // Dividing by the factor returns logical size; a 500 pixel width at factor 1.25 reports 400.
      ScalingManager.InvokePreviewScalingEvent(null, scaling);
      return new System.Windows.Size(_actualWindowWidth / scaling.ScaleFactor,
        _actualWindowHeight / scaling.ScaleFactor);
    }

    #endregion

    #region private
    private void OnViewModel_ChangeSize(object sender, EnlargeDialogEventArgs e)
    {
      if (_window == null)
        return;
      // The view model asks for growth in deltas; negative values shrink the window.
      _window.Width += e.DeltaWidth;
      _window.Height += e.DeltaHeight;
    }

    private void OnWindow_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
    {
      var window = sender as System.Windows.Window;
      if (window == null)
      {
        return;
      }

      var popupWindowSizeChanged = window.DataContext as IPopupserviceSizeChanged;
      if (popupWindowSizeChanged == null)
      {
        return;
      }
      
      popupWindowSizeChanged.OnPopupSizeChanged(e);
    }

    /// <summary>
    /// Called when [window_ source initialized].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    private void OnWindow_SourceInitialized(object sender, EventArgs e)
    {
      var window = sender as System.Windows.Window;
      if (window == null)
      {
        return;
      }

      var topValue = window.Top;
      // Skipped when Top is zero or not yet computed. Otherwise Top is scaled by 45/50, so a
      // centered Top of 200 becomes 180, moving the dialog up.
      if (!(topValue.Equals(0.0)) && !(double.IsNaN(topValue)))
      {
        topValue = topValue / 50.0 * 45.0;

        // Manual is needed or WPF would recenter the window and discard the adjusted Top.
        window.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
        window.Top = topValue;
      }
      // Runs here because the native handle first exists at SourceInitialized.
      WindowExtensions.HideMinimizeAndMaximizeButtons(window);
    }


    /// <summary>
    /// Brings the window in front.
    /// </summary>
    public void BringInFront()
    {
      _window?.Activate();
    }

    /// <summary>
    /// Registers the close popup service event handler.
    /// </summary>
    /// <param name="closeProvider">The close provider.</param>
    private void RegisterClosePopupServiceEventHandler(IPopupServiceCloseProvider closeProvider)
    {
      if (closeProvider == null)
      {
        return;
      }
      EventHandler<CloseEventArgs> handler = null;
      // The handler removes itself on first use, so one close request is served per registration.
      handler = (s, e) =>
                  {
                    ClosedByClosePopupService = true;
                    var cp = s as IPopupServiceCloseProvider;
                    if (cp != null)
                    {
                      cp.ClosePopupServiceEvent -= handler;
                    }

                    // A null result from the view model is treated as acceptance.
                    ClosePopupService(e.DialogResult ?? true);
                    // The flag is true only during the synchronous close, letting the Closing
                    // handler re-register if the close is cancelled.
                    ClosedByClosePopupService = false;
                };

      closeProvider.ClosePopupServiceEvent += handler;
    }

    /// <summary>
    /// Shows the dialog box.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <param name="popupArgs"></param>
    /// <returns></returns>
    public Controls.IDialogBoxOption ShowDialogBox(Controls.IDialogBoxViewModel viewModel, PopupArgs popupArgs)
    {
      if (viewModel == null)
      {
        return null;
      }

      ShowViewModelInDialog(viewModel, popupArgs);

      // Returns the view model's own Result, not the window's DialogResult.
      return viewModel.Result;
    }

    /// <summary>
    /// Shows the dialog box.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <param name="showInTaskbar">if set to <b>true</b> the dialog will be shown in the taskbar</param>
    /// <returns></returns>
    public Controls.IDialogBoxOption ShowDialogBox(Controls.IDialogBoxViewModel viewModel, bool showInTaskbar)
    {
      if (viewModel == null)
      {
        return null;
      }
      var popupArgs = new PopupArgs(viewModel.Title)
      {
        CanResize = false,
        ShowInTaskbar = showInTaskbar,
        Icon = System.Windows.Application.Current.MainWindow.Icon
      };

      return ShowDialogBox(viewModel, popupArgs);
    }

    public Controls.IDialogBoxOption ShowDialogBox(Controls.IDialogBoxViewModel viewModel)
    {
      return ShowDialogBox(viewModel, false);
    }

    /// <summary>
    /// Shows the view model in popup.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <param name="popupArgs"></param>
    public void ShowViewModelInPopup(object viewModel, PopupArgs popupArgs)
    {
      PopupArgs args = popupArgs ?? new PopupArgs();

      #region create window
      IsPopupWindow = true;
      _window = new Controls.WindowExt
                {
                  DataContext = viewModel,
                };
      var help = new System.Windows.Interop.WindowInteropHelper(_window);
      var mainWindow = System.Windows.Application.Current.MainWindow;

      // Popups are always owned by the main window, unlike dialogs which prefer the active window.
      help.Owner = new System.Windows.Interop.WindowInteropHelper(mainWindow).Handle;
      #endregion

      var view = new TViewType();
      var scaling = TrySetScaling(view);
      #region size
      if (Math.Abs(args.WindowSize.Height) < 0.00001 && Math.Abs(args.WindowSize.Width) < 0.00001 && args.CanResize == false)
      {
        _window.ResizeMode = args.CanResize ? System.Windows.ResizeMode.CanResize : System.Windows.ResizeMode.NoResize;
        _window.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
      }
      else
      {
        _window.Height = args.WindowSize.Height * scaling;
        _window.Width = args.WindowSize.Width * scaling;
        _window.ResizeMode = args.CanResize ? System.Windows.ResizeMode.CanResize : System.Windows.ResizeMode.NoResize;
      }

      if (Math.Abs(args.MinSize.Height) > 0.00001 && Math.Abs(args.MinSize.Width) > 0.00001)
      {
        _window.MinWidth = args.MinSize.Width * scaling;
        _window.MinHeight = args.MinSize.Height * scaling;
      }
      // Allow to use maximum of the visible screen whose handle is provided here
      var screen = System.Windows.Forms.Screen.FromHandle(help.Owner);
      _window.MaxWidth = screen.WorkingArea.Width;
      _window.MaxHeight = screen.WorkingArea.Height;
      #endregion

      _window.Content = view;

      #region location
      _window.Topmost = args.TopMost; //set this before StartupLocation!
      if (args.WindowStartupLocation == System.Windows.WindowStartupLocation.Manual)
      {
        _window.WindowStartupLocation = args.WindowStartupLocation;
        _window.Top = args.Top;
        _window.Left = args.Left;
      }
      else
      {
        _window.WindowStartupLocation = args.WindowStartupLocation;
      }
      #endregion

      _window.ShowInTaskbar = args.ShowInTaskbar;
      _window.Icon = System.Windows.Application.Current.MainWindow.Icon;
      _window.Topmost = args.TopMost;

      if (mainWindow != null)
      {
        _window.Owner = mainWindow;
      }

      // Overrides any startup location chosen above, including Manual, so popups always center on
      // the main window.
      _window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

      _window.CanResize = args.CanResize;
      _window.CanMove = args.CanMove;
      _window.CanClose = args.CanClose;
      _window.IsDialog = false;

      if (!string.IsNullOrEmpty(args.Title))
      {
        _window.Title = args.Title;
      }

      PopupService.InformOthers(this, DialogStatus.PopupStart, args.Title);
      RegisterClosePopupServiceEventHandler(viewModel as IPopupServiceCloseProvider);
      SubScribeToClosedEvent(_window, viewModel as IPopupServiceClosedAware, args.CloseAction);
      SubScribeToClosingEvent(_window, viewModel as IPopupServiceClosingAware, args.ClosingAction);
      var activatedViewModel = viewModel as IPopupServiceActivated;
      SubscribeActivatedEvent(_window, activatedViewModel);
      SubscribeDeactivatedEvent(_window, activatedViewModel);
      IPopupServiceContentRendered contentRenderedViewModel = viewModel as IPopupServiceContentRendered;
      SubScribeToContentRenderedEvent(_window, contentRenderedViewModel);
      var sizeChanged = viewModel as IPopupserviceSizeChanged;

      // Show returns immediately, so these handlers are detached when the popup window closes,
      // and the popup's end is reported then, whatever the view model implements.
      var window = _window;
      EventHandler closedHandler = null;
      closedHandler = (s, e) =>
      {
        window.Closed -= closedHandler;
        PopupService.InformOthers(this, DialogStatus.PopupEnde, window.Title, window.DialogResult);
        window.SizeChanged -= OnWindow_SizeChanged;
        if (sizeChanged != null)
        {
          sizeChanged.ChangeSize -= OnViewModel_ChangeSize;
        }
      };
      window.Closed += closedHandler;
      window.SizeChanged += OnWindow_SizeChanged;
      if (sizeChanged != null)
      {
        sizeChanged.ChangeSize += OnViewModel_ChangeSize;
      }
      window.Show();
    }
    /// <summary>
    /// Subs the scribe to closed event.
    /// </summary>
    /// <param name="window">The window.</param>
    /// <param name="view">The view.</param>
    /// <param name="closeAction">Specific <see cref="Action"/> for the popup instance.</param>
    private void SubScribeToClosedEvent(System.Windows.Window window, IPopupServiceClosedAware view, Action<IPopupService> closeAction)
    {
      if (view == null)
      {
        return;
      }
      EventHandler handler = null;
      handler = (s, e) =>
                  {
                    // Reads the field, not the parameter, so a later window shown by this service
                    // would be measured instead.
                    _actualWindowWidth = _window.ActualWidth;
                    _actualWindowHeight = _window.ActualHeight;

                    window.Closed -= handler;
                    window.Activated -= _handlerActivated;
                    _handlerActivated = null;
                    window.Deactivated -= _handlerDeactivated;
                    _handlerDeactivated = null;
                    view.OnClosed(window.DialogResult);

                    if (closeAction != null)
                    {
                      closeAction(this);
                    }
                  };

      window.Closed += handler;
    }

    /// <summary>
    /// Subscribes to the event of a popup in which the window gets activated.
    /// </summary>
    /// <param name="window">Popup window that shouldn't contain any logic.</param>
    /// <param name="viewModel">Viewmodel that receives the event. It implements <see cref="IPopupServiceActivated"/> and the logic for the event.</param>
    private void SubscribeActivatedEvent(System.Windows.Window window, IPopupServiceActivated viewModel)
    {
      if (viewModel == null)
      {
        return;
      }

      _handlerActivated = (s, e) =>
      {
        viewModel.Activated();
      };
      window.Activated += _handlerActivated;
    }

    /// <summary>
    /// Subscribes to the event of a popup in which the window gets deactivated.
    /// </summary>
    /// <param name="window">Popup window that shouldn't contain any logic.</param>
    /// <param name="viewModel">Viewmodel that receives the event. It implements <see cref="IPopupServiceActivated"/> and the logic for the event.</param>
    private void SubscribeDeactivatedEvent(System.Windows.Window window, IPopupServiceActivated viewModel)
    {
      if (viewModel == null)
      {
        return;
      }

      _handlerDeactivated = (s, e) =>
       {
         viewModel.Deactivated();
       };

      window.Deactivated += _handlerDeactivated;
    }

    /// <summary>
    /// Popup window that shouldn't contain any logic.
    /// </summary>
    /// <param name="window">Popup window that shouldn't contain any logic.</param>
    /// <param name="viewModel">Viewmodel that receives the event. It implements <see cref="IPopupServiceContentRendered"/> and the logic for the event.</param>
    private void SubScribeToContentRenderedEvent(System.Windows.Window window, IPopupServiceContentRendered viewModel)
    {
      if (viewModel == null)
      {
        return;
      }

      _handlerContentRendered = (s, e) =>
      {
        viewModel.ContentRendered();
      };

      window.ContentRendered += _handlerContentRendered;
    }

    /// <summary>
    /// Subs the scribe to closing event.
    /// </summary>
    /// <param name="window">The window.</param>
    /// <param name="view">The view.</param>
    /// <param name="closingAction">Specific <see cref="Action"/> for the popup instance.</param>
    private void SubScribeToClosingEvent(System.Windows.Window window,
      IPopupServiceClosingAware view, Action<IPopupService> closingAction)
    {
      if (view == null)
      {
        return;
      }
      System.ComponentModel.CancelEventHandler handler = null;
      handler = (s, e) =>
                  {
                    // Focus is moved first so pending edits are committed before the view model
                    // decides on closing.
                    window.Focus();
                    
                    SetFocusOnDefaultButton(s);

                    _actualWindowWidth = this._window.ActualWidth;
                    _actualWindowHeight = this._window.ActualHeight;

                    // Popups pass the stored result since non-modal windows have no DialogResult.
                    if (view.OnClosing(IsPopupWindow ? PopupWindowResult : window.DialogResult))
                    {
                      window.Closing -= handler;
                      e.Cancel = false;
                      if (closingAction != null)
                      {
                        closingAction(this);
                      }
                    }
                    else
                    {
                      // Cancelling after a view-model request removes the self-removing close
                      // handler, so it is registered again to allow a later request.
                      e.Cancel = true;
                      if (ClosedByClosePopupService)
                      {
                        RegisterClosePopupServiceEventHandler(view as IPopupServiceCloseProvider);
                      }
                    }
                  };
      window.Closing += handler;
    }

    /// <summary>
    /// Sets the focus on Popup defined default button after closing (fixes focus bug)
    /// </summary>
    /// <param name="sender"></param>
    private void SetFocusOnDefaultButton(object sender)
    {
      var element = sender as System.Windows.FrameworkElement;
      if (element != null)
      {
        var rootElement = FindLogicalTreeRoot(element);
        var button = FindDefaultButton(rootElement);

        if (button != null && button.IsDefault)
        {
          button.Focus();
        }
      }
    }

    /// <summary>
    /// Finds the root element by traversing the logical tree.
    /// </summary>
    /// <param name="initial">The element on which to start.</param>
    /// <returns>The root element.</returns>
    private static System.Windows.DependencyObject FindLogicalTreeRoot(System.Windows.DependencyObject initial)
    {
      var current = initial;
      var root = initial;
      while (current != null)
      {
        root = current;
        current = System.Windows.LogicalTreeHelper.GetParent(current);
      }
      return root;
    }

    /// <summary>
    /// Finds the default button in the window.
    /// </summary>
    /// <param name="dependencyObject">The dependency object of the popup.</param>
    /// <returns>The default button.</returns>
    private System.Windows.Controls.Button FindDefaultButton(System.Windows.DependencyObject dependencyObject)
    {
      if (dependencyObject == null)
        return null;
      // Searches the service's window, not the root found from the sender; the argument only
      // guards against null.
      return GetDescendantsOfType<System.Windows.Controls.Button>(_window).FirstOrDefault(b => b.IsDefault);
    }

    /// <summary>
    /// Gets a value indicating whether the <see cref="PopupService{TViewType}"/> is triggered closed by a view model instance
    /// </summary>
    /// <value>
    /// 	<c>true</c> if triggered by view model instance; otherwise, <c>false</c>.
    /// </value>
    private bool ClosedByClosePopupService { get; set; }

    #endregion //private

    #region IPopupService Members

    /// <summary>
    /// Closes the PopupService
    /// </summary>
    /// <param name="result">Value for the DeliaogResult property. Ignored for non-modal popups</param>
    public void ClosePopupService(bool result)
    {
      // Popups close directly; for dialogs, setting DialogResult on a visible modal window closes
      // it.
      if (IsPopupWindow)
      {
        PopupWindowResult = result;
        _window.Close();
      }
      else if (_window.IsVisible)
      {
        _window.DialogResult = result;
      }
    }

    #endregion

    #region static method

    /// <summary>
    /// Gets a list containing all descendants of a given <see cref="DependencyObject"/> that are of type <see cref="T"/>, traversing the visual tree.
    /// </summary>
    /// <typeparam name="T">The type of children to return.</typeparam>
    /// <param name="element">The element to traverse.</param>
    /// <returns></returns>
    private static IEnumerable<T> GetDescendantsOfType<T>(System.Windows.DependencyObject element)
    {
      return PopupService<TViewType>.GetDescendants(element).OfType<T>();
    }

    /// <summary>
    /// Gets a list containing all descendants of a given <see cref="DependencyObject"/>, traversing the visual tree.
    /// </summary>
    /// <param name="element">The element to traverse.</param>
    /// <returns></returns>
    private static IEnumerable<System.Windows.DependencyObject> GetDescendants(System.Windows.DependencyObject element)
    {
      IList<System.Windows.DependencyObject>
        descendants = new List<System.Windows.DependencyObject>();

      if (element == null)
        return new List<System.Windows.DependencyObject>();

      var control = element as System.Windows.Controls.Control;
      if (control != null)
        control.ApplyTemplate(); // Ensures that the control's visual tree is updated.      

      int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(element);
      for (int i = 0; i < count; i++)
      {
        var child = System.Windows.Media.VisualTreeHelper.GetChild(element, i);
        // Children are added before their own descendants, so the order is depth-first pre-order.
        descendants.Add(child);
        foreach (var descendant in PopupService<TViewType>.GetDescendants(child))
          descendants.Add(descendant);
      }
      return descendants;
    }

    #endregion
    #endregion
    #endregion //methods
  }
}
