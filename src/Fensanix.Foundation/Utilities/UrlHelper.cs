/*
 * Opens a URL with Process.Start only when it parses as an absolute http or https address. Null,
 * relative and other-scheme strings are silently ignored.
 */
using System;
using System.Diagnostics;

namespace Fensanix.Foundation.Utilities
{
    public class UrlHelper
    {
        public static void OpenUrl(string url)
        {
            if (url != null)
            {
                Uri uri;

                if (Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                    (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(url);
                }
            }
        }
    }
}
