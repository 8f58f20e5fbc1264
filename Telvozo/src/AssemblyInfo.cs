using System.Reflection;
using System.Windows;

[assembly: AssemblyVersion("11.1.0.0")]

// WPF finds the lookless controls' default templates in this assembly's Themes/Generic.xaml. Built
// on Windows only (Telvozo.csproj): Mono has no PresentationFramework, and an attribute of it here
// hides the assembly's InternalsVisibleTo from the tests.
#if WINDOWS
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
#endif
