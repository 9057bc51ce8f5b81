/*
 * Observable list of dialog options whose Add overloads build DialogBoxOption instances, and whose
 * insertion check refuses a second option with an equal non-null Key.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Rendazo.ApplicationModel.Controls
{
    public class DialogBoxOptionCollection : ObservableCollection<IDialogBoxOption>
    {
        public void Add(object key, string header, string description)
        {
            this.Add(new DialogBoxOption(key, header, description));
        }

        public void Add(object key, string header, string description, bool isDefault)
        {
            this.Add(new DialogBoxOption(key, header, description, isDefault));
        }

        public void Add(object key, string header, string description, bool closeOnSelection, Action selectionAction)
        {
            this.Add(new DialogBoxOption(key, header, description, closeOnSelection, selectionAction));
        }

        /// <summary>
        /// Both Add and Insert on a Collection&lt;T&gt; route through InsertItem, so the duplicate
        /// check covers both.
        /// </summary>
        protected override void InsertItem(int index, IDialogBoxOption item)
        {
            // Existing null keys are skipped, so several options with a null Key can coexist;
            // adding key "Yes" twice throws on the second add.
            if (this.Count(element => element.Key != null && element.Key.Equals(item.Key)) > 0)
            {
                throw new InvalidOperationException("DialogBox Option Key already exists.");
            }

            base.InsertItem(index, item);
        }
    }
}
