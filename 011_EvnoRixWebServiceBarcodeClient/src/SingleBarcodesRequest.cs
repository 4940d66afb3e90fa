/*
 * Asks for single barcodes; adds no members to AbstractGenerateRequest.
 */
namespace EvnoRix.WebServiceBarcode.Client
{
public class SingleBarcodesRequest : AbstractGenerateRequest
{}
}
