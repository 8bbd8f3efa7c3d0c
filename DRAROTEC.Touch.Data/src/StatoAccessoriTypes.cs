/*
 * Two-state visibility flag for accessories; Visibili is 0, the default.
 */
namespace DRAROTEC.Touch.Data
{
    public enum StatoAccessoriTypes
    {
        Visibili,
        NonVisibili
    }
}
