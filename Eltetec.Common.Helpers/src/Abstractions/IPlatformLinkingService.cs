/*
 * Exposes a Token, a LinkReceived method taking a token string, and a TokenChanged event.
 */
using System;

namespace Eltetec.Common.Helpers.Abstractions
{
    public interface IPlatformLinkingService
    {
        string Token { get; }
        void LinkReceived(string token);

        event EventHandler TokenChanged;
    }
}
