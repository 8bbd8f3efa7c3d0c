/*
 * Declares LoadTypes, eight named load modes valued 0 to 7, with Niente as 0; this file only
 * declares them and nothing in it reads them.
 */
using DRAROTEC.Touch.Resources.Properties;
using DRAROTEC.Cryptography;
using DRAROTEC.Data;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.Linq.Expressions;

namespace DRAROTEC.Touch.Data
{
    public enum LoadTypes
    {
        Niente = 0,
        Tutto = 1,
        TuttoPerOltre3D = 2,
        TuttoIndicandoQuelliSpecifici = 3,
        Specifici = 4,
        SpecificiPerReparto = 5,
        DatiPerModalitaOperativaEsterna = 6,
        TuttoPerModalitaOperativaCinquestelleDaTFManager = 7
    }
}
