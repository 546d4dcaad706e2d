/*
 * Contract for a disposable alert window that is shown for an owner at a location, or postponed
 * with PostponedArgs kept.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
namespace CYMENEX.XtraBars.Alerter {
	public interface IAlertWindow : IDisposable {
		void SetPosponed(IWin32Window owner, Point location);
		void ShowForm(IWin32Window owner, Point location);
		PostponedArgs PostponedArgs { get; }
		bool IsDisposed { get; }
	}
}
