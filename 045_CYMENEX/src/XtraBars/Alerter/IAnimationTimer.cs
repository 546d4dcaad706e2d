/*
 * Disposable timer contract with an Elapsed event, Interval, Enabled flag and Start and Stop
 * calls.
 */
using System;
namespace CYMENEX.XtraBars.Alerter {
	public interface IAnimationTimer:IDisposable {
		event EventHandler Elapsed;
		bool Enabled { get; set; }
		int Interval { get; set; }
		void Start();
		void Stop();
	}
}
