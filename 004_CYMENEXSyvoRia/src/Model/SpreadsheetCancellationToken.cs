/*
 * Keeps a CancellationTokenSource together with a saved ICancellationTokenProvider in one object.
 */
using CYMENEX.Office.Services;
using System.Threading;
namespace CYMENEX.SyvoRia.Model {
	public class SpreadsheetCancellationToken {
		public ICancellationTokenProvider SavedProvider { get; set; }
		public CancellationTokenSource Source { get; set; }
	}
}
