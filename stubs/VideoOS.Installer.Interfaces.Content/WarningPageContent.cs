// Stand-in for the installer framework's VideoOS.Installer.Interfaces.Content: what a plug-in shows on the
// installer's common warning page. Rank orders several warnings; ExpirationKey names the kind of warning.
using System;

namespace VideoOS.Installer.Interfaces.Content
{
    public class WarningPageContent
    {
        public WarningPageContent(string heading, ContentLinkText body, string subHeading = null, ContentLinkText subBody = null, int rank = 0, int expirationKey = 0)
        {
            Heading = heading;
            Body = body;
            SubHeading = subHeading;
            SubBody = subBody;
            Rank = rank;
            ExpirationKey = expirationKey;
        }

        public string Heading { get; }

        public ContentLinkText Body { get; }

        public string SubHeading { get; }

        public ContentLinkText SubBody { get; }

        public int Rank { get; }

        public int ExpirationKey { get; }

        public override string ToString()
        {
            string text = Heading + Environment.NewLine + Body;
            if (!string.IsNullOrEmpty(SubHeading) || SubBody != null)
            {
                text += Environment.NewLine + SubHeading + Environment.NewLine + SubBody;
            }
            return text;
        }
    }
}
