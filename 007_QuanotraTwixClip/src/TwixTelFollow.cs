using System;
using System.Text;

namespace Quanotra.TwixClip
{
	/// <summary>
	/// Represents a so called follow-up entry. A follow-up family is a df followed by a number.
	/// It is not meant to show all the people living in a house. In fact it can be any additinal secondary/tertiary information of a search result,
	/// usually used to shotten up the result list by grouping similar result entries
	/// </summary>
	public sealed class TwixTelFollow
	{
		//CDFOLGE
		//Neuer Eintrag Text
		public String NewEntry { get; set; }
		//Name1
		public String Name { get; set; }
		//Name1Zus
		public String TextAfterName { get; set; }
		//Name2
		public String FirstName { get; set; }
		//Name2Zus
		public String TextAfterFirstName { get; set; }
		//Name3
		public String MaidenName { get; set; }
		//Mädchenname3Zus
		public String TextAfterMaidenName { get; set; }
		//Gatte
		public String HusbandName { get; set; }
		//Beruf
		public String Profession { get; set; }
		//BerufZus
		public String TextAfterProfession { get; set; }
		//Strasse
		public String Street { get; set; }
		//HausNr
		public String StreetNumber { get; set; }
		//Zusatz2
		public String TextAfterStreet { get; set; }
		//PostfachNr
		public String PostBox { get; set; }
		//ZusatzOrt
		public String ExtensionCity { get; set; }
		//OrtZ
		public String TextAfterExtensionCity { get; set; }
		//Postleitzahl
		public String Zip { get; set; }
		//Ort
		public String City { get; set; }
		//Gültig von
		public String ValidFrom { get; set; }
		//Gültig bis
		public String ValidTo { get; set; }
		//Text bei Tel.
		public String TextBeforePhone { get; set; }
		//Zeichen
		public String Sign { get; set; }
		//TelOrt
		public String AreaCode { get; set; }
		//Tel1
		public String Phone { get; set; }
		//NtelText
		public String NewPhoneText { get; set; }
		//NtelOrt
		public String NewPhoneAreaCode { get; set; }
		//NTelNr
		public String NewPhoneNumber { get; set; }
		//Tel1Z
		public String TextAfterPhone { get; set; }
		//Robinsonnummer Adress
		public String EAddressRobinson { get; set; }
		//EadrZus
		public String TextBeforeEAddress { get; set; }
		//EMail
		public String EAddress { get; set; }

		/// <summary>
		/// A simple test to get a printable version of the TwixTelFollow
		/// </summary>
		/// <returns>Every filter property which is not null or empty</returns>
		public override String ToString()
		{
			// Builds a comma-separated "Name: value" list from every public property, for logging
			// and debugging.
			StringBuilder result = new StringBuilder();
			// Reflection does not guarantee property order, so the field order in the output may
			// vary and should not be parsed.
			foreach (var property in typeof (TwixTelFollow).GetProperties())
			{
				// Properties that are not strings come back as null through "as" and are skipped
				// with the empty ones.
				String value = property.GetValue(this, null) as String;
				if (!String.IsNullOrEmpty(value))
				{
					// A separator goes only between entries, so an empty follow-up yields an empty
					// string, not a stray ", ".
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
