using System;
using Eltetec.Common.Helpers.Abstractions;
using Xamarin.Forms;

namespace Eltetec.Common.Helpers
{
    /// <summary>
    /// Forwards to the platform IDocumentPresenter. No document viewer exists in shared code.
    /// </summary>
    public static class DocumentPresenterService
    {
        /// <summary>
        /// Open the .pdf, .doc or similar file specified with a document viewer
        /// </summary>
        /// <param name="filePath">Absolute file path</param>
        /// <param name="endPresenter">Action to call when the presenter is closed.</param>
        public static void PresentDocument(string filePath, Action endPresenter = null)
        {
            DependencyService.Get<IDocumentPresenter>().PresentDocument(filePath, endPresenter);
        }
    }
}
