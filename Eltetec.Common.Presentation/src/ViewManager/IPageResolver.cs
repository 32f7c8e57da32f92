/*
 * Declares how pages are registered by type, singly or for a whole assembly, and later looked up
 * by feature name with their view models.
 */
using System;
using System.Reflection;
using Eltetec.Common.Presentation.Components;
using Eltetec.Common.Presentation.ViewModels;

namespace Eltetec.Common.Presentation.ViewManager
{
    public interface IPageResolver
    {
        AdvancedContentPage ResolvePage(string featureName);
        /// <summary>
        /// The parameters form a params array, so callers may pass none.
        /// </summary>
        PageViewModel ResolveViewModel(string featureName, params object[] parameters);
        void RegisterPage(Type type);
        void RegisterAllPages(Assembly assembly);
    }
}
