/*
 * Returns the assembly that defines the running Xamarin.Forms application's concrete type, so
 * resources embedded beside the shared App class can be loaded from it.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Eltetec.Common.Helpers.Abstractions;
using Eltetec.Recruiter.Presentation;

namespace Eltetec.Recruiter.Platform.Droid.Helpers
{
    public class AssemblyServiceImplementation : IResourceAssemblyService
    {
        public Assembly GetResourceAssembly()
        {
            return Eltetec.Recruiter.Presentation.App.Current.GetType().Assembly;
        }
    }
}
