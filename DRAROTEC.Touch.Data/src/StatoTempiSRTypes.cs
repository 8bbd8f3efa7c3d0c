/*
 * Selects analytic (0) or summed (1) SR times; Analitici is the default.
 */
namespace DRAROTEC.Touch.Data
{
    public enum StatoTempiSRTypes
    {
        Analitici = 0,
        Sommati = 1
    }
}
