/*
 * Registered with DependencyService through the assembly attribute. It returns the assembly of the
 * running Application subclass, so Application.Current must already be set.
 */
using Eltetec.Common.Helpers.Abstractions;
using System.Reflection;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(Eltetec.Common.Helpers.AssemblyServiceImplementation))]

namespace Eltetec.Common.Helpers
{
    public class AssemblyServiceImplementation : IResourceAssemblyService
    {
        public Assembly GetResourceAssembly()
        {
            return Application.Current.GetType().Assembly;
        }
    }
}
