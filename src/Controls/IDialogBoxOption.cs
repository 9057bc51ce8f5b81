/*
 * Describes one dialog choice: an identifying key, header and description text, default and
 * close-on-selection flags, and a selection Action.
 */
using System;

namespace Rendazo.ApplicationModel.Controls
{
    public interface IDialogBoxOption
    {
        object Key { get; }
        string Header { get; set; }
        string Description { get; set; }
        bool IsDefault { get; set; }
        bool CloseOnSelection { get; set; }
        Action SelectionAction { get; set; }
    }
}
