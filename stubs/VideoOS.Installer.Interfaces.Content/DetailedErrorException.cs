// Stand-in for the installer framework's VideoOS.Installer.Interfaces.Content: an error with a caption and a text
// with links, read when it is shown (so that they follow the installer's language).
using System;

namespace VideoOS.Installer.Interfaces.Content
{
    public class DetailedErrorException : Exception
    {
        public DetailedErrorException(Func<string> caption, Func<ContentLinkText> details, bool canContinue)
            : base(caption?.Invoke())
        {
            Caption = caption;
            Details = details;
            CanContinue = canContinue;
        }

        public Func<string> Caption { get; }

        public Func<ContentLinkText> Details { get; }

        public bool CanContinue { get; }

        public override string ToString() => Caption?.Invoke() + ": " + Details?.Invoke();
    }
}
