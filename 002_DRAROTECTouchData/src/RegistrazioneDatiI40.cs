using System;
using System.Data.Common;
using DRAROTEC.Data;

namespace DRAROTEC.Touch.Data
{
    /// <summary>
    /// Energy use for one sensor over one recording, read from a query result.
    /// </summary>
    public class RegistrazioneDatiI40
    {
        private double m_decTotaleConsumoEnergiaPerSensore;
        private string m_sDescrizioneSensore;
        private decimal m_decOreDurataRegistrazione;
        private decimal m_decPrezzoUnitario;
        private short ris40_cod;
        private short sns40_cod;

        public double TotaleConsumoEnergiaPerSensore
        {
            get { return m_decTotaleConsumoEnergiaPerSensore; }
            set { m_decTotaleConsumoEnergiaPerSensore = value; }
        }

        public string DescrizioneSensore
        {
            get { return m_sDescrizioneSensore; }
            set { m_sDescrizioneSensore = value; }
        }

        public decimal OreDurataRegistrazione
        {
            get { return m_decOreDurataRegistrazione; }
            set { this.m_decOreDurataRegistrazione = value; }
        }

        public decimal PrezzoUnitario
        {
            get { return m_decPrezzoUnitario; }
            set { m_decPrezzoUnitario = value; }
        }

        public short Ris40Cod
        {
            get { return ris40_cod; }
            set { ris40_cod = value; }
        }

        public short Sns40Cod
        {
            get { return sns40_cod; }
            set { sns40_cod = value; }
        }

        /// <summary>
        /// Line label built from the sensor description, e.g. "Consumo energia - Forno (Q.ta in
        /// kw/h)".
        /// </summary>
        public string Descrizione
        {
            get { return String.Format("Consumo energia - {0} (Q.ta in kw/h)", this.DescrizioneSensore); }
        }

        public RegistrazioneDatiI40()
        {
        }

        /// <summary>
        /// Always returns an empty string whatever sDocCod is.
        /// </summary>
        static public string GetLoadDataToImportQuery(string sDocCod)
        {
            return String.Empty;
        }

        /// <summary>
        /// Missing or null numeric columns read as 0 and the description as null.
        /// </summary>
        public void GetData(DbDataReader DATAREADER)
        {
            this.TotaleConsumoEnergiaPerSensore = DATAREADER.GetColumnValue("TotaleConsumoEnergiaPerSensore", 0.0d);
            this.PrezzoUnitario = DATAREADER.GetColumnValue("PrezzoUnitario", (decimal)0);
            this.OreDurataRegistrazione = DATAREADER.GetColumnValue("OreDurataRegistrazione", (decimal)0);
            this.DescrizioneSensore = DATAREADER.GetColumnValue("DescrizioneSensore", (string)null);
            this.Ris40Cod = DATAREADER.GetColumnValue("ris40_cod", (short)0);
            this.Sns40Cod = DATAREADER.GetColumnValue("sns40_cod", (short)0);
        }
    }
}
