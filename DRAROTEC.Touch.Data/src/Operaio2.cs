/*
 * Models one operator row of the operai table for the touch interface: change-notifying
 * properties, SQL text for writing the row, loading from a data reader with a photo thumbnail, and
 * three lists of correspondences between the operator and mansioni or lavorazioni. Loading runs
 * SqlLoadQuery and then GetData. Saving runs GetWriteRowSqlCmd and then SaveFoto, because the row
 * statements write no photo bytes. The Set*Corr methods rebuild the list entries for one key from
 * the HaCorrispondenze flags of the items passed in. SetHaCorrispondenzeStatus derives this
 * operator's own flag from those lists.
 */
#region USINGS
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using DRAROTEC.Common;
using DRAROTEC.Cryptography;
using DRAROTEC.Data;
using DRAROTEC.Media.Imaging;
using DRAROTEC.Windows;

using DRAROTEC.Touch.Managers;
#endregion


namespace DRAROTEC.Touch.Data
{
 using DRAROTEC.Touch.Resources.Properties;

 /// <summary>
 /// Operator entity shown as a touch item. Its setters raise PropertyChanged through the base
 /// class. Only ExistsEntrataSenzaUscita, TimbraturaEntrata and HaCorrispondenze also set
 /// IsModified.
 /// </summary>
 public class Operaio2 : TouchItemBase
 {
  #region MEMBERS
  private string m_strOpeStatusColorString = ASSENTE_SCRGB_COLOR_STRING; // DarkGray
  private int    m_iCod;
  private string m_strNome;
  private string m_strPIN;
  private string m_strCF;
  private Nullable<DateTime> m_dtDataNascita;
  private string m_strIndirizzo;
  private string m_strCitta;
  private string m_strTel;
  private string m_strCell;
  private Nullable<DateTime> m_dtDataAssunzione;
  private bool   m_bConiugato;
  private bool   m_bHaConiugeACarico;
  private byte   m_byNumeroFigli;
  private byte   m_byNumeroFigliACarico;
  private bool   m_bCancellato;
  private int    m_iOpeKey;
  private int    m_iAttOpeKey;
  private string m_strIdTerminale;
  /// <summary>
  /// Raw photo bytes written by SaveFoto. GetData does not fill this field; it only builds a
  /// thumbnail for ItemImageSource.
  /// </summary>
  private byte[] ope_foto_data;
  /// <summary>
  /// Share of productive hours in percent, held within 0 to 100 by its setter. The IsOperaio and
  /// IsImpiegato getters are computed from it.
  /// </summary>
  private double ope_ore_prod_perc;

  /// <summary>
  /// While this is false, setting TimbraturaEntrata produces an empty verbose text.
  /// </summary>
  private bool   m_bExistsEntrataSenzaUscita;
  private DateTime m_dtTimbraturaEntrata;
  private string m_strTimbraturaEntrataVerbose;
  #endregion


  #region PROPERTIES
  #region [REGION] Prop. mappati per DB
  public int OpeCod
  {
   get { return m_iCod; }
   set {
    if(m_iCod!=value)
    {
     m_iCod = value;
     OnPropertyChanged("OpeCod");
    }
   }
  }

  public string OpeNome
  {
   get { return m_strNome; }
   set {
    if(m_strNome!=value)
    {
     // Keeps the base ItemDescr in step with the name, so the item caption follows each name
     // change, including those made by GetData.
     ItemDescr = value;
     m_strNome = value;
     OnPropertyChanged("OpeNome");
    }
   }
  }

  public string PIN
  {
   get { return m_strPIN; }
   set {
    if(m_strPIN!=value)
    {
     m_strPIN = value;
     OnPropertyChanged("PIN");
    }
   }
  }

  public string CodFisc
  {
   get { return m_strCF; }
   set {
    if(m_strCF!=value)
    {
     m_strCF = value;
     OnPropertyChanged("CodFisc");
    }
   }
  }

  public Nullable<DateTime> DataNascita
  {
   get { return m_dtDataNascita; }
   set {
    // Nullable Equals treats two nulls as equal, so assigning null over null raises no event,
    // while a null and a date compare unequal.
    if(!(m_dtDataNascita.Equals(value)))
    {
     m_dtDataNascita = value;
     OnPropertyChanged("DataNascita");
    }
   }
  }

  public string Indirizzo
  {
   get { return m_strIndirizzo; }
   set {
    if(m_strIndirizzo!=value)
    {
     m_strIndirizzo = value;
     OnPropertyChanged("Indirizzo");
    }
   }
  }

  public string Citta
  {
   get { return m_strCitta; }
   set {
    if(m_strCitta!=value)
    {
     m_strCitta = value;
     OnPropertyChanged("Citta");
    }
   }
  }

  public string Telefono
  {
   get { return m_strTel; }
   set {
    if(m_strTel!=value)
    {
     m_strTel = value;
     OnPropertyChanged("Telefono");
    }
   }
  }

  public string Cellulare
  {
   get { return m_strCell; }
   set {
    if(m_strCell!=value)
    {
     m_strCell = value;
     OnPropertyChanged("Cellulare");
    }
   }
  }

  public Nullable<DateTime> DataAssunzione
  {
   get { return m_dtDataAssunzione; }
   set {
    if(!(m_dtDataAssunzione.Equals(value)))
    {
     m_dtDataAssunzione = value;
     OnPropertyChanged("DataAssunzione");
    }
   }
  }

  public bool IsConiugato
  {
   get { return m_bConiugato; }
   set {
    if(m_bConiugato!=value)
    {
     m_bConiugato = value;
     OnPropertyChanged("IsConiugato");
    }
   }
  }

  public bool HaConiugeACarico
  {
   get { return m_bHaConiugeACarico; }
   set {
    if(m_bHaConiugeACarico!=value)
    {
     m_bHaConiugeACarico = value;
     OnPropertyChanged("HaConiugeACarico");
    }
   }
  }

  public byte NumeroFigli
  {
   get { return m_byNumeroFigli; }
   set {
    if(m_byNumeroFigli!=value)
    {
     m_byNumeroFigli = value;
     OnPropertyChanged("NumeroFigli");
    }
   }
  }

  public byte NumeroFigliACarico
  {
   get { return m_byNumeroFigliACarico; }
   set {
    if(m_byNumeroFigliACarico!=value)
    {
     m_byNumeroFigliACarico = value;
     OnPropertyChanged("NumeroFigliACarico");
    }
   }
  }

  public bool IsCancellato
  {
   get { return m_bCancellato; }
   set {
    if(m_bCancellato!=value)
    {
     m_bCancellato = value;
     OnPropertyChanged("IsCancellato");
    }
   }
  }

  public int OpeKey
  {
   get { return m_iOpeKey; }
   set {
    if(m_iOpeKey!=value)
    {
     m_iOpeKey = value;
     OnPropertyChanged("OpeKey");
    }
   }
  }

  public int AttOpeKey
  {
   get { return m_iAttOpeKey; }
   set {
    if(m_iAttOpeKey!=value)
    {
     m_iAttOpeKey = value;
     OnPropertyChanged("AttOpeKey");
    }
   }
  }

  public string IdTerminale
  {
   get { return m_strIdTerminale; }
   set {
    if(m_strIdTerminale!=value)
    {
     m_strIdTerminale = value;
     OnPropertyChanged("IdTerminale");
    }
   }
  }

  public byte[] OpeFotoData
  {
   get { return ope_foto_data; }
   set {
    // Arrays compare by reference here, so a different array with the same bytes still replaces
    // the field, and no notification is raised for the photo.
    if(ope_foto_data != value)
    {
     ope_foto_data = value;
    }
   }
  }

  public double OpeOreProdPerc
  {
   get { return ope_ore_prod_perc; }
   set {
    // The check uses the raw value, so assigning 150 while the field already holds 100 passes it,
    // is clamped back to 100 and raises the events again.
    if(ope_ore_prod_perc != value)
    {
     // Out-of-range input is clamped: -5 is stored as 0 and 150 as 100.
     if(value < 0)
      ope_ore_prod_perc = 0;
     else if(value > 100)
      ope_ore_prod_perc = 100;
     else
      ope_ore_prod_perc = value;
     OnPropertyChanged("OpeOreProdPerc");
     // IsOperaio and IsImpiegato are notified too because their getters are derived from this
     // percentage.
     OnPropertyChanged("IsOperaio");
     OnPropertyChanged("IsImpiegato");
    }
   }
  }

  private string m_strAttOpeDescr;
  public string AttOpeDescr
  {
   get { return m_strAttOpeDescr; }
   set {
    if(m_strAttOpeDescr != value)
    {
     m_strAttOpeDescr = value;
     // Also notifies the verbose label, whose getter rebuilds its text from AttOpeDescr.
     AttOpeDescrVerbose = value;
     OnPropertyChanged("AttOpeDescr");
    }
   }
  }

  private string m_strAttOpeDescrVerbose;
  public string AttOpeDescrVerbose
  {
   get
   {
    // The text is rebuilt from the label resource and AttOpeDescr on every read, overwriting the
    // field. What the setter stores is therefore not what a reader gets; the setter's visible
    // effect is the notification.
    m_strAttOpeDescrVerbose = Resources.USRMSGTXT_MANSIONE;
    m_strAttOpeDescrVerbose += ": ";
    m_strAttOpeDescrVerbose += AttOpeDescr;
    return m_strAttOpeDescrVerbose;
   }

   set
   {
    m_strAttOpeDescrVerbose = Resources.USRMSGTXT_MANSIONE;
    m_strAttOpeDescrVerbose += ": ";
    m_strAttOpeDescrVerbose += value;
    OnPropertyChanged("AttOpeDescrVerbose");
   }
  }

  public string OpeStatusColorString
  {
   get { return m_strOpeStatusColorString; }
   set {
    // There is no equality check, so every assignment raises the event, even with the same color
    // string.
    m_strOpeStatusColorString = value;
    OnPropertyChanged("OpeStatusColorString");
   }
  }

  /// <summary>
  /// Mansioni of this operator per terminal, keyed by CorrId0 and rebuilt by SetMansCorr.
  /// </summary>
  private CCorrIdList m_lstTermOpeMansCorr;
  public CCorrIdList MansioniPerOperaioPerTerminale
  {
   get { return m_lstTermOpeMansCorr; }
   set { m_lstTermOpeMansCorr = value; }
  }

  /// <summary>
  /// Mansioni of this operator per reparto, keyed by CorrId0 and rebuilt by
  /// SetMansPerOpePerRepCorr.
  /// </summary>
  private CCorrIdList m_lstRepOpeMansCorr;
  public CCorrIdList MansioniPerOperaioPerReparto
  {
   get { return m_lstRepOpeMansCorr; }
   set { m_lstRepOpeMansCorr = value; }
  }

  /// <summary>
  /// Lavorazioni of this operator per terminal, filled by both SetLavCorr overloads.
  /// </summary>
  private CCorrIdList m_lstTermOpeLavCorr;
  public CCorrIdList LavorazioniPerOperaioPerTerminale
  {
   get { return m_lstTermOpeLavCorr; }
   set { m_lstTermOpeLavCorr = value; }
  }

  public bool ExistsEntrataSenzaUscita
  {
   get { return m_bExistsEntrataSenzaUscita; }
   set {
    if(m_bExistsEntrataSenzaUscita != value)
    {
     IsModified = true;
     m_bExistsEntrataSenzaUscita = value;
     OnPropertyChanged("ExistsEntrataSenzaUscita");
    }
   }
  }

  public DateTime TimbraturaEntrata
  {
   get { return m_dtTimbraturaEntrata; }
   set {
    if(m_dtTimbraturaEntrata != value)
    {
     IsModified = true;
     m_dtTimbraturaEntrata = value;
     // The verbose text is computed only here, so ExistsEntrataSenzaUscita must be set before
     // TimbraturaEntrata. Changing the flag afterwards does not rebuild the text, and an empty
     // string is assigned whenever the condition fails.
     string strTimbraturaEntrataVerbose = "";
     if(ExistsEntrataSenzaUscita && (m_dtTimbraturaEntrata > DateTime.MinValue))
     {
      // This is true only when the entry date is exactly yesterday. An entry on the previous day
      // at 22:15 shows date and time, while an entry today at 22:15 shows just "22:15". Entries
      // older than yesterday also show only the time.
      bool bRiportaGiornoEntrata = m_dtTimbraturaEntrata.Date.CompareTo(DateTime.Now.Date.AddDays(-1)) == 0;
      strTimbraturaEntrataVerbose = String.Format("{0}\r\nEntrata {1}",
       OpeNome, (bRiportaGiornoEntrata ? m_dtTimbraturaEntrata.ToString("dd/MM/yyyy HH:mm") : m_dtTimbraturaEntrata.ToString("HH:mm")));
     }
     TimbraturaEntrataVerbose = strTimbraturaEntrataVerbose;
     OnPropertyChanged("TimbraturaEntrata");
    }
   }
  }

  public string TimbraturaEntrataVerbose
  {
   get { return m_strTimbraturaEntrataVerbose; }
   set {
    if(m_strTimbraturaEntrataVerbose != value)
    {
     m_strTimbraturaEntrataVerbose = value;
     OnPropertyChanged("TimbraturaEntrataVerbose");
    }
   }
  }

  private bool m_bHaCorrispondenze; // Ha una associazione di sottocategoria
  /// <summary>
  /// The Set*Corr methods read this flag, and the SetHaCorrispondenzeStatus overloads recompute it.
  /// </summary>
  public bool HaCorrispondenze
  {
   get { return m_bHaCorrispondenze; }
   set {
    if(m_bHaCorrispondenze != value)
    {
     IsModified = true;
     m_bHaCorrispondenze = value;
     OnPropertyChanged("HaCorrispondenze");
    }
   }
  }
  #endregion // Prop. mappati per DB


  #region [REGION] Prop. non mappati per DB (calcolati)
  public string OpeCodVerbose
  {
   get {
    string strOpeCodVerbose = Resources.USRMSGTXT_CODICE;
    strOpeCodVerbose += ": ";
    // With OpeCod 42 the result is the code label followed by ": 42". With 0 or a negative code
    // only the label and ": " remain.
    if(OpeCod > 0) strOpeCodVerbose += OpeCod.ToString();
    return strOpeCodVerbose;
   }
  }


  public string DescrLungaOperaio
  {
   get {
    // With OpeCod 7 the text is the operator label, the name and " (cod. 7)" joined in that order.
    return Resources.APPLBL_OPERAIO + OpeNome + " (cod. " + OpeCod.ToString() + ")";
   }
  }


  private bool m_bIsOperaio;
  public bool IsOperaio
  {
   get
   {
    // True for any value above 0: 100 and 50 both give true, 0 gives false.
    m_bIsOperaio = ((OpeOreProdPerc > 0) && (OpeOreProdPerc <= 100));
    return m_bIsOperaio;
   }
   set
   {
    // This reads m_bIsImpiegato as last cached by the IsImpiegato getter, not a fresh value.
    // Clearing IsOperaio while that cache is false changes nothing.
    if(value || m_bIsImpiegato)
    {
     m_bIsOperaio = value;
     if(m_bIsOperaio)
     {
      // With both roles the share becomes 50; as operaio only it becomes 100.
      if(m_bIsImpiegato)
       OpeOreProdPerc = 50;
      else
       OpeOreProdPerc = 100;
     }
     else if(m_bIsImpiegato)
     {
      // Only the impiegato role remains, so no productive share is left.
      OpeOreProdPerc = 0;
     }
     // The OpeOreProdPerc setter already raised this when the value changed; here it is raised
     // again even when it did not.
     OnPropertyChanged("OpeOreProdPerc");
    }
   }
  }


  private bool m_bIsImpiegato;
  public bool IsImpiegato
  {
   get
   {
    // 100 gives false, while 50 and 0 give true, so a share of 50 makes both role getters true.
    m_bIsImpiegato = (OpeOreProdPerc < 100);
    return m_bIsImpiegato;
   }
   set
   {
    // Mirrors the IsOperaio setter, using the cached m_bIsOperaio from the last IsOperaio read.
    if(value || m_bIsOperaio)
    {
     m_bIsImpiegato = value;
     if(m_bIsImpiegato)
     {
      // With both roles the share becomes 50; as impiegato only it becomes 0.
      if(m_bIsOperaio)
       OpeOreProdPerc = 50;
      else
       OpeOreProdPerc = 0;
     }
     else if(m_bIsOperaio)
     {
      OpeOreProdPerc = 100;
     }
     OnPropertyChanged("OpeOreProdPerc");
    }
   }
  }
  #endregion //[REGION] Prop. non mappati per DB (calcolati)
  #endregion


  #region [REGION] Costruttori
  /// <summary>
  /// Fields are set directly, not through the setters, so construction raises no notifications and
  /// leaves IsModified untouched.
  /// </summary>
  public Operaio2 ( bool bLoadImage )
  {
   m_bHaCorrispondenze = false;

   m_bExistsEntrataSenzaUscita = false;
   m_dtDataNascita = null;
   m_dtDataAssunzione = null;
   m_dtTimbraturaEntrata = DateTime.MinValue;
   m_strTimbraturaEntrataVerbose = string.Empty;

   m_iCod = 0;
   m_strNome = "";
   m_strPIN = "";
   m_strCF = "";
   m_strCitta = "";
   m_strIndirizzo = "";
   m_strTel = "";
   m_strCell = "";
   m_bConiugato = false;
   m_bHaConiugeACarico = false;
   m_byNumeroFigli = 0;
   m_byNumeroFigliACarico = 0;
   m_bCancellato = false;
   m_iOpeKey = 0;
   m_iAttOpeKey = 0;
   m_strIdTerminale = "";
   // New operators start at 100 percent, so IsOperaio reads true and IsImpiegato false.
   ope_ore_prod_perc = 100;
   // An empty array makes SaveFoto return true without a database call until a photo is assigned.
   ope_foto_data = new byte[0];
   // With bLoadImage false, ItemImageSource keeps whatever the base gives it. GetData later
   // assigns an image on every path.
   if(bLoadImage)
   {
    ItemImageSource = ImageManager.CreateBitmapSource(Resources.APPSTR_URIPACK_OPE_GENERICO, 0, false, false);
   }
   m_strAttOpeDescr = "";
   // The lists are created here so the Set*Corr and SetHaCorrispondenzeStatus methods find them,
   // unless a caller replaces them through the property setters.
   m_lstTermOpeMansCorr = new CCorrIdList();
   m_lstRepOpeMansCorr = new CCorrIdList();
   m_lstTermOpeLavCorr = new CCorrIdList();
  }
  #endregion


  #region METHODS

  public string FormaStringaToCode()
  {
   // Joins the upper-cased name, the tax code and the birth date with no separator, so equal
   // inputs give equal strings. ToUpper uses the current culture.
   var sb = new StringBuilder();
   // GetData can set OpeNome and CodFisc to null from a NULL column: a null adds nothing.
   sb.Append(OpeNome?.ToUpper()).
    Append(CodFisc?.ToUpper()).
    Append(DataNascita.ToShortDateString(true));
   return sb.ToString();
  }

  /// <summary>
  /// Rebuilds the per-terminal mansioni entries for key strTheId0ToCorr from the HaCorrispondenze
  /// flags in lstAllMans. Entries with other keys are kept.
  /// </summary>
  public void SetMansCorr(string strTheId0ToCorr, CAttivitaOperaiList lstAllMans, bool bForzaResetCorr)
  {
   // 1) Elimina le corrispondenze precedenti che riguardano questo operaio per queste causali
   for(int iCorr = 0; iCorr < m_lstTermOpeMansCorr.Count;)
   {
    // The index advances only when nothing was removed, because RemoveAt shifts the next entry
    // into the same slot.
    if(m_lstTermOpeMansCorr[iCorr].CorrId0 == strTheId0ToCorr)
     m_lstTermOpeMansCorr.RemoveAt(iCorr);
    else
     iCorr++;
   }

   // 2) Riscrive le corrispondenze per questo operaio per questa causale
   foreach(AttivitaOperai TempMans in lstAllMans)
   {
    if(TempMans.HaCorrispondenze)
    {
     // The | operator evaluates both sides, with the same outcome as ||. If the operator has no
     // correspondences, or a reset is forced, each flagged mansione has its flag cleared in the
     // caller's list instead of getting an entry.
     if((HaCorrispondenze == false) | bForzaResetCorr)
     {
      TempMans.HaCorrispondenze = false;
     }
     else
     {
      // The entry holds the caller's key, this OpeKey and the mansione's AttOpeKey, all as
      // strings.
      CCorrispondenzaId Corr = new CCorrispondenzaId(
       CorrAssociazioneTypes.MansioniPerOperaioPerTerminale,
       strTheId0ToCorr,
       OpeKey.ToString(),
       TempMans.AttOpeKey.ToString());
      m_lstTermOpeMansCorr.Add(Corr);
     }
    }
   }
  }


  /// <summary>
  /// Same procedure as SetMansCorr, applied to the per-reparto list, keyed by strRepCod and typed
  /// MansioniPerOperaioPerReparto.
  /// </summary>
  public void SetMansPerOpePerRepCorr(string strRepCod, CAttivitaOperaiList lstAllMans, bool bForzaResetCorr)
  {
   // 1) Elimina le corrispondenze precedenti che riguardano questo operaio per questo reparto
   for(int iCorr = 0; iCorr < m_lstRepOpeMansCorr.Count;)
   {
    // Removes in place without skipping, since the index does not advance after RemoveAt.
    if(m_lstRepOpeMansCorr[iCorr].CorrId0 == strRepCod)
     m_lstRepOpeMansCorr.RemoveAt(iCorr);
    else
     iCorr++;
   }

   // 2) Riscrive le corrispondenze per questo operaio per questa causale
   foreach(AttivitaOperai TempMans in lstAllMans)
   {
    if(TempMans.HaCorrispondenze)
    {
     if((HaCorrispondenze == false) | bForzaResetCorr)
     {
      TempMans.HaCorrispondenze = false;
     }
     else
     {
      CCorrispondenzaId Corr = new CCorrispondenzaId(
       CorrAssociazioneTypes.MansioniPerOperaioPerReparto,
       strRepCod,
       OpeKey.ToString(),
       TempMans.AttOpeKey.ToString());
      m_lstRepOpeMansCorr.Add(Corr);
     }
    }
   }
  }


  /// <summary>
  /// Adds at most one lavorazione entry for terminal TERM and strTheId2. With bDoCorrClear false,
  /// earlier entries for that terminal stay and the new one is appended after them.
  /// </summary>
  public void SetLavCorr(Terminale TERM, string strTheId2, bool bDoCorrClear)
  {
   CCorrispondenzaId Corr;

   if(bDoCorrClear)
   {
    for(int iCorr = 0; iCorr < m_lstTermOpeLavCorr.Count; )
    {
     // TermCod is compared as text, matching the string key written below.
     if(m_lstTermOpeLavCorr[iCorr].CorrId0 == TERM.TermCod.ToString())
      m_lstTermOpeLavCorr.RemoveAt(iCorr);
     else
      iCorr++;
    }
   }

   // The clear above runs before these checks. With bDoCorrClear true and either flag false, the
   // terminal's entries are removed and none is added.
   if(TERM.HaCorrispondenze == false)
    return;

   if(HaCorrispondenze == false)
    return;

   Corr = new CCorrispondenzaId(
    CorrAssociazioneTypes.OperaiPerLavoroPerTerminale,
    TERM.TermCod.ToString(),
    OpeKey.ToString(),
    strTheId2);

   m_lstTermOpeLavCorr.Add(Corr);
  }


  /// <summary>
  /// Counterpart that takes a list, keyed by strTheId0ToCorr. foreach casts each element of
  /// lstAllLav to Commessa, so an element of another type throws InvalidCastException after the
  /// removal step has already run.
  /// </summary>
  public void SetLavCorr(string strTheId0ToCorr, IList lstAllLav, bool bForzaResetCorr)
  {
   // 1) Elimina le corrispondenze precedenti che riguardano questo operaio per queste causali
   for(int iCorr = 0; iCorr < m_lstTermOpeLavCorr.Count; )
   {
    if(m_lstTermOpeLavCorr[iCorr].CorrId0 == strTheId0ToCorr)
     m_lstTermOpeLavCorr.RemoveAt(iCorr);
    else
     iCorr++;
   }

   // 2) Riscrive le corrispondenze per questo operaio per questa causale
   foreach(Commessa TempLav in lstAllLav)
   {
    if(TempLav.HaCorrispondenze)
    {
     if((HaCorrispondenze == false) | bForzaResetCorr)
     {
      TempLav.HaCorrispondenze = false;
     }
     else
     {
      // The last key is the work sheet DocCod, which the three-argument SetHaCorrispondenzeStatus
      // later compares with strTheId2ToCorr.
      CCorrispondenzaId Corr = new CCorrispondenzaId(
       CorrAssociazioneTypes.OperaiPerLavoroPerTerminale,
       strTheId0ToCorr,
       OpeKey.ToString(),
       TempLav.SchedaLavori.DocCod);
      m_lstTermOpeLavCorr.Add(Corr);
     }
    }
   }
  }


  /// <summary>
  /// Passing false empties all three lists before clearing the flag. Passing true only sets the
  /// flag and keeps the lists as they are.
  /// </summary>
  public void SetHaCorrispondenzeStatus(bool bHaCorrispondenze)
  {
   if(bHaCorrispondenze == false)
   {
    m_lstTermOpeLavCorr.Clear();
    m_lstTermOpeMansCorr.Clear();
    m_lstRepOpeMansCorr.Clear();
   }
   HaCorrispondenze = bHaCorrispondenze;
  }


  public void SetHaCorrispondenzeStatus(CorrAssociazioneTypes TipoAssociazione)
  {
   // Starting from false means association types not handled below leave HaCorrispondenze false.
   HaCorrispondenze = false;

   if(TipoAssociazione == CorrAssociazioneTypes.MansioniPerOperaioPerReparto)
   {
    HaCorrispondenze = (m_lstRepOpeMansCorr.Count > 0);
   }
   else if(
    (TipoAssociazione == CorrAssociazioneTypes.MansioniPerOperaioPerTerminale) |
    (TipoAssociazione == CorrAssociazioneTypes.LavoriPerOperaioPerTerminale))
   {
    // Both terminal types look at the mansioni and lavorazioni lists together, so one entry in
    // either makes the flag true.
    HaCorrispondenze = ((m_lstTermOpeMansCorr.Count > 0) || (m_lstTermOpeLavCorr.Count > 0));
   }
   else if(TipoAssociazione == CorrAssociazioneTypes.TerminaliPerOperaioPerLavoro)
   {
    // Only the per-terminal lavorazioni list counts for this type.
    HaCorrispondenze = m_lstTermOpeLavCorr.Count > 0;
   }
  }


  public void SetHaCorrispondenzeStatus(CorrAssociazioneTypes TipoAssociazione, string strTermCod, string strTheId2ToCorr)
  {
   HaCorrispondenze = false;
   // An empty strTermCod yields false. A null one throws at .Length, so callers must pass a code.
   if(strTermCod.Length == 0)
    return;

   if(TipoAssociazione == CorrAssociazioneTypes.OperaiPerLavoroPerTerminale)
   {
    // True when any lavorazione entry matches both the terminal code and the second key. Other
    // association types leave false.
    HaCorrispondenze = m_lstTermOpeLavCorr.Any(corr =>
     corr.CorrId0 == strTermCod && corr.CorrId2 == strTheId2ToCorr);
   }
  }


  public string GetWriteRowSqlCmd()
  {
   // A code above 0 is taken as an existing row. The constructor's 0 yields an INSERT, and the new
   // ope_cod is not read back here.
   if(OpeCod > 0)
    return GetUpdateRowCmd();
   else
    return GetInsertRowCmd();
  }


  public string GetInsertRowCmd()
  {
   StringBuilder sbQuery = new StringBuilder();

   // Values follow the column list one by one. ope_foto_data is written as NULL and filled
   // afterwards by SaveFoto. Booleans become 0 or 1 through Convert.ToByte. InvariantCulture keeps
   // a dot as the decimal separator, as in 50.5, whatever the current culture.
   sbQuery.Append("INSERT INTO operai (ope_nome, ope_pin, ope_cod_fisc, ope_data_nascita, ope_indirizzo, ope_citta, ope_tel, ope_cell, ope_data_assunzione, ope_coniug, ope_ha_coniug_carico, ope_num_figli, ope_num_figli_carico, ope_fl_cancellato, ope_key, att_ope_key, ope_machine_id, ope_foto_data, ope_ore_prod_perc) ")
    .Append("VALUES (").Append(OpeNome.ToSqlString(true))
    .Append(", ").Append(PIN.ToSqlString(true))
    .Append(", ").Append(CodFisc.ToSqlString(true))
    .Append(", ").Append(DataNascita.ToIso8601BasicFormatDateString(true))
    .Append(", ").Append(Indirizzo.ToSqlString(true))
    .Append(", ").Append(Citta.ToSqlString(true))
    .Append(", ").Append(Telefono.ToSqlString(true))
    .Append(", ").Append(Cellulare.ToSqlString(true))
    .Append(", ").Append(DataAssunzione.ToIso8601BasicFormatDateString(true))
    .Append(", ").Append(Convert.ToByte(IsConiugato))
    .Append(", ").Append(Convert.ToByte(HaConiugeACarico))
    .Append(", ").Append(NumeroFigli)
    .Append(", ").Append(NumeroFigliACarico)
    .Append(", ").Append(Convert.ToByte(IsCancellato))
    .Append(", ").Append(OpeKey)
    .Append(", ").Append(AttOpeKey)
    .Append(", ").Append(IdTerminale.ToSqlString(true))
    .Append(", ").Append("NULL")
    .Append(", ").Append(OpeOreProdPerc.ToString(System.Globalization.CultureInfo.InvariantCulture))
    .Append(")");

   return sbQuery.ToString();
  }


  public string GetUpdateRowCmd()
  {
   StringBuilder sbQuery = new StringBuilder();

   // Same columns as the INSERT except ope_foto_data, so an update leaves the stored photo as it
   // was. The row is chosen by OpeCod.
   sbQuery.Append("UPDATE operai SET ")
    .Append("ope_nome = ").Append(OpeNome.ToSqlString(true))
    .Append(", ope_pin = ").Append(PIN.ToSqlString(true))
    .Append(", ope_cod_fisc = ").Append(CodFisc.ToSqlString(true))
    .Append(", ope_data_nascita = ").Append(DataNascita.ToIso8601BasicFormatDateString(true))
    .Append(", ope_indirizzo = ").Append(Indirizzo.ToSqlString(true))
    .Append(", ope_citta = ").Append(Citta.ToSqlString(true))
    .Append(", ope_tel\t= ").Append(Telefono.ToSqlString(true))
    .Append(", ope_cell = ").Append(Cellulare.ToSqlString(true))
    .Append(", ope_data_assunzione = ").Append(DataAssunzione.ToIso8601BasicFormatDateString(true))
    .Append(", ope_coniug = ").Append(Convert.ToByte(IsConiugato))
    .Append(", ope_ha_coniug_carico = ").Append(Convert.ToByte(HaConiugeACarico))
    .Append(", ope_num_figli = ").Append(NumeroFigli)
    .Append(", ope_num_figli_carico = ").Append(NumeroFigliACarico)
    .Append(", ope_fl_cancellato = ").Append(Convert.ToByte(IsCancellato))
    .Append(", ope_key = ").Append(OpeKey)
    .Append(", att_ope_key = ").Append(AttOpeKey)
    .Append(", ope_machine_id = ").Append(IdTerminale.ToSqlString(true))
    .Append(", ope_ore_prod_perc = ").Append(OpeOreProdPerc.ToString(System.Globalization.CultureInfo.InvariantCulture))
    .Append(" ")
    .Append("WHERE ope_cod = ").Append(OpeCod);

   return sbQuery.ToString();
  }


  /// <summary>
  /// Sends the photo bytes as a command parameter rather than as SQL text. The connection must
  /// already be open. Only SqlException is turned into false; other exceptions reach the caller.
  /// </summary>
  public bool SaveFoto(SqlConnection OLTREDBCONN)
  {
   // Update image
   if(ope_foto_data.Length == 0)
    return true;

   bool bRes = true;

   StringBuilder sbQuery = new StringBuilder();
   // The WHERE uses OpeCod, so call this after the row exists and OpeCod holds its code.
   sbQuery.Append("UPDATE operai SET ope_foto_data = @IMAGE ")
    .Append("WHERE ope_cod = ").Append(OpeCod.ToString());

   try
   {
    using SqlCommand sqlCmd = new SqlCommand(sbQuery.ToString(), OLTREDBCONN);
    // The declared size is the array length; a 2048-byte photo declares 2048.
    sqlCmd.Parameters.Add(
     "@IMAGE",
     SqlDbType.Image,
     (this.ope_foto_data.Length)).Value = ope_foto_data;
    sqlCmd.ExecuteNonQuery();
   }
   catch(SqlException)
   {
    bRes = false;
   }

   return bRes;
  }


  /// <summary>
  /// Fills each mapped property through its setter, so every changed value raises its notification
  /// and OpeNome also updates ItemDescr. The reader default is used for a missing or NULL column,
  /// and OpeOreProdPerc is clamped on the way in.
  /// </summary>
  public override bool GetData(System.Data.Common.DbDataReader DATAREADER, StringBuilder sbRes)
  {
   OpeCod = DATAREADER.GetColumnValue<int>("ope_cod", 0);
   OpeNome = DATAREADER.GetColumnValue<string>("ope_nome", null);
   PIN = DATAREADER.GetColumnValue<string>("ope_pin", null);
   CodFisc = DATAREADER.GetColumnValue<string>("ope_cod_fisc", null);
   DataNascita = DATAREADER.GetColumnValue<DateTime?>("ope_data_nascita", null);
   Indirizzo = DATAREADER.GetColumnValue<string>("ope_indirizzo", null);
   Citta = DATAREADER.GetColumnValue<string>("ope_citta", null);
   Telefono = DATAREADER.GetColumnValue<string>("ope_tel", null);
   Cellulare = DATAREADER.GetColumnValue<string>("ope_cell", null);
   DataAssunzione = DATAREADER.GetColumnValue<DateTime?>("ope_data_assunzione", null);
   IsConiugato = DATAREADER.GetColumnValue<bool>("ope_coniug", false);
   HaConiugeACarico = DATAREADER.GetColumnValue<bool>("ope_ha_coniug_carico", false);
   NumeroFigli = DATAREADER.GetColumnValue<byte>("ope_num_figli", 0);
   NumeroFigliACarico = DATAREADER.GetColumnValue<byte>("ope_num_figli_carico", 0);
   IsCancellato = DATAREADER.GetColumnValue<bool>("ope_fl_cancellato", false);
   OpeKey = DATAREADER.GetColumnValue<int>("ope_key", 0);
   AttOpeKey = DATAREADER.GetColumnValue<int>("att_ope_key", 0);
   // att_ope_descr is a column of attivita_operai, brought in by the LEFT JOIN in SqlLoadQuery.
   AttOpeDescr = DATAREADER.GetColumnValue<string>("att_ope_descr", null);
   IdTerminale = DATAREADER.GetColumnValue<string>("ope_machine_id", null);
   OpeOreProdPerc = DATAREADER.GetColumnValue<Double>("ope_ore_prod_perc", 0);


   // ope_foto_data_size is the DATALENGTH column of SqlLoadQuery. A size above 0 is what starts
   // the image read.
   bool bHasImage = DATAREADER.GetColumnValue<int>("ope_foto_data_size", 0) > 0;

   // L'immagine viene caricata solo se presente, e solo se valido l'indice della
   //  colonna, altrimenti viene utilizzata una immagine generica
   if(bHasImage)
   {
    int iImageColInd = 0;
    // IsValidColumn also returns the column ordinal that GetStream needs.
    bHasImage = DATAREADER.IsValidColumn("ope_foto_data", out iImageColInd, true);
    if(bHasImage)
    {
     // Tentativo di caricare l'immagine dal DB
     try
     {
      // A failed thumbnail load is reported through sbRes and turns bHasImage false, so the
      // generic image is loaded for that row; GetData still returns true.
      ItemImageSource = ImageManager.GetThumbnail(DATAREADER.GetStream(iImageColInd), 128);
     }
     catch(ImageManagerException ex)
     {
      // The message placeholder is replaced with "Operatore" before the text is added to sbRes.
      sbRes.Append(ex.UserMessage.Replace(Resources.APPSTR_PLACEHOLDER_PARAM1, "Operatore"));
      bHasImage = false;
     }
     catch(InvalidCastException ex)
     {
      sbRes.Append(ex.Message);
      bHasImage = false;
     }
    }
   }

   // Se non vi è allegata alcuna immagine si esegue il caricamento di quella di default
   if(!bHasImage)
   {
    // The generic image is used when the size is 0, the column is not valid, or the thumbnail
    // failed.
    ItemImageSource = ImageManager.CreateBitmapSource(Resources.APPSTR_URIPACK_OPE_GENERICO, 0, false, false);
   }

   // Returns true on every path; image problems reach the caller only through sbRes.
   return true;
  }


  /// <summary>
  /// Reads only ope_cod and ope_nome, by ordinal, and returns true when both were read. If the name
  /// read fails, OpeCod has already been set. Each error adds its message to sbRes, prefixed by a
  /// resource text for missing columns and cast failures.
  /// </summary>
  public bool GetDataDbOltreLike(System.Data.Common.DbDataReader DATAREADER, StringBuilder sbRes)
  {
   bool bRes = false;

   try
   {
    OpeCod = DATAREADER.GetInt32(DATAREADER.GetOrdinal("ope_cod"));
    OpeNome = DATAREADER.GetString(DATAREADER.GetOrdinal("ope_nome"));

    bRes = true;
   }
   catch(IndexOutOfRangeException ex)
   {
    sbRes.Append(Resources.USRMSGTXT_QUERYCOLNAME_NOTFOUND).AppendLine().Append(ex.Message);
   }
   catch(InvalidCastException ex)
   {
    sbRes.Append(Resources.USRMSGTXT_NO_LOAD_OPEDATA).AppendLine().Append(ex.Message);
   }
   catch(DbException ex)
   {
    sbRes.Append(ex.Message);
   }

   return bRes;
  }


  public override string ToString()
  {
   // The item's text form is just the operator name.
   return OpeNome;
  }

  public override string SqlLoadQuery
  {
   // Selects by the current OpeCod, formatted into the text as an integer. The LEFT JOIN keeps the
   // operator row even without a matching attivita_operai row. DATALENGTH gives the photo size
   // without reading its bytes.
   get { return string.Format(
       @"
					SELECT operai.*, att_ope_descr, DATALENGTH(ope_foto_data) AS ope_foto_data_size
						FROM operai LEFT JOIN attivita_operai 
							ON operai.att_ope_key = attivita_operai.att_ope_key
						WHERE ope_cod = {0}", OpeCod); }
  }
  #endregion
 }
}
