/*
 * States for external modification: none, modified but not recalculated, or recalculated.
 */
namespace DRAROTEC.Touch.Data
{
    public enum StatoModifiedExtern
    {
        NotModifiedExtern,
        ModifiedExternNonRicalcolato,
        ModifiedExternRicalcolato
    }
}
