/*
 * Captures a delegate together with its arguments so that the call can be run later, timed and
 * compared with other captured calls. Store picks a subclass by argument count (none, one or two),
 * and each subclass keeps its delegate and arguments. RunAction wraps the subclass's RunActionCore
 * in a Stopwatch.
 */
using System;
using System.Diagnostics;

namespace CYMENEX.XtraScheduler.Internal {
	abstract class ActionStorage {
		public static ActionStorage Store(Action action) {
			return new VoidActionStorage(action);
		}
		public static ActionStorage Store<T>(Action<T> action, T arg) {
			return new Arg1ActionStorage<T>(action, arg);
		}
		public static ActionStorage Store<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2) {
			return new Arg2ActionStorage<T1, T2>(action, arg1, arg2);
		}
		protected abstract Delegate ActionDelegate { get; }
		/// <summary>
		/// Only the delegate's MethodInfo is compared. Two storages of the same method count as
		/// equal even when their target instances or stored arguments differ.
		/// </summary>
		public virtual bool ActionEquals(Delegate action) {
			return object.Equals(ActionDelegate.Method, action.Method);
		}
		public virtual bool ActionEquals(ActionStorage storage) {
			return object.Equals(ActionDelegate.Method, storage.ActionDelegate.Method);
		}
		/// <summary>
		/// Returns the elapsed time in milliseconds. If the action throws, the exception propagates
		/// and no time is returned.
		/// </summary>
		public double RunAction() {
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			RunActionCore();
			stopwatch.Stop();
			return stopwatch.Elapsed.TotalMilliseconds;
		}
		protected abstract void RunActionCore();
	}
	class VoidActionStorage : ActionStorage {
		Action action;
		public VoidActionStorage(Action action) {
			this.action = action;
		}
		protected override Delegate ActionDelegate { get { return action; } }
		protected override void RunActionCore() {
			action();
		}
	}
	class Arg1ActionStorage<T> : ActionStorage {
		Action<T> action;
		public Arg1ActionStorage(Action<T> action, T arg) {
			this.action = action;
			this.Arg = arg;
		}
		/// <summary>
		/// Arg is settable, so the stored argument can be replaced before RunAction uses it.
		/// </summary>
		public T Arg { get; set; }
		protected override Delegate ActionDelegate { get { return action; } }
		protected override void RunActionCore() {
			action(Arg);
		}
	}
	class Arg2ActionStorage<T1, T2> : ActionStorage {
		Action<T1, T2> action;
		public Arg2ActionStorage(Action<T1, T2> action, T1 arg1, T2 arg2) {
			this.action = action;
			this.Arg1 = arg1;
			this.Arg2 = arg2;
		}
		public T1 Arg1 { get; set; }
		public T2 Arg2 { get; set; }
		protected override Delegate ActionDelegate { get { return action; } }
		protected override void RunActionCore() {
			action(Arg1, Arg2);
		}
	}
}
