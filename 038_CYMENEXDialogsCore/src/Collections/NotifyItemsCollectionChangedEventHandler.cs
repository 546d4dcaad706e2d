namespace CYMENEX.Dialogs.Core.Collections
{
	/// <summary>
	/// Represents the method that will handle a collection changed event when an item added, removed or chaned.
	/// </summary>
	/// <param name="sender">Source of the event</param>
	/// <param name="args">A <see cref="NotifyItemsCollectionChangedEventArgs{T}"/> that contains the event data.</param>
	public delegate void NotifyItemsCollectionChangedEventHandler<T>(object sender, NotifyItemsCollectionChangedEventArgs<T> args);
}
