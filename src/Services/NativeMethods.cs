/*
 * P/Invoke declarations for the user32 functions GetWindowLong and SetWindowLong, which read and
 * write a window's 32-bit attribute value at a given index.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Rendazo.ApplicationModel.Services
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);
    }
}
