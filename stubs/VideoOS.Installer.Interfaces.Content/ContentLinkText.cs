// Stand-in for the installer framework's VideoOS.Installer.Interfaces.Content: a text for a common page whose
// {0}, {1} ... placeholders are links.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace VideoOS.Installer.Interfaces.Content
{
    public class ContentLinkText
    {
        public ContentLinkText(string text)
            : this(text, new (string, Uri)[0])
        {
        }

        /// <summary>Links shown as their own address.</summary>
        public ContentLinkText(string text, params Uri[] links)
            : this(text, (links ?? new Uri[0]).Select(l => (l?.ToString(), l)).ToArray())
        {
        }

        public ContentLinkText(string text, string[] linkTexts, Uri[] links)
            : this(text, linkTexts.Zip(links, (t, l) => (t, l)).ToArray())
        {
        }

        public ContentLinkText(string text, params (string Text, Uri Uri)[] links)
        {
            Text = text;
            Links = links?.ToList() ?? new List<(string Text, Uri Uri)>();
        }

        public string Text { get; }

        public List<(string Text, Uri Uri)> Links { get; }

        /// <summary>The text with each placeholder replaced by "link text (address)".</summary>
        public override string ToString()
        {
            object[] links = Links.Select(l => (object)(l.Uri == null ? l.Text : l.Text + " (" + l.Uri + ")")).ToArray();
            return links.Length == 0 ? Text : string.Format(CultureInfo.InvariantCulture, Text ?? string.Empty, links);
        }
    }
}
