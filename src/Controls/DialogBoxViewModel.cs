/*
 * Backs the dialog view with change-notifying text, icon, cancel-button and checkbox properties,
 * plus the list of options and the chosen Result. The view's buttons pass an option, or null, to
 * SelectOptionCommand. SelectOption_Executed records it in Result, runs its SelectionAction, and
 * closes through ClosePopupService when the option asks for that. Nothing here clears Result, so
 * it stays readable after the popup closes.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Rendazo.ApplicationModel.Commands;
using Rendazo.ApplicationModel.Services;

namespace Rendazo.ApplicationModel.Controls
{
    public class DialogBoxViewModel : PopupServiceViewModelBase, IDialogBoxViewModel
    {
        #region Construction and Disposition

        /// <summary>
        /// Initializes a new instance of the <see cref="DialogBoxViewModel"/> class.
        /// </summary>
        public DialogBoxViewModel()
        {
            // Options has no setter, so this one collection instance lives as long as the view
            // model.
            this.Options = new DialogBoxOptionCollection();
            // Assigning the field directly sets the default icon without raising a change
            // notification; callers replace it through HeaderIcon.
            this._headerIcon = new BitmapImage(new Uri("pack://application:,,,/Rendazo.ApplicationModel;component/PopupService/DialogBox/Resources/flag_orange_48.png"));

            this.SelectOptionCommand = new DelegateCommandReplacement<IDialogBoxOption>(
                this.SelectOption_Executed, this.SelectOption_CanExecute);
        }

        public DelegateCommandReplacement<IDialogBoxOption> SelectOptionCommand { get; set; }

        private bool SelectOption_CanExecute(IDialogBoxOption arg)
        {
            // Always true, so the command never disables the option buttons.
            return true;
        }

        private void SelectOption_Executed(IDialogBoxOption option)
        {
            // Result is assigned first, so it already holds the option while SelectionAction runs
            // and when the popup closes.
            this.Result = option;

            // Nothing Selected
            if (option == null)
            {
                // With no option, the popup closes at once and Result stays null; the action and
                // CloseOnSelection checks are skipped.
                this.ClosePopupService(true);
                return;
            }

            if (option.SelectionAction != null)
            {
                option.SelectionAction();
            }

            // An option with CloseOnSelection false runs its action and leaves the dialog open for
            // another pick; Result then holds the latest pick.
            if (option.CloseOnSelection == true)
            {
                this.ClosePopupService(true);
            }
        }
        #endregion

        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                // The equality guard skips the notification when the value is unchanged; the other
                // text setters follow the same pattern.
                if (_title == value)
                {
                    return;
                }

                _title = value;

                OnPropertyChanged("Title");
            }
        }

        private string _header;
        public string Header
        {
            get { return _header; }
            set
            {
                if (_header == value)
                {
                    return;
                }

                _header = value;

                OnPropertyChanged("Header");
            }
        }

        private ImageSource _headerIcon;
        public ImageSource HeaderIcon
        {
            get { return _headerIcon; }
            set
            {
                // The static Equals handles null on either side before comparing the two image
                // sources.
                if (Equals(this._headerIcon, value))
                {
                    return;
                }

                this._headerIcon = value;

                OnPropertyChanged("HeaderIcon");
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description == value)
                {
                    return;
                }

                _description = value;

                OnPropertyChanged("Description");
            }
        }

        private string _additionalInfo;
        public string AdditionalInfo
        {
            get { return _additionalInfo; }
            set
            {
                if (_additionalInfo == value)
                {
                    return;
                }

                _additionalInfo = value;

                OnPropertyChanged("AdditionalInfo");
            }
        }

        /// <summary>
        /// The cancel button is shown unless a caller sets this to false.
        /// </summary>
        private bool _showCancelButton = true;
        public bool ShowCancelButton
        {
            get { return _showCancelButton; }
            set
            {
                if (_showCancelButton == value)
                {
                    return;
                }

                _showCancelButton = value;

                OnPropertyChanged("ShowCancelButton");
            }
        }
        
        public DialogBoxOptionCollection Options
        {
            get;
        }

        private IDialogBoxOption _result;
        public IDialogBoxOption Result
        {
            get { return _result; }
            // The setter is private, so only SelectOption_Executed changes Result.
            private set
            {
                // This is a reference check, so picking the same option instance twice raises
                // Result only once.
                if (ReferenceEquals(_result, value))
                {
                    return;
                }

                _result = value;

                OnPropertyChanged("Result");
            }
        }

        private bool _abschaltbarCheckbox;
        public bool AbschaltbarCheckbox
        {
            get
            {
                return _abschaltbarCheckbox;
            }
            set
            {
                // There is no equality guard here, so every assignment notifies, even with the
                // same value.
                _abschaltbarCheckbox = value;
                OnPropertyChanged("AbschaltbarCheckbox");
            }
        }

        private bool _abschaltbarChecked;
        public bool AbschaltbarChecked
        {
            get
            {
                return _abschaltbarChecked;
            }
            set
            {
                // Like AbschaltbarCheckbox, this notifies on every assignment.
                _abschaltbarChecked = value;
                OnPropertyChanged("AbschaltbarChecked");
            }
        }
    }
}
