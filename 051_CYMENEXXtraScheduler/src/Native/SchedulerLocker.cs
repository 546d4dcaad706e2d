/*
 * Tracks a nesting counter that serves as a flag: Lock increments it, Unlock decrements it but
 * never below zero, and IsLocked is true while it is above zero. The DoLockedAction overloads hold
 * the flag around a call and release it in finally, so an exception cannot leave it set.
 * DoIfNotLocked runs a call only while the flag is clear, and DoLockedActionIfNotLocked combines
 * both so that nested calls are skipped. It neither blocks nor synchronizes threads.
 */
namespace CYMENEX.XtraScheduler.Native {
	#region SchedulerLocker
	using System;
	public class SchedulerLocker : IDisposable {
		int lockCount;
		public bool IsLocked { get { return lockCount > 0; } }
		/// <summary>
		/// Returning this allows using (locker.Lock()) { ... }, because Dispose calls Unlock. Two
		/// Lock calls need two Unlock calls: after Lock, Lock, Unlock the count is 1 and IsLocked
		/// is still true.
		/// </summary>
		public SchedulerLocker Lock() {
			this.lockCount++;
			return this;
		}
		public void Unlock() {
			if (IsLocked)
				this.lockCount--;
		}
		public void DoLockedAction(Action action) {
			Lock();
			try {
				action();
			}
			finally {
				Unlock();
			}
		}
		public void DoLockedAction<TArg>(Action<TArg> action, TArg arg) {
			Lock();
			try {
				action(arg);
			}
			finally {
				Unlock();
			}
		}
		public void DoLockedAction<TArg1, TArg2>(Action<TArg1, TArg2> action, TArg1 arg1, TArg2 arg2) {
			Lock();
			try {
				action(arg1, arg2);
			}
			finally {
				Unlock();
			}
		}
		public void DoLockedAction<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> action, TArg1 arg1, TArg2 arg2, TArg3 arg3) {
			Lock();
			try {
				action(arg1, arg2, arg3);
			}
			finally {
				Unlock();
			}
		}
		public void DoIfNotLocked(Action action) {
			if (!IsLocked)
				action();
		}
		public void DoIfNotLocked<TArg>(Action<TArg> action, TArg arg) {
			if (!IsLocked)
				action(arg);
		}
		public void DoIfNotLocked<TArg1, TArg2>(Action<TArg1, TArg2> action, TArg1 arg1, TArg2 arg2) {
			if (!IsLocked)
				action(arg1, arg2);
		}
		public void DoIfNotLocked<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> action, TArg1 arg1, TArg2 arg2, TArg3 arg3) {
			if (!IsLocked)
				action(arg1, arg2, arg3);
		}
		public void DoLockedActionIfNotLocked(Action action) {
			if (IsLocked)
				return;
			Lock();
			try {
				action();
			}
			finally {
				Unlock();
			}
		}
		public void DoLockedActionIfNotLocked<TArg>(Action<TArg> action, TArg arg) {
			if (IsLocked)
				return;
			Lock();
			try {
				action(arg);
			}
			finally {
				Unlock();
			}
		}
		public void DoLockedActionIfNotLocked<TArg1, TArg2>(Action<TArg1, TArg2> action, TArg1 arg1, TArg2 arg2) {
			if (IsLocked)
				return;
			Lock();
			try {
				action(arg1, arg2);
			}
			finally {
				Unlock();
			}
		}
		public void DoLockedActionIfNotLocked<TArg1, TArg2, TArg3>(Action<TArg1, TArg2, TArg3> action, TArg1 arg1, TArg2 arg2, TArg3 arg3) {
			if (IsLocked)
				return;
			Lock();
			try {
				action(arg1, arg2, arg3);
			}
			finally {
				Unlock();
			}
		}
		void IDisposable.Dispose() {
			Unlock();
		}
		/// <summary>
		/// Lets a locker be tested directly in a condition, as in if (locker).
		/// </summary>
		public static implicit operator bool(SchedulerLocker locker) {
			return locker.IsLocked;
		}
	}
	#endregion
}
