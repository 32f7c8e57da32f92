/*
 * Declares keyboard shown and hidden events, each carrying a double value.
 */
using System;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IKeyboardObserver
    {
        event EventHandler<double> KeyboardIsShown;
        event EventHandler<double> KeyboardIsHidden;
    }
}
