/*
 * Event data with two constructors for two shapes of search. One takes Source, Synth and EkrLink;
 * the other takes an int Account and an AnaliticRow. Both set ProvodRow, IsKt and DepLink. Values
 * a constructor does not take stay null or 0, and all remain settable.
 */
using System;
using System.Data;
using System.Diagnostics;

namespace Allabex.Smeta.Views.UI
{
	[Serializable]
	public class SearchAccountEventArgs : EventArgs
	{
		[DebuggerStepThrough]
		public SearchAccountEventArgs(string source, string synth, int ekrLink, DataRow provodRow, bool isKt, int depLink)
		{
			Source = source;
			Synth = synth;
			EkrLink = ekrLink;
			ProvodRow = provodRow;
			IsKt = isKt;
			DepLink = depLink;
		}
		public SearchAccountEventArgs(int account, int depLink, DataRow provodRow, DataRow analiticRow, bool isKt)
		{
			Account = account;
			ProvodRow = provodRow;
			AnaliticRow = analiticRow;
			IsKt = isKt;
			DepLink = depLink;
		}
		public int DepLink { get; set; }
		public int Account { get; set; }
		public string Source { get; set; }
		public string Synth { get; set; }
		public int EkrLink { get; set; }
		public DataRow ProvodRow { get; set; }
		public DataRow AnaliticRow { get; set; }
		public bool IsKt { get; set; }
	}
}
