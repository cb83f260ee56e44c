using System.Windows;

// CloseableTabItemの既定のスタイルは、このアセンブリの Themes/Generic.xaml にある。
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
