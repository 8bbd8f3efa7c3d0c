/*
 * Loads one energy-consumption row per sensor for a job. GetLoadDataToImportQuery builds SQL that
 * first groups the log rows by registration token and sensor, then sums those partial results per
 * sensor. GetData fills an instance from the current row of a reader over that result. Descrizione
 * turns the sensor name into a display label.
 */
using System;
using System.Data.Common;
using DRAROTEC.Data;

namespace DRAROTEC.Touch.Data
{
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
        /// Read-only label rebuilt on each read. If DescrizioneSensore is null, String.Format puts
        /// an empty string in its place.
        /// </summary>
        public string Descrizione
        {
            get { return String.Format("Consumo energia - {0} (Q.ta in kw/h)", this.DescrizioneSensore); }
        }

        public RegistrazioneDatiI40()
        {
        }

        /// <summary>
        /// One row per sensor over the job's finished registrations (FineRegistrazione): for each
        /// registration (token) the use runs from the smallest to the largest counter and the
        /// duration from the first to the last timestamp, both summed over the registrations. No
        /// table holds a unit price, so GetData reads PrezzoUnitario as 0.
        /// </summary>
        static public string GetLoadDataToImportQuery(string sDocCod)
        {
            // Example: token A has counters 100 to 130 over 10:00 to 11:30, so it adds 30 and
            // 5400/3600.0 = 1.5. Token B has 200 to 210 over 30 minutes, so it adds 10 and 0.5.
            // The sensor row gets 40 and 2.0. Dividing by 3600.0 keeps the hours fractional;
            // integer division of DATEDIFF's int would cut 1.5 down to 1. A token with a single
            // log row adds 0 to both sums.
            return String.Format(@"
                SELECT SUM(REG.consumo) AS TotaleConsumoEnergiaPerSensore,
                        SUM(REG.ore) AS OreDurataRegistrazione,
                        sensori_industria_40.sns40_descr AS DescrizioneSensore,
                        sensori_industria_40.ris40_cod, sensori_industria_40.sns40_cod
                    FROM (SELECT log40_token, sns40_cod,
                                MAX(log40_contatore_sensore) - MIN(log40_contatore_sensore) AS consumo,
                                DATEDIFF(second, MIN(log40_timestamp), MAX(log40_timestamp)) / 3600.0 AS ore
                            FROM log_industria_40
                            WHERE log40_id_commessa = {0}
                                AND log40_stato_registrazione = {1}
                            GROUP BY log40_token, sns40_cod) REG
                    INNER JOIN sensori_industria_40 ON REG.sns40_cod = sensori_industria_40.sns40_cod
                    GROUP BY sensori_industria_40.sns40_cod, sensori_industria_40.ris40_cod, sensori_industria_40.sns40_descr
                    ORDER BY sensori_industria_40.sns40_cod",
                sDocCod.ToSqlString(true),
                (int)LogIndustria40.StatiRegistrazioneI40.FineRegistrazione);
        }

        /// <summary>
        /// Copies columns by name from the row the reader is already on, so the caller must have
        /// advanced it with Read. Each call passes 0 or null as the value to use for that column.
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
