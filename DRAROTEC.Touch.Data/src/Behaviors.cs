/*
 * Holds a list of Behavior rows and builds the SQL text that loads them from the behaviors table,
 * filtered by terminal code, behavior type, behavior ID and, optionally, the enabled flag. Once
 * the list is filled, the lookup helpers find a behavior by ID. When the ID is not in the list
 * they fall back to false, an empty string or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using DRAROTEC.Touch.Managers;
using DRAROTEC.Data;
using DRAROTEC.Common.Sys;
using System.Windows;

namespace DRAROTEC.Touch.Data
{
    public class Behaviors : List<Behavior> 
	{
		public Behaviors() : base()
        { 

        }

        /// <summary>
        /// Wraps the single type in a one-item list so both overloads share one query-building
        /// path.
        /// </summary>
        public StringBuilder GetLoadQuery(BehaviorTypes BEH_TYPE, bool bAbilitatoConditionOn = true, List<BehaviorIDs> BEH_IDS = null, int? iTermCod = null )
        {
			List<BehaviorTypes> lstBehTypes = new List<BehaviorTypes>();
            lstBehTypes.Add(BEH_TYPE);

			return this.GetLoadQuery(lstBehTypes, bAbilitatoConditionOn, BEH_IDS, iTermCod);
        }

		public StringBuilder GetLoadQuery(List<BehaviorTypes> BEH_TYPES, bool bAbilitatoConditionOn = true, List<BehaviorIDs> BEH_IDS = null, int? iTermCod = null)
		{
			// The query always starts from the t_cod condition, so every later filter is appended
			// with a leading AND.
			StringBuilder sbRes = new StringBuilder();

			//Select
            string sSelect = String.Format(@"SELECT * FROM behaviors
														WHERE t_cod {0} "
                                            , iTermCod.ToSqlCondition()
                                            );
            sbRes.Append(sSelect);
			
			//WHERE per besh types multiple
            if (BEH_TYPES != null)
            {
                // Null and empty lists add no filter. For two types with enum values 1 and 3 the
                // loop appends " AND ( beh_tipo = 1 OR beh_tipo = 3 ) ", with OR written only
                // between items.
                if (BEH_TYPES.Count > 0)
                {
                    sbRes.Append(" AND ( ");
                    for (int i = 0; i < BEH_TYPES.Count; i++)
                    {
                        BehaviorTypes sBeh = BEH_TYPES[i];
                        // Convert.ToByte writes the enum's numeric value and throws
                        // OverflowException outside 0–255.
                        sbRes.Append("beh_tipo = " + Convert.ToByte(sBeh));
                        if (i + 1 < BEH_TYPES.Count)
                        {
                            sbRes.Append(" OR ");
                        }
                    }
                    sbRes.Append(" ) ");
                }
            }

			//WHERE per behavior ids
            if (BEH_IDS != null)
            {
                if (BEH_IDS.Count > 0)
                {
                    sbRes.Append(" AND ( ");
                    for (int i = 0; i < BEH_IDS.Count; i++)
                    {
                        BehaviorIDs sBeh = BEH_IDS[i];
                        // IDs are written as Int16, so a value outside that range throws
                        // OverflowException.
                        sbRes.Append("beh_id = " + Convert.ToInt16(sBeh));
                        if (i + 1 < BEH_IDS.Count)
                        {
                            sbRes.Append(" OR ");
                        }
                    }
                    sbRes.Append(" ) ");
                }
            }
			
			//ABILITATO ONLY
            if (bAbilitatoConditionOn)
            {
                sbRes.Append(" AND beh_abilitato = 1");
            }

			//RES
			return sbRes;
		}

        /// <summary>
        /// Linear search returning the first match in list order, or null when none matches.
        /// </summary>
        public Behavior GetBehavior(BehaviorIDs BEH_ID)
        {
			Behavior sRes = null;
            foreach(Behavior sBeh in this)
			{
                if (sBeh.ID == BEH_ID)
                {
					sRes = sBeh;
					break;
                }
			}
			return sRes;
		}

		/// <summary>
		/// Restituisce TRUE se il comportamento identificato è abilitato
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
        public bool IsEnabled(BehaviorIDs ID)
        {
            Behavior sBeh = this.GetBehavior(ID);
            return sBeh != null && sBeh.Abilitato;
        }

        public string GetTesto(BehaviorIDs ID)
        {
            string sRes = String.Empty;

            Behavior sBeh = this.GetBehavior(ID);
            if (sBeh != null)
            {
                sRes = sBeh.TestoDelMessaggio;
            }
            return sRes;
        }

        public string GetUIControlValue(BehaviorIDs ID)
        {
            string sRes = String.Empty;

            Behavior sBeh = this.GetBehavior(ID);
            if (sBeh != null)
            {
                sRes = sBeh.UIControlValue;
            }
            return sRes;
        }

        public int GetTimerToExec(BehaviorIDs ID)
        {
            // Zero also means an unknown ID, so a missing behavior looks like one whose timer is
            // 0.
            int iRes = 0;

            Behavior sBeh = this.GetBehavior(ID);
            if (sBeh != null)
            {
                iRes = sBeh.TimerToExec;
            }
            return iRes;
        }
    }
}
