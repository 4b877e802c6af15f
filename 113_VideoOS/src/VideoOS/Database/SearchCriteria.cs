/*
 * Lists how a cursor seek matches a timestamp; the values run from 0 for Nearest to 4 for
 * AtOrAfter.
 */
namespace VideoOS.Database
{
    public enum SearchCriteria
    {
        Nearest,
        Before,
        AtOrBefore,
        After,
        AtOrAfter,
    }
}
