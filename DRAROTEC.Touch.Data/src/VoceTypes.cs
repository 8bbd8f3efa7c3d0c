/*
 * Classifies line items by type using explicit integer codes that skip several numbers, so the
 * gaps have no member.
 */
namespace DRAROTEC.Touch.Data
{
    public enum VoceTypes
    {
        /// <summary>
        /// NonSpecificato is 0, so a default or uninitialised VoceTypes value reads as unspecified.
        /// </summary>
        NonSpecificato = 0,
        AumentoSR = 5,
        Batteria = 6,
        Pneumatico = 7,
        Jolly = 8,
        VoceComplementare = 9,
        CSO = 10,
        Fondo = 12,
        Trasparente = 13,
        Vernice = 14,
        SupplementoFinitura = 15,
        ManodoperaCarCS = 17,
        ManodoperaMecCS = 18,
        ManodoperaCarPV = 19,
        ManodoperaMecPV = 20,
        MaterialiPVConc = 24,
        Operaio = 26,
        PuliziaInternaEsterna = 28,
        Ricambio = 29,
        SmaltimRifiutiConc = 30,
        SupplementoPercVernic = 33,
        TempoAggVern = 34,
        Sconto = 37,
        VoceDimaFissa = 39,
        Generica = 40,
        Commento = 41,
        DetrazioneSR = 42,
        /// <summary>
        /// Ricambio da Eurotax
        /// </summary>
        RicambioEurotax = 43,
        /// <summary>
        /// Casting an integer with no member, such as 45, gives an unnamed value rather than an
        /// error.
        /// </summary>
        VoceCinquestelle = 44,
        /// <summary>
        /// Voce Industria 4.0
        /// </summary>
        VoceIndustria40 = 48
    }
}
