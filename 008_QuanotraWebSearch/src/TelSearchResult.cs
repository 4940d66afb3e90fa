/*
 * Wraps a parsed search response feed. It reads the total and start index from its OpenSearch
 * elements and exposes each Atom entry as an entry wrapper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Quanotra.WebSearch
{
    public class TelSearchResult
    {
        static readonly XNamespace ns = "http://www.w3.org/2005/Atom";
        static readonly XNamespace nsOpenSearch = "http://a9.com/-/spec/opensearchrss/1.0/";
        static readonly XNamespace nsTel = "http://tel.search.ch/api/spec/result/1.0/";
        
        private readonly XElement xml;

        public TelSearchResult(XElement result)
        {
            this.xml = result;
        }

        public int TotalResults
        {
            get { return (int) this.xml.Element (nsOpenSearch + "totalResults"); }
        }

        public int StartIndex
        {
            get { return (int) this.xml.Element (nsOpenSearch + "startIndex"); }
        }

        public IEnumerable<TelSearchEntry> Entries
        {
            // The sequence is lazy, so each enumeration builds new wrappers over the entry
            // elements; a feed without entries gives an empty sequence.
            get { return this.xml.Elements (ns + "entry").Select (x => new TelSearchEntry (x)); }
        }
    }
}
