/*
 * Resolves IResourceAssemblyService through DependencyService. With AssemblyServiceImplementation
 * registered, the result is the assembly of the running Application subclass.
 */
using System.Reflection;
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    public static class ResourceAssemblyService
    {
        public static Assembly GetResourceAssembly()
        {
            return DependencyService.Get<IResourceAssemblyService>().GetResourceAssembly();
        }
    }
}
