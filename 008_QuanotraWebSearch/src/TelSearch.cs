/*
 * Sends a request's URL to the search service through a web client and wraps the returned XML in a
 * result. While the service answers with its request-limit message, it blocks for an hour and
 * retries the same URL.
 */
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace Quanotra.WebSearch
{
    public class TelSearch
    {
        private readonly string apiKey;

        public TelSearch(string apiKey)
        {
            this.apiKey = apiKey;
        }

        public TelSearchResult Query(TelSearchRequest request)
        {
            using (var wc = new System.Net.WebClient())
            {
                while (true)
                {
                    var url = request.ToUrl(this.apiKey);
                    var result = wc.DownloadString(url);

                    // Only a response starting with this text counts as the limit message;
                    // anything else must be XML, or Parse throws.
                    if (result.StartsWith("Request limit exceeded"))
                    {
                        System.Console.Error.WriteLine("tel.search request limit exceeded; trying again in an hour");
                        
                        Thread.Sleep(1000 /* msecs */ * 3600 /* secs */);
                        continue;
                    }

                    return new TelSearchResult(XElement.Parse(result));
                }
            }
        }
    }
}
