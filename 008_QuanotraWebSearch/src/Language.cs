/*
 * Response languages for requests; Undefined yields French in the request URL.
 */
namespace Quanotra.WebSearch
{
    public enum Language
    {
        Undefined,
        English,
        French,
        German,
        Italian,
    }
}
