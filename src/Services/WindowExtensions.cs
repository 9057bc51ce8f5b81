namespace Rendazo.ApplicationModel.Services
{
  using System;
  using System.Windows;
  using System.Windows.Interop;

  /// <summary>
  /// Represent extended window functions.
  /// </summary>
  internal static class WindowExtensions
  {
    private const int GWL_STYLE = -16;  // GetWindowLong nIndex Values: The zero-based offset to the value to be retrieved. Valid values are in the range zero through the number of bytes of extra window memory, minus the size of an integer. To retrieve any other value, specify one of the following values:
    /// <summary>
    /// The value is a Win32 style bit; clearing it from the style removes that caption button.
    /// </summary>
    private const int WS_MAXIMIZEBOX = 0x00010000;  // Window Styles - https://msdn.microsoft.com/en-us/library/windows/desktop/ms632600(v=vs.85).aspx#WS_MAXIMIZEBOX
    private const int WS_MINIMIZEBOX = 0x00020000;

    /// <summary>
    /// Hides the minimize and maximize buttons.
    /// </summary>
    /// <param name="window">The window.</param>
    internal static void HideMinimizeAndMaximizeButtons(this Window window)
    {
      IntPtr hwnd = new WindowInteropHelper(window).Handle;
      // Reads the current style so only the two box bits are cleared and all other style bits
      // stay.
      var currentStyle = NativeMethods.GetWindowLong(hwnd, WindowExtensions.GWL_STYLE);

      //https://msdn.microsoft.com/en-us/library/windows/desktop/ms633591(v=vs.85).aspx - If you set a new window style, you must also call the SetWindowPos function to make the changes take effect.
      //https://msdn.microsoft.com/en-us/library/windows/desktop/ms632600(v=vs.85).aspx#WS_MAXIMIZEBOX - Removes the Maximize button.
      //https://msdn.microsoft.com/en-us/library/windows/desktop/ms632600(v=vs.85).aspx#WS_MINIMIZEBOX - Removes the Minimize button.
      NativeMethods.SetWindowLong(hwnd, WindowExtensions.GWL_STYLE, (currentStyle & ~WindowExtensions.WS_MAXIMIZEBOX) & ~WindowExtensions.WS_MINIMIZEBOX);
    }
  }
}
