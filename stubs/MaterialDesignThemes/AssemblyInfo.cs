// Stand-in for the MaterialDesignThemes library (not served by NuGet here); written from the calls of 003_Elviria.
// Maps the XAML namespace the views use onto this assembly and points WPF at Themes/Generic.xaml
// for the default templates of Snackbar, DialogHost and PopupBox.
using System.Windows;
using System.Windows.Markup;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
[assembly: XmlnsPrefix("http://materialdesigninxaml.net/winfx/xaml/themes", "materialDesign")]
