/*
 * Stores the last link token and raises TokenChanged on every call, even for the same token.
 * Handlers must read Token, because the event carries no data.
 */
using Eltetec.Common.Helpers.Abstractions;
using System;

namespace Eltetec.Common.Helpers
{
    public class PlatformLinkImplementation : IPlatformLinkingService
    {
        public string Token { get; private set; }
        public event EventHandler TokenChanged;

        public void LinkReceived(string token)
        {
            Token = token;
            TokenChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
