/*
 * Drag-and-drop target contract that tests and handles drops from WPF DragEventArgs.
 */
using System.Windows;

namespace Rendazo.ApplicationModel.PopupService
{
    public interface IDropable
    {
        bool DropAllowd(DragEventArgs args);
        void Drop(DragEventArgs args);
    }
}
