using Xamarin.Forms.Xaml;

// Every XAML file of this assembly is compiled by XamlC at build time, so its errors fail the build.
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
