/*
 * Identifies fonts by key; only one value is defined.
 */
namespace PELVENOR
{
    public enum FontEnum
    {
        Font,
    }
}
