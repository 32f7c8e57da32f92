/*
 * Declares registering page view models by type or per assembly, then resolving one by page name.
 */
using System;
using System.Reflection;

namespace Eltetec.Common.Presentation.ViewModels
{
    public interface IViewModelResolver
    {
        void ResolvedAllViewModels(Assembly assembly);
        PageViewModel ResolvePageViewModel(string pageName, params object[] parameters);
        void RegisterPageViewModel(Type type);
    }
}
