using System;
using System.Xml.Serialization;

namespace P7ZipSharp
{	/// <summary>
	/// Supplies event details for the DisposableObject::Diposed event.
	/// </summary>
	public class DisposedEventArgs : EventArgs
	{	/// <summary>
		/// Gets whether the object is disposing.
		/// </summary>
		public bool Disposing { get; private set; }

		/// <summary>
		/// Intializes a new instance of the DisposedEventArgs class.
		/// </summary>
		/// <param name="disposing">true if the object is disposing; otherwise false.</param>
		public DisposedEventArgs(bool disposing)
		{	Disposing = disposing;
		}
	}

	/// <summary>
	/// Provides the functionality to implement the dispose pattern
	/// and allocation verification for serializable objects.
	/// </summary>
	[Serializable]
	public abstract class DisposableObject : IDisposable
	{
		[field: NonSerialized] public event EventHandler<DisposedEventArgs>? Disposed;

		[XmlIgnore] public bool IsDisposed { get; protected set; }

		private void FireDisposed(DisposedEventArgs e)
		{	Disposed?.Invoke(this, e);
		}

		protected virtual void CleanUpManagedResources()
		{
		}
		
		protected virtual void CleanUpNativeResources()
		{
		}

		/// <summary>
		/// Managed cleanup runs only from Dispose; native cleanup runs on both paths. The finally
		/// marks the object disposed even if cleanup throws, so a second call does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{	try
			{	if (!IsDisposed)
				{	if (disposing)
					{	CleanUpManagedResources();
					}
					CleanUpNativeResources();
					FireDisposed(new DisposedEventArgs(disposing));
				}
			}
			finally
			{	IsDisposed = true;
			}
		}

		public void Dispose()
		{	Dispose(true);
			// Cleanup is already done, so the finalizer need not run.
			GC.SuppressFinalize(this);
		}

		public void VerifyNotDisposed ()
		{	if (IsDisposed)
			{	throw new ObjectDisposedException(GetType().ToString());
			}
		}
	}
}
