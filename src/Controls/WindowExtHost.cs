using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Rendazo.ApplicationModel.AutomationId;

namespace Rendazo.ApplicationModel.Controls
{
    /// <summary>
    /// Represents a content control with a standard header, footer and content areas.
    /// </summary>
    [DefaultProperty("Content")]
    [ContentProperty("Content")]
    public class WindowExtHost : HeaderedContentControl, IAutomationIdProvider
    {
        #region Constructors

        /// <summary>
        /// Initializes static members of the <see cref="WindowExtHost"/> class.
        /// </summary>
        static WindowExtHost()
        {
            // FooterContent has a change callback that keeps HasFooter in step with it.
            FooterContentProperty = DependencyProperty.Register("FooterContent", typeof(object), typeof(WindowExtHost), new UIPropertyMetadata(null, FooterContent_PropertyChanged));
            FooterContentTemplateProperty = DependencyProperty.Register("FooterContentTemplate", typeof(DataTemplate), typeof(WindowExtHost), new UIPropertyMetadata(null));
            // HasFooter can only be written through the private HasFooterKey.
            HasFooterKey = DependencyProperty.RegisterReadOnly("HasFooter", typeof(bool), typeof(WindowExtHost), new UIPropertyMetadata());
            HasFooterProperty = HasFooterKey.DependencyProperty;

            // Defaults to true. A WindowExt whose content is this host binds its HasHostFooter to
            // this value.
            ShowCustomFooterProperty = DependencyProperty.Register("ShowCustomFooter", typeof(bool), typeof(WindowExtHost), new UIPropertyMetadata(true));

            // Content fills the host by default. The host itself takes neither focus nor a tab
            // stop, so keyboard focus goes to what it contains.
            HorizontalContentAlignmentProperty.OverrideMetadata(typeof(WindowExtHost), new FrameworkPropertyMetadata(HorizontalAlignment.Stretch));
            VerticalContentAlignmentProperty.OverrideMetadata(typeof(WindowExtHost), new FrameworkPropertyMetadata(VerticalAlignment.Stretch));
            FocusableProperty.OverrideMetadata(typeof(WindowExtHost), new FrameworkPropertyMetadata(false));
            IsTabStopProperty.OverrideMetadata(typeof(WindowExtHost), new FrameworkPropertyMetadata(false));
        }

        #endregion


        #region Methods

        /// <summary>
        /// If the content of the footer is set this method will set the HasFooter DependencyProperty to true
        /// otherwise it will set it to false.
        /// </summary>
        /// <param name="oldValue">The old value of the content of the footer.</param>
        /// <param name="newValue">The new value of the content of the footer.</param>
        protected virtual void OnFooterContentChanged(object oldValue, object newValue)
        {
            // Any non-null footer, even an empty string, sets HasFooter.
            SetValue(HasFooterKey, newValue != null);
        }

        #endregion

        #region Dependency Properties, Registrations and Callbacks

        public static readonly DependencyProperty FooterContentProperty;
        public static readonly DependencyProperty FooterContentTemplateProperty;
        private static readonly DependencyPropertyKey HasFooterKey;
        public static readonly DependencyProperty HasFooterProperty;
        public static readonly DependencyProperty ShowCustomFooterProperty;

        /// <summary>
        /// Gets or sets the content of this window's footer.
        /// </summary>
        public object FooterContent
        {
            get { return GetValue(FooterContentProperty); }
            set { SetValue(FooterContentProperty, value); }
        }

        /// <summary>
        /// Notifies the container when the footer content is changed.
        /// </summary>
        private static void FooterContent_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WindowExtHost host = d as WindowExtHost;
            if (host == null) return;
            host.OnFooterContentChanged(e.OldValue, e.NewValue);
        }

        /// <summary>
        /// Gets or sets the datatemplate of this window's footer.
        /// </summary>
        public DataTemplate FooterContentTemplate
        {
            get { return (DataTemplate)GetValue(FooterContentTemplateProperty); }
            set { SetValue(FooterContentTemplateProperty, value); }
        }

        /// <summary>
        /// Gets whether the window has a footer.
        /// </summary>
        public bool HasFooter
        {
            get { return (bool)GetValue(HasFooterProperty); }
        }

        /// <summary>
        /// Gets or sets whether the custom footer should be displayed. If not the default is displayed.
        /// </summary>
        public bool ShowCustomFooter
        {
            get { return (bool)GetValue(ShowCustomFooterProperty); }
            set { SetValue(ShowCustomFooterProperty, value); }
        }

        #endregion


        #region IAutomationIdProvider Members


        /// <summary>
        /// Adds no automation ids; the interface is met with an empty body.
        /// </summary>
        public void CreateAutomationIds()
        {
        }

        #endregion
    }
}
