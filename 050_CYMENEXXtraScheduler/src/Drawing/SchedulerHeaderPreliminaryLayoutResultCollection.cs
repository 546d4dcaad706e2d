/*
 * Holds preliminary header layout results as a plain generic list that adds no members of its own,
 * so ordering, indexing and duplicates behave exactly as in List.
 */
#region Using Directives
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Diagnostics;
using ComponentModel = System.ComponentModel;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Internal;

#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHeaderPreliminaryLayoutResultCollection : List<SchedulerHeaderPreliminaryLayoutResult> {
	}
}
