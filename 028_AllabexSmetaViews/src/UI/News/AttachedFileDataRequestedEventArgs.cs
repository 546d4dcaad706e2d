using System;

namespace Allabex.Smeta.Views.UI.News
{
	/// <summary>
	/// Аргументы события запроса на выполнение действия с файлом, присоединенным к объекту (новости)
	/// </summary>
	public class AttachedFileDataRequestedEventArgs : EventArgs
	{
		/// <summary>
		/// Identifies the news item and its file; Action is an integer code for what to do with the
		/// file.
		/// </summary>
		public int NewsLink { get; set; }
		public int FileLink { get; set; }
		public int Action { get; set; }
	}
}
