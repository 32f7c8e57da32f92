/*
 * Declares presenting a file by path, with an optional Action that defaults to null.
 */
using System;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IDocumentPresenter
    {
        void PresentDocument(string filePath, Action endPresenter = null);
    }
}
