/*
 * Observable list of work-sheet lines that can be built from existing lines or from predefined
 * items. It offers bulk queries and edits over each line's new, modified and deleted flags.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DRAROTEC.Touch.Data
{
	public class VociSchedaLavori : ObservableCollection<VoceSchedaLavori>
	{
		#region Construtor
		public VociSchedaLavori()
		{
		}
		public VociSchedaLavori(List<VoceSchedaLavori> FromList)
			: base(FromList)
		{
		}
		public VociSchedaLavori(List<VocePredefinita> FromList)
		{
			foreach (VocePredefinita dbitem in FromList)
			{
				// Null entries in the source list are skipped, so the result may hold fewer items
				// than FromList.
				if (dbitem != null)
				{
					VoceSchedaLavori item = new VoceSchedaLavori(dbitem);
					Add(item);
				}
			}
		}

		public void UnDoAddNowByOperaio()
		{
			//remove new voc to rollback the add by operaio action
			int i = 0;
			while (i < Count)
			{
				// The index advances only when nothing is removed, so consecutive new lines are
				// all caught: [new, new, old] removes index 0 twice, then stops after the old
				// line.
				if (this[i].IsNew)
					RemoveAt(i);
				else
					i++;
			}
		}
		public bool HasVociDeleted()
		{
			bool bRet = false;

			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].IsDeleted)
				{
					bRet = true;
					break;
				}
			}

			return bRet;
		}

		public bool HasVociNewOrModified()
		{
			bool bRet = false;

			for (int i = 0; i < this.Count; i++)
			{
				if ((this[i].IsNew) || (this[i].IsModified))
				{
					bRet = true;
					break;
				}
			}

			return bRet;
		}

		public void DeletedAll(bool bOnOffDeletedStatus)
		{
			for (int i = 0; i < this.Count; i++)
			{
				// Lines that are not deletable keep their IsDeleted state, whether the call turns
				// it on or off.
				if (this[i].IsItemDeletable)
					this[i].IsDeleted = bOnOffDeletedStatus;
			}
		}

		public void SetDocCod(string strDocCod)
		{
			for (int i = 0; i < this.Count; i++)
			{
				this[i].DocCod = strDocCod;
			}
		}
		public bool Exist(VocePredefinita VOCE_PREDEF)
		{
			bool bRet = false;

			for (int i = 0; i < this.Count; i++)
			{
				// Matching is by description alone, so a different item with the same Descrizione
				// counts as already present.
				if (this[i].Descrizione == VOCE_PREDEF.Descrizione)
				{
					bRet = true;
					break;
				}
			}
			return bRet;
		}
		#endregion public methods
	}
}
