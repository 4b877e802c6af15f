using System.Windows;

// The controls' default templates (GroupBoxExpanderControl's) live in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
