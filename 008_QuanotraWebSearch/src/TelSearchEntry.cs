/*
 * Reads one Atom entry of a search response into typed properties. Each getter looks up its child
 * element again on every call, so nothing is cached. A missing element makes the string getters
 * return null, while Position throws, because the explicit int conversion rejects a null element.
 */
using System.Linq;
using System.Xml.Linq;

namespace Quanotra.WebSearch
{
    public class TelSearchEntry
    {
        //  http://tel.search.ch/api/spec/result/1.0/

        static readonly XNamespace ns = "http://www.w3.org/2005/Atom";
        static readonly XNamespace nsOpenSearch = "http://a9.com/-/spec/opensearchrss/1.0/";
        static readonly XNamespace nsTel = "http://tel.search.ch/api/spec/result/1.0/";
        
        /// <summary>
        /// The entry element handed in by TelSearchResult.Entries; every property reads from it.
        /// </summary>
        private readonly XElement entry;

        public TelSearchEntry(XElement entry)
        {
            this.entry = entry;
        }

        /// <summary>
        /// Title is the only value taken from the Atom namespace; the rest use the tel namespace.
        /// </summary>
        public string Title
        {
            get { return (string) this.entry.Element (ns + "title"); }
        }

        public int Position
        {
            get { return (int) this.entry.Element (nsTel + "pos"); }
        }

        public TelSearchEntryType Type
        {
            get
            {
                // Matches the type text exactly and case-sensitively; a missing element casts to
                // null and, like any other text, gives Undefined.
                switch ((string) this.entry.Element (nsTel + "type"))
                {
                    case "Organisation":
                        return TelSearchEntryType.Organisation;
                    case "Person":
                        return TelSearchEntryType.Person;
                    default:
                        return TelSearchEntryType.Undefined;
                }
            }
        }

        public string Name
        {
            get { return (string) this.entry.Element (nsTel + "name"); }
        }

        public string FirstName
        {
            get { return (string) this.entry.Element (nsTel + "firstname"); }
        }

        public string MaidenName
        {
            get { return (string) this.entry.Element (nsTel + "maidenname"); }
        }

        public string SubName
        {
            get { return (string) this.entry.Element (nsTel + "subname"); }
        }

        public string Occupation
        {
            get { return (string) this.entry.Element (nsTel + "occupation"); }
        }

        public string Street
        {
            get { return (string) this.entry.Element (nsTel + "street"); }
        }

        public string StreetNumber
        {
            get { return (string) this.entry.Element (nsTel + "streetno"); }
        }

        public string POBox
        {
            get { return (string) this.entry.Element (nsTel + "pobox"); }
        }

        public string Zip
        {
            get { return (string) this.entry.Element (nsTel + "zip"); }
        }

        public string City
        {
            get { return (string) this.entry.Element (nsTel + "city"); }
        }

        public string Canton
        {
            get { return (string) this.entry.Element (nsTel + "canton"); }
        }

        public bool NoPromo
        {
            // True only when nopromo holds exactly an asterisk; a missing element or any other
            // text gives false.
            get { return (string) this.entry.Element (nsTel + "nopromo") == "*"; }
        }

        public string Phone
        {
            get { return (string) this.entry.Element (nsTel + "phone"); }
        }

        public string Fax
        {
            get
            {
                // Takes the first extra element whose type attribute is fax and returns its text;
                // with no match FirstOrDefault yields null, and the string cast passes that null
                // through.
                return (string)
                        (from x in this.entry.Elements (nsTel + "extra")
                         where (string) x.Attribute ("type") == "fax"
                         select x)
                        .FirstOrDefault ();
            }
        }

        public string EMail
        {
            get
            {
                // Same lookup as Fax, for type email; with several matches only the first in
                // document order counts.
                return (string)
                        (from x in this.entry.Elements (nsTel + "extra")
                         where (string) x.Attribute ("type") == "email"
                         select x)
                        .FirstOrDefault ();
            }
        }
    }
}
