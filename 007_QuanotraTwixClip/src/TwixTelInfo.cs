using System;
using System.Collections.Generic;
using System.Text;

namespace Quanotra.TwixClip
{
	/// <summary>
	/// Represents a phonebook entry in the TwixTel database.
	/// </summary>
	public sealed class TwixTelInfo
	{
		///<summary>
		///Represents a secondary family (df with number) entry, living in the same address as this information.
		///</summary>
		private readonly List<TwixTelFollow> more;

		/// <summary>
		/// Default constructor of the <see cref="TwixTelInfo"/> class, setting the default values for it's properties.
		/// </summary>
		public TwixTelInfo()
		{
			// The list is created once and never replaced, so More is never null and the same
			// instance is kept for the entry's lifetime.
			this.more = new List<TwixTelFollow>();
		}

		/// <summary>
		/// Gets or sets the category of the entry.
		/// </summary>
		public String Category { get; set; }

		/// <summary>
		/// Gets or sets the family name of the subscriber.
		/// </summary>
		public String Name { get; set; }

		/// <summary>
		/// Gets or sets text after the name of the subscriber.
		/// </summary>
		public String TextAfterName { get; set; }

		/// <summary>
		/// Gets or sets the first name of the subscriber.
		/// </summary>
		public String FirstName { get; set; }

		/// <summary>
		/// Gets or sets text after the first name of the subscriber.
		/// </summary>
		public String TextAfterFirstName { get; set; }

		/// <summary>
		/// Gets or sets the maiden name of the subscriber.
		/// </summary>
		public String MaidenName { get; set; }

		/// <summary>
		/// Gets or sets text after the maiden name of the subscriber.
		/// </summary>
		public String TextAfterMaidenName { get; set; }

		/// <summary>
		/// Spouse name as delivered by the directory. It is the only field here without its own
		/// summary.
		/// </summary>
		public String HusbandName { get; set; }

		/// <summary>
		/// Gets or sets the profession of the subscriber.
		/// </summary>
		public String Profession { get; set; }

		/// <summary>
		/// Gets or sets text after the profession of the subscriber.
		/// </summary>
		public String TextAfterProfession { get; set; }

		/// <summary>
		/// Gets or sets the street of the subscriber.
		/// </summary>
		public String Street { get; set; }

		/// <summary>
		/// Gets or sets the house number of the subscriber in the street.
		/// </summary>
		public String StreetNumber { get; set; }

		/// <summary>
		/// Gets or sets text after the street of the subscriber.
		/// </summary>
		public String TextAfterStreet { get; set; }

		/// <summary>
		/// The id of the postal box. If not available it's usually equal to '0'.
		/// </summary>
		public String PostBox { get; set; }

		/// <summary>
		/// The city extension of the result. This might be a number if it's a street counting. 
		/// Might be empty if the entry is not specific enough to be selectable.
		/// </summary>
		public String ExtensionCity { get; set; }

		/// <summary>
		/// Gets or sets text after the city extension of the subscriber.
		/// </summary>
		public String TextAfterExtensionCity { get; set; }

		/// <summary>
		/// Gets or sets the zipcode of the subscriber.
		/// </summary>
		public String Zip { get; set; }

		/// <summary>
		/// Gets or sets the city of the subscriber.
		/// </summary>
		public String City { get; set; }

		/// <summary>
		/// The date starting with when the entry is valid.
		/// </summary>
		public String ValidFrom { get; set; }

		/// <summary>
		/// The date until when the entry is valid.
		/// </summary>
		public String ValidTo { get; set; }

		/// <summary>
		/// Gets or sets text before the phone of the subscriber.
		/// </summary>
		public String TextBeforePhone { get; set; }

		/// <summary>
		/// Gets or sets the sign of the subscriber.
		/// </summary>
		public String Sign { get; set; }

		/// <summary>
		/// The area code of the phone number of the result.
		/// </summary>
		public String AreaCode { get; set; }
		/// <summary>
		/// The phone number of the result.
		/// </summary>
		public String Phone { get; set; }

		/// <summary>
		/// Gets or sets the new phone text of the subscriber.
		/// </summary>
		public String NewPhoneText { get; set; }

		/// <summary>
		/// The new area code of the phone number of the result.
		/// </summary>
		public String NewPhoneAreaCode { get; set; }

		/// <summary>
		/// The new phone number of the result.
		/// </summary>
		public String NewPhoneNumber { get; set; }

		/// <summary>
		/// Gets or sets text after the phone of the subscriber.
		/// </summary>
		public String TextAfterPhone { get; set; }

		/// <summary>
		/// Gets or sets the E-Mail address robinson of the subscriber.
		/// </summary>
		public String EAddressRobinson { get; set; }

		/// <summary>
		/// Gets or sets text before the E-Mail address of the subscriber.
		/// </summary>
		public String TextBeforeEAddress { get; set; }

		/// <summary>
		/// Gets or sets the E-Mail address of the subscriber.
		/// </summary>
		public String EAdress { get; set; }

		/// <summary>
		/// The City-Dictionary-Representation of the result.
		/// </summary>
		public String DictionaryCity { get; set; }

		/// <summary>
		/// Gets or sets the identifier string of the entry.
		/// </summary>
		public String IdString { get; set; }

		///<summary>
		/// Gets a list of <see cref="TwixTelFollow"/> entries, rapresenting famiglies living at the same address.
		///</summary>
		public IList<TwixTelFollow> More
		{
			// Callers get the live list itself, so adding or removing follow-up entries changes
			// this entry directly.
			get
			{
				return this.more;
			}
		}

		/// <summary>
		/// A simple test to get a printable version of the TwixTelInfo
		/// </summary>
		/// <returns>Every filter property which is not null or empty</returns>
		public override String ToString()
		{
			// Same scheme as TwixTelFollow.ToString. The More list is not a string and so is never
			// printed; follow-up entries must be printed on their own.
			StringBuilder result = new StringBuilder();
			foreach (var property in typeof (TwixTelInfo).GetProperties())
			{
				String value = property.GetValue(this, null) as String;
				// Null and empty values are both left out, so a missing field and a blank field
				// look the same in the output.
				if (!String.IsNullOrEmpty(value))
				{
					if (result.Length > 0)
					{
						result.Append(", ");
					}
					result.Append(property.Name);
					result.Append(": ");
					result.Append(value);
				}
			}
			return result.ToString();
		}
	}
}
