namespace DRAROTEC.Touch.Data
{
	/// <summary>
	/// Una corrispondenza fra identificativi (una riga di corr_id): id0 terminale o reparto, id1
	/// operaio, id2 mansione o documento.
	/// </summary>
	public class CCorrispondenzaId
	{
		public CCorrispondenzaId(CorrAssociazioneTypes TipoAssociazione, string sId0, string sId1, string sId2)
		{
			this.TipoAssociazione = TipoAssociazione;
			CorrId0 = sId0;
			CorrId1 = sId1;
			CorrId2 = sId2;
		}

		public CorrAssociazioneTypes TipoAssociazione { get; set; }

		public string CorrId0 { get; set; }

		public string CorrId1 { get; set; }

		public string CorrId2 { get; set; }
	}
}
