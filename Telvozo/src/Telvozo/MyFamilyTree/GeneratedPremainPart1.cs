/*
 * Configures web requests and describes file-dialog filter entries. TimeoutWebClient intercepts
 * each request its WebClient base creates, giving the client the system default proxy with default
 * credentials and applying the Timeout value. FileDialogFilter holds a display name and a list of
 * extensions parsed from one pattern string. It builds its displayed label and ToString text from
 * both when ShowExtensionsInDisplayName is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Collection = System.Collections.ObjectModel.Collection<string>;
namespace Telvozo.MyFamilyTree
{
    [DesignerCategory("Code")]
    public class TimeoutWebClient : WebClient
    {
        private int timeout;

        public int Timeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return timeout;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                timeout = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override WebRequest GetWebRequest(Uri address)
        {
            // A request of another type makes this direct cast throw; only a null result takes the
            // early return below.
            HttpWebRequest httpWebRequest = (HttpWebRequest)base.GetWebRequest(address);
            if (httpWebRequest == null)
            {
                return httpWebRequest;
            }
            // The client's Proxy property is reassigned on each request, and the default proxy
            // gets the process's default credentials.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            proxy.Credentials = CredentialCache.DefaultCredentials;
            Proxy = proxy;
            // HttpWebRequest.Timeout is in milliseconds, so the default of 3000 allows three
            // seconds.
            httpWebRequest.Timeout = Timeout;
            return httpWebRequest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeoutWebClient()
        {
            Timeout = 3000;
        }
    }
    internal class FileDialogFilter
    {
        private readonly Collection extensions;

        private string displayName;

        private bool showExtensionsInDisplayName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FileDialogFilter()
        {
            // Filters show their extensions in the label unless told otherwise, and the list
            // starts empty.
            showExtensionsInDisplayName = true;
            extensions = new Collection();
        }

        /// <summary>
        /// A filter entry: its display name, its extensions (each pattern of the list stripped of
        /// its wildcard and dot) and whether the display name lists them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FileDialogFilter(string displayName, string extensionList, bool showExtensionsInDisplayName) : this()
        {
            // The setter runs first, so a null or empty name throws before the list is parsed; a
            // null extensionList throws once Split is reached.
            DisplayName = displayName;
            foreach (string part in extensionList.Split(new[] { Constants.FilterPatternSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each part is trimmed, then every occurrence of WildcardPrefix and
                // ExtensionDelimiter is removed, not only a leading one; duplicates are kept.
                extensions.Add(part.Trim().Replace(Constants.WildcardPrefix, string.Empty).Replace(Constants.ExtensionDelimiter, string.Empty));
            }
            this.showExtensionsInDisplayName = showExtensionsInDisplayName;
        }

        internal string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The label fills the format string from appo(140704) with the stored name and the
                // joined extensions; ToString builds the same text.
                if (showExtensionsInDisplayName)
                {
                    return string.Format(CultureInfo.InvariantCulture, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(140704), displayName, FormatExtensions(extensions));
                }
                return displayName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An empty name is rejected the same way as null, with ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(35964));
                }
                displayName = value;
            }
        }

        internal Collection Extensions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The live collection is returned, so callers' changes show up in later labels.
                return extensions;
            }
        }

        internal bool ShowExtensionsInDisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return showExtensionsInDisplayName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                showExtensionsInDisplayName = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string FormatExtensions(IEnumerable<string> items)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Every item gets the appo(140726) text in front, and appo(31510) goes between items
            // but not before the first; an empty list yields an empty string.
            foreach (string item in items)
            {
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(31510));
                }
                stringBuilder.Append(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(140726));
                stringBuilder.Append(item);
            }
            return stringBuilder.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            if (showExtensionsInDisplayName)
            {
                return string.Format(CultureInfo.InvariantCulture, btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.appo(140704), displayName, FormatExtensions(extensions));
            }
            return displayName;
        }
    }
}
