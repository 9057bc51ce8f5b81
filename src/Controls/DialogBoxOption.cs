/*
 * Holds one choice offered by a dialog: a key, header text, an optional description, and flags
 * that decide whether picking it runs an action and closes the dialog. Every constructor chains to
 * the three-argument one, which sets CloseOnSelection to true, so only the five-argument form can
 * leave the dialog open.
 */
using System;

namespace Rendazo.ApplicationModel.Controls
{
    public class DialogBoxOption : IDialogBoxOption
    {
        #region Implementation of IDialogBoxOption

        public DialogBoxOption(object key, string header, string description)
        {
            this.Key = key;
            this.Header = header;
            this.Description = description;
            this.CloseOnSelection = true;
        }

        public DialogBoxOption(object key, string header, string description, bool isDefault) : this (key, header, description)
        {
            this.IsDefault = isDefault;
            this.CloseOnSelection = true;
        }

        /// <summary>
        /// The chained constructor body runs first, so the closeOnSelection argument here overrides
        /// the true it set.
        /// </summary>
        public DialogBoxOption(object key, string header, string description, bool closeOnSelection, Action selectionAction) : this(key, header, description)
        {
            this.SelectionAction = selectionAction;
            this.CloseOnSelection = closeOnSelection;
        }

        public bool IsDefault { get; set; }
        /// <summary>
        /// Key cannot change after construction; the option collection compares it to reject
        /// duplicates.
        /// </summary>
        public object Key { get; private set; }
        public string Header { get; set; }
        public string Description { get; set; }
        public bool CloseOnSelection { get; set; }
        public Action SelectionAction { get; set; }

        public bool ShowDescription
        {
            get
            {
                // False for both null and "", so an empty description counts as none.
                return !String.IsNullOrEmpty(this.Description);
            }
        }

        #endregion
    }
}
