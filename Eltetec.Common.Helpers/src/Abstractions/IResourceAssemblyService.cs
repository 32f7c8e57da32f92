/*
 * Declares one method that returns the resource Assembly through reflection.
 */
using System.Reflection;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IResourceAssemblyService
    {
        Assembly GetResourceAssembly();
    }
}
