/*
 * Event data whose five constructor values, Link, LinkKt, IsKt, LinkProvod and CopyAnalytic, have
 * private setters and stay fixed. LinkOper and LinkDep are publicly settable and stay 0 until the
 * raiser assigns them.
 */
using System;
using System.Diagnostics;

namespace Allabex.Smeta.Views.UI
{
	[Serializable]
	public class LoadAnalyticsEventArgs : EventArgs
	{
		[DebuggerStepThrough]
		public LoadAnalyticsEventArgs(int link, int linkKt, bool isKt, int linkProvod, bool copyAnalytic)
		{
			Link = link;
			LinkKt = linkKt;
			IsKt = isKt;
			LinkProvod = linkProvod;
			CopyAnalytic = copyAnalytic;
		}

		public bool CopyAnalytic
		{
			get;
			private set;
		}
		public int Link
		{
			get;
			private set;
		}
		public int LinkKt
		{
			get;
			private set;
		}
		public bool IsKt
		{
			get;
			private set;
		}
		public int LinkProvod
		{
			get;
			private set;
		}
		public int LinkOper
		{
			get;
			set;
		}
		public int LinkDep
		{
			get;
			set;
		}
	}
}
