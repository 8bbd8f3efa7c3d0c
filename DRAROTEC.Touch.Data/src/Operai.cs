/*
 * Keeps an observable list of Operaio2 items, builds the SQL used to load them, and passes
 * correspondence status on to every item. GetLoadQuery returns a fixed query for the external
 * operating mode. For the four general load types it reads the query from LoadOperai.sql next to
 * the executing assembly. Any other load type gives an empty string. Both
 * SetHaCorrispondenzeStatus overloads just forward to each item in turn.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Reflection;

using DRAROTEC.Data;
using DRAROTEC.Common.Sys;
using DRAROTEC.Media.Imaging;
using DRAROTEC.Touch.Resources;
using System.Linq;

namespace DRAROTEC.Touch.Data
{
    public class Operai : System.Collections.ObjectModel.ObservableCollection<Operaio2>
    {
        #region Constructor
        public Operai() { }
        public Operai(List<Operaio2> FromList) : base(FromList) { }
        #endregion

        public string GetLoadQuery(LoadTypes TipoLoad)
        {
            StringBuilder sb=new StringBuilder();
            if (TipoLoad == LoadTypes.DatiPerModalitaOperativaEsterna)
            {
                // Loads only the code, name and photo size, skips rows flagged as deleted, and
                // sorts by name.
                sb.Append("SELECT ope_cod, ope_nome, ope_foto_data_size FROM operai WHERE ope_fl_cancellato = 0 ORDER BY ope_nome");
            }
            else if (TipoLoad == LoadTypes.Tutto || TipoLoad == LoadTypes.Specifici || TipoLoad == LoadTypes.SpecificiPerReparto || TipoLoad == LoadTypes.TuttoIndicandoQuelliSpecifici)
            {
                string strPathFile = Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, "LoadOperai.sql");
                // If the file cannot be loaded the builder is cleared, so the caller gets an empty
                // query and not partial text.
                if (!FileSystemUtility.LoadTextFile(strPathFile, sb, new StringBuilder())) sb.Clear();
            }
            return sb.ToString();
        }

        public void SetHaCorrispondenzeStatus(CorrAssociazioneTypes TipoAssociazione, string strTermCod, string strDocCod)
        {
            foreach (Operaio2 ope in this)
            {
                ope.SetHaCorrispondenzeStatus(TipoAssociazione, strTermCod, strDocCod);
            }
        }
        public void SetHaCorrispondenzeStatus(bool bHaCorrispondenze)
        {
            foreach (Operaio2 ope in this)
            {
                ope.SetHaCorrispondenzeStatus(bHaCorrispondenze);
            }
        }
    }
}
