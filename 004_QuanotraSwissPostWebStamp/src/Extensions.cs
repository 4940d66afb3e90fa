/*
 * Translates the library's own enums into the matching generated service enums, plus one reverse
 * mapping for customer types. In each switch one case also catches default, so a value outside the
 * listed members never throws and falls back to that member. For example, an undefined
 * CustomerType becomes pk.
 */
using Quanotra.SwissPost.WebStamp.SwissPostWebStamp;

namespace Quanotra.SwissPost.WebStamp
{
	static class Extensions
	{
		internal static get_product_lists_request_customer_type ToServiceListCustomerType(this CustomerType type)
		{
			switch (type)
			{
				case CustomerType.Business: return get_product_lists_request_customer_type.gk;
				case CustomerType.Private:
				// Private and any unlisted value both map to pk; only Business yields gk.
				default: return get_product_lists_request_customer_type.pk;
			}
		}

		internal static get_products_request_customer_type ToServiceCustomerType(this CustomerType type)
		{
			switch (type)
			{
				case CustomerType.Business: return get_products_request_customer_type.gk;
				case CustomerType.Private:
				default: return get_products_request_customer_type.pk;
			}
		}

		internal static CustomerType FromServiceCustomerType(this wsws_product_list_customer_type type)
		{
			// Any value other than gk comes back as Private, so the reverse mapping never fails.
			if (type == wsws_product_list_customer_type.gk)
			{
				return CustomerType.Business;
			}

			return CustomerType.Private;
		}

		internal static order_request_file_type ToServiceFileType(this FileType type)
		{
			switch (type)
			{
				case FileType.png: return order_request_file_type.png;
				case FileType.gif: return order_request_file_type.gif;
				case FileType.bmp: return order_request_file_type.bmp;
				// pdf is both the explicit case and the fallback for unrecognised file types.
				case FileType.pdf:
				default: return order_request_file_type.pdf;
			}
		}

		internal static get_info_journal_request_output ToServiceOutput(this InfoJournalOutput output)
		{
			// Only url is matched; every other output value is sent as xml.
			if (output == InfoJournalOutput.url)
			{
				return get_info_journal_request_output.url;
			}

			return get_info_journal_request_output.xml;
		}

		internal static get_info_journal_request_source ToServiceSource(this InfoJournalSource source)
		{
			switch (source)
			{
				case InfoJournalSource.Webservice: return get_info_journal_request_source.webservice;
				case InfoJournalSource.GUI: return get_info_journal_request_source.gui;
				case InfoJournalSource.Business: return get_info_journal_request_source.business;
				case InfoJournalSource.All:
				default: return get_info_journal_request_source.all;
			}
		}

		/// <summary>
		/// Two overloads share this name and are told apart by the enum they extend; both fall back
		/// to fr.
		/// </summary>
		internal static wsws_identification_language ToServiceLanguage(this ServiceLanguage lang)
		{
			switch (lang)
			{
				case ServiceLanguage.DE: return wsws_identification_language.de;
				case ServiceLanguage.IT: return wsws_identification_language.it;
				case ServiceLanguage.FR:
				default: return wsws_identification_language.fr;
			}
		}

		internal static wsws_address_pobox_lang ToServiceLanguage(this POBoxLanguage lang)
		{
			switch (lang)
			{
				case POBoxLanguage.DE: return wsws_address_pobox_lang.de;
				case POBoxLanguage.IT: return wsws_address_pobox_lang.it;
				case POBoxLanguage.FR:
				default: return wsws_address_pobox_lang.fr;
			}
		}

		internal static order_request_print_zone ToServicePrintZone(this PrintZone zone)
		{
			switch (zone)
			{
				// The service enum names its members Item1 and Item2. FrankingZone maps to Item1,
				// and everything else, including AddressZone, maps to Item2.
				case PrintZone.FrankingZone: return order_request_print_zone.Item1;
				case PrintZone.AddressZone:
				default: return order_request_print_zone.Item2;
			}
		}

		internal static wsws_cash_on_delivery_transaction_type ToServiceTransactionType(this TransactionType type)
		{
			switch (type)
			{
				case TransactionType.PostBank: return wsws_cash_on_delivery_transaction_type.post_bank;
				// ESR and any unlisted transaction type map to esr.
				case TransactionType.ESR:
				default: return wsws_cash_on_delivery_transaction_type.esr;
			}
		}
	}
}
