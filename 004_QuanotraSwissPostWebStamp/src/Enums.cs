/*
 * Declares public enums for languages, journal source and output, customer type, file type, print
 * zone and transaction type, each with default zero-based values.
 */
using System.ServiceModel;

namespace Quanotra.SwissPost.WebStamp {
	public enum POBoxLanguage
	{
		FR,
		DE,
		IT
	}

	public enum InfoJournalSource
	{
		All,
		Webservice,
		GUI,
		Business
	}

	public enum InfoJournalOutput
	{
		xml,
		url
	}

	public enum CustomerType
	{
		Business,
		Private
	}

	/// <summary>
	/// Member order differs from POBoxLanguage, so DE is 0 here but 1 there; converting between
	/// them by numeric value mismatches.
	/// </summary>
	public enum ServiceLanguage
	{
		DE,
		FR,
		IT
	}

	public enum FileType
	{
		png,
		gif,
		bmp,
		pdf
	}

	public enum PrintZone
	{
		FrankingZone,
		AddressZone
	}

	public enum TransactionType
	{
		PostBank,
		ESR
	}

}
