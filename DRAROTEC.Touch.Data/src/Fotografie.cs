/*
 * Holds the photos of one set as an observable collection and answers questions about the whole
 * set: whether anything needs saving, which 3D cardflow layout fits the count, and which default
 * description comes next. It also pushes one PraCod to every item and selects or clears all items.
 * IsModified and RefreshAllBindings notify through the PropertyChanged event declared in this
 * class.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using DRAROTEC.Touch.Resources.Objects;

namespace DRAROTEC.Touch.Data
{
    using DRAROTEC.Touch.Resources.Properties;

    public class Fotografie : ObservableCollection<Fotografia>, INotifyPropertyChanged
    {
        /// <summary>
        /// Upper bound for the numbered default descriptions; GetNextDefaultFotoDescr stops
        /// searching at this index.
        /// </summary>
        private const int NUM_MAX_FOTO = 1000;

        public Fotografie()
        {
        }

        /// <summary>
        /// True when any item has a pending change: new and not deleted (an insert), stored and
        /// deleted (a delete), or flagged modified. A new item that was later deleted counts as
        /// nothing. The setter ignores the value and only notifies, so assigning anything makes
        /// bindings re-read.
        /// </summary>
        public bool IsModified
        {
            get
            {
                return this.Where(F => (F.IsNew && !F.IsDeleted) || (!F.IsNew && F.IsDeleted) || F.IsModified).Count() > 0;
            }
            set
            {
                OnPropertyChanged("IsModified");
            }
        }

        public void RefreshAllBindings()
        {
            OnPropertyChanged("");
        }

        /// <summary>
        /// Null entries are skipped.
        /// </summary>
        public void SelectAll(bool bSelectAll)
        {
            foreach (Fotografia foto in this)
            {
                if (foto != null)
                {
                    foto.IsItemSelezionato = bSelectAll;
                }
            }
        }

        /// <summary>
        /// Maps the count to a layout: 0 to 3 Default, 4 and 5 Plane, 6 Sphere, 7 Radar, 8
        /// Cylinder, 9 to 11 Radar, 12 to 15 DoubleCorridor, 16 or more Corridor.
        /// </summary>
        public CardflowView3DPresets GetCardflowView3DPreset()
        {
            CardflowView3DPresets CardflowView3DPreset = CardflowView3DPresets.Default;
            if (this.Count == 4 || this.Count == 5)
            {
                CardflowView3DPreset = CardflowView3DPresets.Plane;
            }
            else if ((this.Count >= 6))
            {
                if (this.Count == 6)
                {
                    CardflowView3DPreset = CardflowView3DPresets.Sphere;
                }
                else if (this.Count == 8)
                {
                    CardflowView3DPreset = CardflowView3DPresets.Cylinder;
                }
                else if (this.Count < 12)
                {
                    CardflowView3DPreset = CardflowView3DPresets.Radar;
                }
                else if (this.Count > 11 && this.Count <= 15)
                {
                    CardflowView3DPreset = CardflowView3DPresets.DoubleCorridor;
                }
                else if (this.Count > 15)
                {
                    CardflowView3DPreset = CardflowView3DPresets.Corridor;
                }
            }

            return CardflowView3DPreset;
        }

        /// <summary>
        /// Goes through each item's PraCod setter, which raises no change notification.
        /// </summary>
        public void SetPraCod(string strPraCod)
        {
            for (int I = 0; I < this.Count; I++)
            {
                this[I].PraCod = strPraCod;
            }
        }

        /// <summary>
        /// Tries the prefix plus a three-digit index starting at Count until no description
        /// contains the candidate as a substring. With 3 photos, one of which contains the prefix
        /// and " 003", it returns the prefix and " 004". An empty collection gives an empty string,
        /// and reaching index 1000 gives the bare prefix.
        /// </summary>
        public string GetNextDefaultFotoDescr()
        {
            string sRes = string.Empty;
            if (this.Count == 0)
            {
                return sRes;
            }

            int iIdx = this.Count - 1;
            do
            {
                iIdx += 1;
                if (iIdx == NUM_MAX_FOTO)
                {
                    sRes = Resources.APPSTR_PREFIX_DEFAULT_FOTO_DESCR;
                    break;
                }

                sRes = new StringBuilder().Append(Resources.APPSTR_PREFIX_DEFAULT_FOTO_DESCR).Append(iIdx.ToString(" 000", System.Globalization.CultureInfo.InvariantCulture)).ToString();
            }
            while (this.FirstOrDefault(foto => foto.Descrizione.Contains(sRes)) != null);

            return sRes;
        }



        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string strPropName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strPropName));
            }
        }
    }
}
