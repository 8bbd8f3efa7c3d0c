/*
 * Groups five objects (an Operaio2, an AttivitaOperai, a RisorsaI40 and two Commessa instances) so
 * they can be passed around and replaced together. The constructor calls Init, so right after
 * construction no slot is null.
 */
using System.Data.Common;
using DRAROTEC.Data;

namespace DRAROTEC.Touch.Data
{
	public class SelectedData
	{
		#region Attributi di classe
		private AttivitaOperai m_ATTOPE;
		private RisorsaI40 m_RISORSA_I40;
		private Commessa m_COMMESSA_DA_LAV;
		private Commessa m_COMMESSA_IN_LAV;
		#endregion

		#region Classi Disponibili
		public Operaio2 Operaio { get; set; }

		public AttivitaOperai AttOpe
		{
			get { return m_ATTOPE; }
			set { m_ATTOPE = value; }
		}

		public RisorsaI40 RisorsaI40
		{
			get { return m_RISORSA_I40; }
			set { m_RISORSA_I40 = value; }
		}

		public Commessa CommessaDaLav
		{
			get { return m_COMMESSA_DA_LAV; }
			set { m_COMMESSA_DA_LAV = value; }
		}

		public Commessa CommessaInLav
		{
			get { return m_COMMESSA_IN_LAV; }
			set { m_COMMESSA_IN_LAV = value; }
		}
		#endregion

		#region Costruttori di default e overloading
		/// <summary>
		/// Costruttore di default
		/// </summary>
		public SelectedData()
		{
			Init();
		}
		#endregion

		#region Metodi di classe

		/// <summary>
		/// Because Init is public, calling it again replaces every current object with a new one.
		/// The false argument is passed to the Operaio2, RisorsaI40 and Commessa constructors.
		/// </summary>
		public void Init()
		{
			Operaio = new Operaio2(false);
			m_ATTOPE = new AttivitaOperai();
			m_RISORSA_I40 = new RisorsaI40(false);
			m_COMMESSA_DA_LAV = new Commessa(false);
			m_COMMESSA_IN_LAV = new Commessa(false);
		}
		#endregion
	}
}
