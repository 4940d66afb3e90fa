/*
 * Entry kinds; Undefined stands for missing or unrecognised type text.
 */
namespace Quanotra.WebSearch
{
    public enum TelSearchEntryType
    {
        Undefined,
        Person,
        Organisation,
    }
}
