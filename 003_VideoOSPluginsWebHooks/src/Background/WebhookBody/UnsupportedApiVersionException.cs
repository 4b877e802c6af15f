/*
 * Signals that no body provider exists for a requested API version; the action manager catches it
 * and logs it separately.
 */
using System;

namespace VideoOS.Plugins.WebHooks.Background.WebhookBody
{
    internal class UnsupportedApiVersionException : ArgumentException
    {
        public UnsupportedApiVersionException(string message) : base(message)
        {
        }
    }
}
