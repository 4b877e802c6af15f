namespace VideoOS.Plugins.WebHooks.Background.WebhookBody.v1
{
    /// <summary>
    /// A predictable reduced object for the webhook version v1.0, in contrast to the frequently updated Site class from DRARIVEL.
    /// </summary>
    internal struct TriggerEventSourceSystemInformation
    {
        public string ServerHostname { get; set; }
        public string AbsoluteUri { get; set; }
        public string ServerType { get; set; }
    }
}
