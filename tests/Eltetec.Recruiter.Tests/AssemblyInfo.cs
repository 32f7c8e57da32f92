using Xunit;

// Xamarin.Forms keeps global state (Device, DependencyService, Application.Current): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
