using System.Globalization;
using System.Web;

namespace Quanotra.WebSearch
{
    public class TelSearchRequest
    {
        public TelSearchRequest()
        {
        }

        /// <summary>
        /// Query terms.
        /// </summary>
        public string What
        {
            get;
            set;
        }

        /// <summary>
        /// Query location.
        /// </summary>
        public string Where
        {
            get;
            set;
        }

        /// <summary>
        /// Search persons as well (0 or 1).
        /// </summary>
        public bool SearchPersons
        {
            get;
            set;
        }

        /// <summary>
        /// Search organisations/companies as well (0 or 1).
        /// </summary>
        public bool SearchOrganisations
        {
            get;
            set;
        }

        /// <summary>
        /// Response language.
        /// </summary>
        public Language Language
        {
            get;
            set;
        }

        /// <summary>
        /// Starting index or start entry (0 is start entry) for pagination.
        /// </summary>
        public int Skip
        {
            get;
            set;
        }

        /// <summary>
        /// Defines the page size or number of matches per page for pagination.
        /// </summary>
        public int Take
        {
            get;
            set;
        }

        /// <summary>
        /// Language.Undefined falls through the switch and keeps the "fr" default.
        /// </summary>
        internal string ToUrl(string apiKey)
        {
            const string langFR = "fr";
            string lang = langFR;

            switch (this.Language)
            {
                case Language.English:
                    lang = "en";
                    break;
                case Language.French:
                    lang = "fr";
                    break;
                case Language.German:
                    lang = "de";
                    break;
                case Language.Italian:
                    lang = "it";
                    break;
            }


            //  http://tel.search.ch/api/help

            return string.Format (CultureInfo.InvariantCulture, "http://tel.search.ch/api/?was={0}&wo={1}&privat={2}&firma={3}&pos={4}&maxnum={5}&key={6}&lang={7}",
                HttpUtility.UrlEncode (this.What ?? ""),
                HttpUtility.UrlEncode (this.Where ?? ""),
                this.SearchPersons ? 1 : 0,
                this.SearchOrganisations ? 1 : 0,
                this.Skip == 0 ? 1 : this.Skip + 1,
                this.Take == 0 ? 200 : this.Take,
                HttpUtility.UrlEncode (apiKey),
                lang);
        }
    }
}
