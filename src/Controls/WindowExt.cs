using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.Practices.Unity;

namespace Rendazo.ApplicationModel.Controls
{
    /// <summary>
    /// Both thumbs are optional: OnApplyTemplate looks each one up by name and skips it when it is
    /// missing or is not a Thumb.
    /// </summary>
    [TemplatePart(Name = "PART_MoveThumb", Type = typeof(Thumb))]
    [TemplatePart(Name = "PART_ResizeThumb", Type = typeof(Thumb))]
    public class WindowExt : Window
    {
        #region Constructors
        public WindowExt()
        {
            // Provides the initial activation so user doesn't have to click in 
            // the window with the mouse to active it and set focus.
            Activate();
        }

        /// <summary>
        /// Registers every dependency property before any instance exists. Defaults are CanMove
        /// true, CanResize false, CanClose true, ScaleFactor 1.0 and Frameless false.
        /// </summary>
        static WindowExt()
        {
            CanMoveProperty = DependencyProperty.Register("CanMove", typeof (bool), typeof (WindowExt),
                                                          new UIPropertyMetadata(true));

            CanResizeProperty = DependencyProperty.Register("CanResize", typeof (bool), typeof (WindowExt),
                                                            new UIPropertyMetadata(false));

            CanCloseProperty = DependencyProperty.Register("CanClose", typeof (bool), typeof (WindowExt),
                                                           new UIPropertyMetadata(true));

            FooterContentProperty = DependencyProperty.Register("FooterContent", typeof (object), typeof (WindowExt),
                                                                new UIPropertyMetadata(null,
                                                                                       FooterContent_PropertyChanged));

            FooterContentTemplateProperty = DependencyProperty.Register("FooterContentTemplate", typeof (DataTemplate),
                                                                        typeof (WindowExt), new UIPropertyMetadata(null));

            // Outside code can only read HasFooter. It is written through the private
            // HasFooterKey, which OnFooterContentChanged does.
            HasFooterKey = DependencyProperty.RegisterReadOnly("HasFooter", typeof (bool), typeof (WindowExt),
                                                               new UIPropertyMetadata());
            HasFooterProperty = HasFooterKey.DependencyProperty;

            HasHostKey = DependencyProperty.RegisterReadOnly("HasHost", typeof (bool), typeof (WindowExt),
                                                             new UIPropertyMetadata());
            HasHostProperty = HasHostKey.DependencyProperty;

            // HasHostFooter stays writable because Content_PropertyChanged binds it to the hosted
            // WindowExtHost's ShowCustomFooter.
            HasHostFooterProperty = DependencyProperty.Register("HasHostFooter", typeof (bool), typeof (WindowExt),
                                                                new UIPropertyMetadata(false));

            ScaleFactorProperty = DependencyProperty.Register("ScaleFactor", typeof (double), typeof (WindowExt),
                                                              new PropertyMetadata(1.0));


            // Frameless has a change callback, so assigning it can replace the window's style.
            FramelessProperty = DependencyProperty.Register("Frameless", typeof (bool), typeof (WindowExt),
                                                            new PropertyMetadata(false, OnFrameless_PropertyChanged));

            // override DefaultStyleKeyProperty which causes WPF to
            // lookup Generic.xaml to find default style for 
            // WindowExtension...very important, do not forget to do it!
            DefaultStyleKeyProperty.OverrideMetadata(typeof (WindowExt), new FrameworkPropertyMetadata(typeof (WindowExt)));
            // The null first argument fills the change-callback slot, so Content_PropertyChanged
            // runs as a coerce callback. It returns the value unchanged and only reacts when the
            // content is a WindowExtHost.
            ContentProperty.OverrideMetadata(typeof(WindowExt), new FrameworkPropertyMetadata(null, Content_PropertyChanged));
        }
        #endregion

        #region Overrides
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // handledEventsToo is true, so this sees Click events from every button in the window.
            // That includes clicks a handler such as OnCloseClick has already marked handled.
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(WindowClose_Click), true);
        }

        /// <summary>
        /// This method is invoked when the application has loaded the template and created the component tree.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            //Move
            _moveThumb = Template.FindName("PART_MoveThumb", this) as Thumb;

            if (_moveThumb != null)
            {
                _moveThumb.DragStarted += WindowMove_DragStarted;
                _moveThumb.DragCompleted += WindowMove_DragCompleted;
                _moveThumb.DragDelta += WindowMove_DragDelta;
            }

            //Resize
            _resizeThumb = Template.FindName("PART_ResizeThumb", this) as Thumb;
            if (_resizeThumb != null)
            {
                _resizeThumb.DragStarted += WindowResize_DragStarted;
                _resizeThumb.DragCompleted += WindowResize_DragCompleted;
                _resizeThumb.DragDelta += WindowResize_DragDelta;
            }

            // PART_Resize and PART_Close are not declared as template parts, but they are optional
            // as well.
            _resize = Template.FindName("PART_Resize", this) as System.Windows.Controls.Button;
            if (_resize != null)
            {
                _resize.Click += OnResizeClick;
            }

            _close = Template.FindName("PART_Close", this) as System.Windows.Controls.Button;
            if (_close != null)
            {
                _close.Click += OnCloseClick;
            }

            // Provides the initial activation so user doesn't have to click in 
            // the window with the mouse to active it and set focus.
            Activate();

                      
        }

        /// <summary>
        /// Marking the click handled does not stop WindowClose_Click, because that handler is
        /// registered for handled events too.
        /// </summary>
        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
            e.Handled = true;
        }

        /// <summary>
        /// Toggles only between Normal and Maximized, so a minimized window is left as it is.
        /// Nothing happens while CanResize is false.
        /// </summary>
        private void OnResizeClick(object sender, RoutedEventArgs e)
        {

            if (!CanResize) return;

            if (WindowState == WindowState.Normal)
            {
                WindowState = WindowState.Maximized;
            }
            else if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e == null) return;

            // WPF allows DialogResult only on a window opened with ShowDialog and throws
            // otherwise, so it is set only while IsDialog.
            if (e.Key == Key.Escape)
            {
                if (IsDialog) DialogResult = false;
                else Close();
                e.Handled = true;
            }
        }

        /// <summary>
        /// A view model implementing PopupService.IDropable can refuse the drag. A refused drag
        /// gets no effect and skips the base handling; other data contexts keep the default
        /// behaviour.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            var dropable = DataContext as PopupService.IDropable;
            if (dropable != null)
            {
                if (!dropable.DropAllowd(e))
                {
                    e.Effects = DragDropEffects.None;
                    e.Handled = true;
                }
            }

            if (!e.Handled) base.OnDragEnter(e);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            // The base handling runs first, then the drop goes to the view model if it implements
            // PopupService.IDropable.
            base.OnDrop(e);

            var dropable = DataContext as PopupService.IDropable;
            if (dropable != null)
            {
                dropable.Drop(e);
            }
        }

        private static object Content_PropertyChanged(DependencyObject d, object basevalue)
        {
            // Only a WindowExtHost as content sets HasHost and ties HasHostFooter to the host's
            // ShowCustomFooter. Other content leaves both untouched.
            var dialog = d as WindowExt;
            if (dialog != null)
            {
                var host = basevalue as WindowExtHost;
                if (host != null)
                {
                    dialog.SetValue(HasHostKey, true);
                    var binding = new Binding("ShowCustomFooter") { Source = host };
                    dialog.SetBinding(HasHostFooterProperty, binding);
                }
            }
            return basevalue;
        }
        
        #endregion



        #region Dependency Properties, Registrations and Callbacks

        /// <summary>
        /// Gets or sets whether this window can be moved.
        /// </summary>
        public bool CanMove
        {
            get { return (bool) GetValue(CanMoveProperty); }
            set { SetValue(CanMoveProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether this window can be resized.
        /// </summary>
        public bool CanResize
        {
            get { return (bool) GetValue(CanResizeProperty); }
            set { SetValue(CanResizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether this window can be closed.
        /// </summary>
        public bool CanClose
        {
            get { return (bool) GetValue(CanCloseProperty); }
            set { SetValue(CanCloseProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content of this window's footer.
        /// </summary>
        public object FooterContent
        {
            get { return GetValue(FooterContentProperty); }
            set { SetValue(FooterContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the datatemplate of this window's footer.
        /// </summary>
        public DataTemplate FooterContentTemplate
        {
            get { return (DataTemplate) GetValue(FooterContentTemplateProperty); }
            set { SetValue(FooterContentTemplateProperty, value); }
        }

        /// <summary>
        /// Gets whether this window has a footer.
        /// </summary>
        public bool HasFooter
        {
            get { return (bool) GetValue(HasFooterProperty); }
        }

        public bool HasHost
        {
            get { return (bool)GetValue(HasHostProperty); }
        }

        public bool HasHostFooter
        {
            get { return (bool)GetValue(HasHostFooterProperty); }
            set { SetValue(HasHostFooterProperty, value); }
        }

        public double ScaleFactor
        {
            get { return (double)GetValue(ScaleFactorProperty); }
            set { SetValue(ScaleFactorProperty, value); }
        }

        public bool Frameless
        {
            get { return (bool)GetValue(FramelessProperty); }
            set { SetValue(FramelessProperty, value); }
        }

        private static void OnFrameless_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = d as WindowExt;
            window?.HandleFramelessChanged();
        }

        private void HandleFramelessChanged()
        {
            // Only true is acted on. FindResource throws when no resource named
            // FramelessWindowStyle is reachable, and a resource of another type sets Style to
            // null.
            if (Frameless)
            {
                Style = FindResource("FramelessWindowStyle") as Style;
            }
        }

        /// <summary>
        /// Plain flag set by the caller. It decides whether PART_Close ends the window through
        /// DialogResult or through Close.
        /// </summary>
        public bool IsDialog { get; set; }

        /// <summary>
        /// This event handler is required because we are looking for the Click routed events from
        /// the various Button controls also.  We don't want those routed events to bubble up.
        /// </summary>
        private void WindowClose_Click(object sender, RoutedEventArgs e)
        {
            // A click arriving after the window is hidden is ignored, for example one already
            // closed by OnCloseClick, so it is not closed twice.
            if (!IsVisible) return;

            var button = e.OriginalSource as Button;
            if (button == null) return;
            // Only the button named PART_Close closes the window; clicks from every other button
            // pass through.
            if (!button.Name.Equals("PART_Close")) return;

            // Setting DialogResult on a modal window also closes it.
            if (IsDialog) DialogResult = false;
            else Close();
        }

        private void WindowMove_DragStarted(object sender, DragStartedEventArgs e)
        {

        }

        private void WindowMove_DragCompleted(object sender, DragCompletedEventArgs e)
        {
        }

        private void WindowMove_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Moves the window by the thumb's change.
            if (!CanMove) return;

            Left += e.HorizontalChange;
            Top += e.VerticalChange;
        }
        
        private void WindowResize_DragStarted(object sender, DragStartedEventArgs e)
        {

        }

        private void WindowResize_DragCompleted(object sender, DragCompletedEventArgs e)
        {
        }

        private void WindowResize_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Both new sizes must stay at or above MinWidth and MinHeight, otherwise the whole
            // step is dropped. Example: ActualWidth 400, MinWidth 300 and a horizontal change of
            // -150 give 250, so neither width nor height changes. Nothing happens while CanResize
            // is false.
            if (!CanResize) return;

            var newHeight = ActualHeight + e.VerticalChange;
            var newWidth = ActualWidth + e.HorizontalChange;

            if (newWidth >= MinWidth && newHeight >= MinHeight)
            {
                Width = newWidth;
                Height = newHeight;
            }
        }

        /// <summary>
        /// If the content of the footer is set this method will set the HasFooter DependencyProperty to true
        /// otherwise it will set it to false.
        /// </summary>
        /// <param name="oldValue">The old value of the content of the footer.</param>
        /// <param name="newValue">The new value of the content of the footer.</param>
        protected virtual void OnFooterContentChanged(object oldValue, object newValue)
        {
            // Only null counts as no footer; an empty string or an empty panel still sets
            // HasFooter.
            SetValue(HasFooterKey, newValue != null);
        }

        /// <summary>
        /// Notifies the container when the footer content is changed.
        /// </summary>
        private static void FooterContent_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WindowExt window = d as WindowExt;
            if (window == null) return;
            window.OnFooterContentChanged(e.OldValue, e.NewValue);
        }

        #endregion



        #region Data

        private Thumb _moveThumb;
        private Thumb _resizeThumb;

        private System.Windows.Controls.Button _resize;
        private System.Windows.Controls.Button _close;

        public static readonly DependencyProperty CanMoveProperty;
        public static readonly DependencyProperty CanResizeProperty;
        public static readonly DependencyProperty CanCloseProperty;

        public static readonly DependencyProperty FooterContentProperty;
        public static readonly DependencyProperty FooterContentTemplateProperty;

        private static readonly DependencyPropertyKey HasFooterKey;
        public static readonly DependencyProperty HasFooterProperty;

        private static readonly DependencyPropertyKey HasHostKey;
        public static readonly DependencyProperty HasHostProperty;

        public static readonly DependencyProperty HasHostFooterProperty;

        public static readonly DependencyProperty ScaleFactorProperty;

        public static readonly DependencyProperty FramelessProperty;

        #endregion
    }

}
