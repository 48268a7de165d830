// Stand-in for Prism's navigation URI parsing (Prism.Forms): internal, splits URIs into page segments.
using System;
using System.Collections.Generic;

namespace Prism.Navigation
{
    internal static class NavigationUri
    {
        /// <summary>
        /// A leading "/" or a scheme ("app://", "https://") means: reset Application.MainPage.
        /// </summary>
        internal static bool IsAbsolute(string uri)
        {
            return uri.StartsWith("/", StringComparison.Ordinal) || uri.Contains("://");
        }

        /// <summary>
        /// Works on the text as written (a Uri's OriginalString): "/A?x=1&amp;y=a|b/B" gives A with
        /// x="1", y="a|b", then B. Scheme and host are dropped; query values stay strings.
        /// </summary>
        internal static List<(string Name, NavigationParameters Query)> Parse(string uri)
        {
            var path = uri;
            var scheme = path.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                path = path.Substring(scheme + 3);
                var slash = path.IndexOf('/');
                path = slash < 0 ? string.Empty : path.Substring(slash);
            }

            var segments = new List<(string Name, NavigationParameters Query)>();
            foreach (var part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var query = new NavigationParameters();
                var mark = part.IndexOf('?');
                if (mark >= 0)
                {
                    foreach (var pair in part.Substring(mark + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var equals = pair.IndexOf('=');
                        var key = equals < 0 ? pair : pair.Substring(0, equals);
                        var value = equals < 0 ? string.Empty : pair.Substring(equals + 1);
                        query.Add(Uri.UnescapeDataString(key), Uri.UnescapeDataString(value));
                    }
                }
                segments.Add((Uri.UnescapeDataString(mark < 0 ? part : part.Substring(0, mark)), query));
            }
            return segments;
        }
    }
}
