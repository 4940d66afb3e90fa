using System;

namespace Quanotra.TwixClip
{
	/// <summary>
	/// The TwixTelSearch class defines a search request. You create a TwixTelSearch instance and pass the criteria you are interested in, then you call
	/// the <see cref="TwixTel.Search"/> method with the instance of this class. Please note that the allow searches are limited. Only name, zipcode etc. are the possible
	/// criteria.
	/// </summary>
	public sealed class TwixTelSearch
	{
		/// <summary>
		/// Constructor to create new instance of <see cref="TwixTelSearch"/>
		/// </summary>
		public TwixTelSearch()
		{
		}

		/// <summary>
		/// True: searches only for entries which have a suitable [name] field.
		/// </summary>
		public Boolean SearchOnlyInName { get; set; }

		/// <summary>
		/// The name (of family) to search
		/// </summary>
		public String Name { get; set; }

		/// <summary>
		/// The first name to search (this property only works if a name is given).
		/// </summary>
		public String FirstName { get; set; }

		/// <summary>
		/// The street number to search (this property only works if a street is given).
		/// </summary>
		public String StreetNumber { get; set; }

		/// <summary>
		/// The place to search - it maybe an exact match either for city name or zip, or could be left empty.
		/// </summary>
		public String ZipCity { get; set; }

		/// <summary>
		/// The ocupation.
		/// </summary>
		public String Profession { get; set; }

		/// <summary>
		/// Maiden name. (this property only works if a name is given).
		/// </summary>
		public String MaidenName { get; set; }

		/// <summary>
		/// E-Mail address to search.
		/// </summary>
		public String Internet { get; set; }

		/// <summary>
		/// Phone number to search.
		/// </summary>
		public String Phone { get; set; }
	}
}
