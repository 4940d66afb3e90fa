namespace Quanotra.BatchTool.SwissPostWebServices
{
	/// <summary>
	/// An entry of the check lists of BarCodeWebServiceSelectionForm: a service code (or the codes
	/// of a basic service) and its description.
	/// </summary>
	public class BarCodePrestation
	{
		private readonly string description;

		public BarCodePrestation(string name, string description)
		{
			this.Name = name;
			this.description = description;
		}

		public string Name
		{
			get;
			private set;
		}

		/// <summary>
		/// The text the check lists show: the code, then its description.
		/// </summary>
		public override string ToString()
		{
			return this.Name + " - " + this.description;
		}
	}
}
