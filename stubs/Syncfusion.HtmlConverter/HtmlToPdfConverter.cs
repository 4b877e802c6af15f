// Stand-in for Syncfusion's HTML-to-PDF converter (Syncfusion.HtmlConverter, a licensed product with its own browser
// engine, not served): Convert loads the page from its URL as the real converter does, and keeps its visible text;
// no HTML layout is rendered. The reporting site's print button (023 AlarmHeader) runs through it.
using System;
using System.Net;
using System.Text.RegularExpressions;
using Syncfusion.Pdf;

namespace Syncfusion.HtmlConverter
{
    public class HtmlToPdfConverter
    {
        public PdfDocument Convert(string url)
        {
            if (string.IsNullOrEmpty(url))
                throw new ArgumentNullException(nameof(url));

            string html;
            using (var client = new WebClient())
            {
                client.UseDefaultCredentials = true;
                html = client.DownloadString(url);
            }
            return new PdfDocument(url, HtmlToText(html));
        }

        /// <summary>The page's text: scripts, styles and tags dropped, entities decoded, one line per block.</summary>
        public static string HtmlToText(string html)
        {
            string text = Regex.Replace(html ?? string.Empty, @"<(script|style)[^>]*>.*?</\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<(br|/p|/div|/tr|/h\d|/li)[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", " ");
            text = System.Net.WebUtility.HtmlDecode(text);
            text = Regex.Replace(text, @"[ \t\r]+", " ");
            return Regex.Replace(text, @"\s*\n\s*", "\n").Trim();
        }
    }
}
