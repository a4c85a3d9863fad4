using System;
using System.IO;

public static class StringExtension {
    /// <summary>
    /// A URL with a scheme stays as it is; a file path becomes a file:// URL.
    /// </summary>
    public static string ToWWWUrl(this string url) {
        if (url.Contains("://")) {
            return url;
        }
        return new Uri(Path.GetFullPath(url)).AbsoluteUri;
    }
}
