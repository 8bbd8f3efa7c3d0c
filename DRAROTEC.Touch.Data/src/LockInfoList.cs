/*
 * Holds LockInfo records and turns them into text for a notice about data in use.
 * GetLockInfoHtmlText builds an HTML fragment from the helper methods: first the locked entities,
 * then the distinct host names, program names and creation times. Each helper wraps every value
 * with ToHTMLColoredLabel and joins the values with ", " after a leading space. GetLockInfoText
 * returns only the first record's plain text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DRAROTEC.Common.Sys;
using DRAROTEC.Touch.Resources.Properties;
using DRAROTEC.Data;
using DRAROTEC.Windows;

namespace DRAROTEC.Touch.Data
{
	public class LockInfoList : List<LockInfo>
	{
		public LockInfoList() { }

		/// <summary>
		/// Empty color arguments fall back to the resource default text color. The entity list is
		/// drawn in the label color, and the host, program and time values in the text color.
		/// </summary>
		public string GetLockInfoHtmlText(string sInfoLabelColor = "", string sInfoTextColor = "")
		{
			if(sInfoLabelColor.IsEmpty())
			{
				sInfoLabelColor = Resources.Properties.Resources.APPSTR_DEFAULT_TEXT_COLOR;
			}
			if(sInfoTextColor.IsEmpty())
			{
				sInfoTextColor = Resources.Properties.Resources.APPSTR_DEFAULT_TEXT_COLOR;
			}

			return this.GetEntitiesOnLockHtmlText(sInfoLabelColor) +
					@"
					<br/>Informazioni utili ad identificare chi ora ha in uso i dati:
					<br/>" + "Computer".ToHTMLColoredLabel(sInfoLabelColor) + 
					@"&emsp;: " + this.GetHostNamesLockingHtmlText(sInfoTextColor) + @"
					<br/>" + "Programma".ToHTMLColoredLabel(sInfoLabelColor) + @": " + 
					this.GetProgramNamesLockingHtmlText(sInfoTextColor) + @"
					<br/>" + "In uso dal".ToHTMLColoredLabel(sInfoLabelColor) + @"&emsp;: " + 
					this.GetCreationTimesLockingHtmlText(sInfoTextColor);
		}

		public string GetLockInfoText()
		{
			string strInfo = string.Empty;
			// An empty list gives an empty string, and so does a null first element.
			if (this.Count > 0)
			{
				LockInfo temp = this.First();
				if (temp != null)
				{
					strInfo = temp.GetLockInfoText();
				}
			}
			return strInfo;
		}

		public string GetEntitiesOnLockHtmlText(string sColorName = "")
		{
			StringBuilder sbRes = new StringBuilder();
			// The separator starts as one space and becomes ", " after the first item, so two
			// entities A and B give " A, B".
			string sSeparatore = " ";
			foreach (LockInfo item in this)
			{
				sbRes.Append(sSeparatore + item.GetEntityLockedDescr().ToHTMLColoredLabel(sColorName));
				sSeparatore = ", ";
			}
			return sbRes.ToString();
		}

		public string GetHostNamesLockingHtmlText(string sColorName = "")
		{
			StringBuilder sbRes = new StringBuilder();
			List<string> HostNames = new List<string>();
			this.ForEach(ITEM => HostNames.Add(ITEM.HostName));
			// Distinct drops repeated names while keeping first-appearance order, so three locks
			// from one computer show it once.
			var distinctHosts = HostNames.Distinct();
			string sSeparatore = " ";
			foreach (string sHost in distinctHosts)
			{
				sbRes.Append(sSeparatore + sHost.ToHTMLColoredLabel(sColorName));
				sSeparatore = ", ";
			}
			return sbRes.ToString();
		}

		public string GetProgramNamesLockingHtmlText(string sColorName = "")
		{
			StringBuilder sbRes = new StringBuilder();
			List<string> ProgramNames = new List<string>();
			this.ForEach(ITEM => ProgramNames.Add(ITEM.ProgramName));
			var distinctPrograms = ProgramNames.Distinct();
			string sSeparatore = " ";
			foreach (string sProgram in distinctPrograms)
			{
				sbRes.Append(sSeparatore + sProgram.ToHTMLColoredLabel(sColorName));
				sSeparatore = ", ";
			}
			return sbRes.ToString();
		}

		public string GetCreationTimesLockingHtmlText(string sColorName = "")
		{
			StringBuilder sbRes = new StringBuilder();
			List<string> CreationTimes = new List<string>();
			this.ForEach(ITEM => CreationTimes.Add(
				ITEM.CreationTime.ToShortDateAndShortTimeString(true)
				));
			// Times are compared after formatting, so locks whose formatted times are equal appear
			// once.
			var distinctDate = CreationTimes.Distinct();
			string sSeparatore = " ";
			foreach (string sDate in distinctDate)
			{
				sbRes.Append(sSeparatore + sDate.ToHTMLColoredLabel(sColorName));
				sSeparatore = ", ";
			}
			return sbRes.ToString();
		}
	}
}
