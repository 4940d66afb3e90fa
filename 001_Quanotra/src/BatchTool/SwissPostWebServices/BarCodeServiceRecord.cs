using System;
using System.Collections.Generic;

namespace Quanotra.BatchTool.SwissPostWebServices
{
	/// <summary>
	/// A basic service of the barcode web service for BarCodeWebServiceSelectionForm, with the
	/// additional services and delivery instructions that go with it.
	/// </summary>
	public class BarCodeServiceRecord
	{
		public BarCodeServiceRecord(IEnumerable<string> basicServiceCodes, string basicService,
			IEnumerable<BarCodePrestation> additionalServiceCodes, IEnumerable<BarCodePrestation> deliveryInstructionCodes)
		{
			this.BasicServiceCodes = new List<string>(basicServiceCodes);
			this.BasicService = basicService;
			this.AdditionalServiceCodes = new List<BarCodePrestation>(additionalServiceCodes);
			this.DeliveryInstructionCodes = new List<BarCodePrestation>(deliveryInstructionCodes);
		}

		/// <summary>
		/// The codes of the basic service joined by spaces, as ServiceCodes starts with them.
		/// </summary>
		public string BasicServiceCodeVector
		{
			get { return String.Join(" ", this.BasicServiceCodes); }
		}

		/// <summary>
		/// The description of the basic service.
		/// </summary>
		public string BasicService
		{
			get;
			private set;
		}

		public List<string> BasicServiceCodes
		{
			get;
			private set;
		}

		public List<BarCodePrestation> AdditionalServiceCodes
		{
			get;
			private set;
		}

		public List<BarCodePrestation> DeliveryInstructionCodes
		{
			get;
			private set;
		}
	}
}
