/*
 * Two states, Ricevuta (0, the default) then Importata (1), for a Timbratura.
 */
namespace DRAROTEC.Touch.Data
{
    public enum StatoTimbratura
    {
        Ricevuta,
        Importata
    }
}
