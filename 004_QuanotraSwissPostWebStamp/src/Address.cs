/*
 * Holds a postal address on the caller's side and copies it into the service's address type. Most
 * properties map straight across. The three post-box properties share one flag that any of their
 * setters raises, and ToServiceAddress sends the post-box fields only when that flag is set.
 */
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
	public class Address
	{
		public string Organization { get; set; }

		public string Title { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }
		public string Addition { get; set; }

		public string Street { get; set; }

		public string POBox
		{
			get { return this.poBox; }
			set
			{
				this.poBox = value;
				this.poBoxSpecified = true;
			}
		}
		/// <summary>
		/// Raised by any of the POBox, POBoxLang or POBoxNumber setters and never cleared, so
		/// assigning even null to one of them marks all three as present.
		/// </summary>
		bool poBoxSpecified = false;

		public POBoxLanguage POBoxLang
		{
			get { return this.poBoxLang; }
			set
			{
				this.poBoxLang = value;
				this.poBoxSpecified = true;
			}
		}
		POBoxLanguage poBoxLang;

		public string POBoxNumber
		{
			get { return this.poBoxNumber; }
			set
			{
				this.poBoxNumber = value;
				this.poBoxSpecified = true;
			}
		}
		string poBoxNumber;
		string poBox;

		public string ZIP { get; set; }

		public string City { get; set; }

		public string Country { get; set; }

		public string Reference { get; set; }

		public string ContactPerson { get; set; }

		public string ContactPhone { get; set; }

		public string ContactMobile { get; set; }

		public string ContactEmail { get; set; }

		public int PickupSize { get; set; }

		public string CompanyAddition { get; set; }

		public float CashOnDeliveryAmount { get; set; }

		public string CashOnDeliveryESR { get; set; }

		public SwissPostWebStamp.wsws_address ToServiceAddress()
		{
			var address = new SwissPostWebStamp.wsws_address
			{
				addition = this.Addition,
				cash_on_delivery_amount = this.CashOnDeliveryAmount,
				cash_on_delivery_esr = this.CashOnDeliveryESR,
				city = this.City,
				company_addition = this.CompanyAddition,
				contact_email = this.ContactEmail,
				contact_mobile = this.ContactMobile,
				contact_person = this.ContactPerson,
				contact_phone = this.ContactPhone,
				country = this.Country,
				firstname = this.FirstName,
				lastname = this.LastName,
				organization = this.Organization,
				pickup_size = this.PickupSize,
				reference = this.Reference,
				street = this.Street,
				title = this.Title,
				zip = this.ZIP,
			};

			// All three post-box values travel together. A caller who only set POBoxNumber still
			// sends POBox as null and the language converted from POBoxLanguage's default value.
			if (this.poBoxSpecified)
			{
				address.pobox = this.POBox;
				address.pobox_lang = this.POBoxLang.ToServiceLanguage();
				// Without this flag the generated serializer leaves the language enum out of the
				// request.
				address.pobox_langSpecified = true;
				address.pobox_nr = this.POBoxNumber;
			}

			return address;
		}

		public static SwissPostWebStamp.wsws_address[] ToServiceAddresses(System.Collections.Generic.IEnumerable<Address> addresses)
		{
			// A null sequence gives a null array rather than an empty one, so an order can leave
			// its addresses unset.
			if (addresses == null)
			{
				return null;
			}

			return addresses.Select(a => a.ToServiceAddress()).ToArray();
		}
	}
}
