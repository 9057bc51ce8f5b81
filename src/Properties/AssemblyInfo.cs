using System.Windows;

// WPF looks up the default styles of this assembly's controls (WindowExt) in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
