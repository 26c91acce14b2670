/*
 * Two wrap modes: Once is 0, which is also the default, and Loop is 1.
 */
namespace GAF.Core
{
    public enum GAFWrapMode
    {
        Once = 0,
        Loop = 1,
    }
}
