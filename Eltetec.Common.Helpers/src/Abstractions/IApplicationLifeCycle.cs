/*
 * Pairs Paused and Resumed events with Pause and Resume methods, all using the plain EventHandler.
 */
using System;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IApplicationLifeCycle
    {
        event EventHandler Paused;
        event EventHandler Resumed;

        void Pause();
        void Resume();
    }
}
