using System;
using System.Linq;

using EvnoRix.WebServiceBarcode.Client;
using Quanotra.SwissPost.Barcode;

namespace Quanotra.BatchTool.SwissPostWebServices
{
	/// <summary>
	/// Checks the service-code combinations of BarCodeWebServiceSelectionForm through the barcode
	/// web service, with the label size given here. The form locks it, so one check runs at a time.
	/// </summary>
	internal class BarCodeWebService
	{
		private readonly BarcodeService service;
		private readonly LabelSize labelSize;

		public BarCodeWebService(BarcodeService service, LabelSize labelSize)
		{
			this.service = service;
			this.labelSize = labelSize;
		}

		/// <summary>
		/// Validates the form's space-separated codes. The form's _AUTO#n and _GROUP#n options are
		/// no service codes and are left out; null when no code remains.
		/// </summary>
		public ValidationResponse Validate(string codes)
		{
			string[] serviceCodes = codes.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
				.Where((x) => !x.StartsWith("_AUTO#") && !x.StartsWith("_GROUP#"))
				.ToArray();
			if (serviceCodes.Length == 0)
			{
				return null;
			}
			return this.service.ValidateCombination(this.labelSize, serviceCodes);
		}
	}
}
