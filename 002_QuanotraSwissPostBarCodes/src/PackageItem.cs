using System;
using System.Linq;

namespace Quanotra.SwissPost.BarCodes
{
	public class PackageItem
	{
		/// <summary>
		/// Object reference. It may be the actual package id.
		/// </summary>
		public string ItemId { get; set; }
		
		/// <summary>
		/// Number used to identify a package
		/// </summary>
		public string ItemNumber { get; set; }

		/// <summary>
		/// This is the recipient address
		/// </summary>
		public Recipient Recipient { get; set; }

		/// <summary>
		/// Special customer attributes required by the label.
		/// </summary>
		public LabelAttributes Attributes { get; set; }

		/// <summary>
		/// Recipient may be null, but a present Recipient must have non-null AdditionalData, and
		/// Attributes must be non-null, or this throws NullReferenceException.
		/// </summary>
		internal PostBarCodeService.GenerateLabelEnvelopeDataProviderItem ToGenerateLabelEnvelopeDataProviderItem()
		{
			return new PostBarCodeService.GenerateLabelEnvelopeDataProviderItem()
			{
				ItemID = this.ItemId,
				ItemNumber = this.ItemNumber,
				Recipient = this.Recipient == null ? null : new PostBarCodeService.GenerateLabelEnvelopeDataProviderItemRecipient()
				{
					REC_City = this.Recipient.City,
					REC_Country = this.Recipient.Country,
					REC_EMail = this.Recipient.EMail,
					REC_Mobile = this.Recipient.Mobile,
					REC_Data = this.Recipient.AdditionalData.Select(x => x.ToGenerateLabelEnvelopeDataProviderItemRecipientREC_DAT()).ToArray(),
					REC_Name1 = this.Recipient.Name1,
					REC_Name2 = this.Recipient.Name2,
					REC_Phone = this.Recipient.Phone,
					REC_POBox = this.Recipient.POBox,
					REC_Street = this.Recipient.Street,
					REC_Title = this.Recipient.Title,
					REC_ZIP = this.Recipient.ZIP,
				},
				Attributes = this.Attributes.ToGenerateLabelEnvelopeDataProviderItemAttributes()
			};
		}
	}
}
