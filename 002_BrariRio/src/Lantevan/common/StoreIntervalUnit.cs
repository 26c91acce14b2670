/*
 * Time units numbered from 1, so a zero value names none of them.
 */
namespace Lantevan.common
{
    public enum StoreIntervalUnit
    {
        MINUTE = 1,
        SECOND = 2,
        MILLISECOND = 3,
    }
}
