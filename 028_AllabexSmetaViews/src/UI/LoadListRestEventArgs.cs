/*
 * Date and Journal are fixed by the constructor, while DocLink stays settable and is 0 until a
 * caller assigns it.
 */
namespace Allabex.Smeta.Views.UI
{
    using System;

    [Serializable]
    public class LoadListRestEventArgs : EventArgs
    {
        public LoadListRestEventArgs(DateTime date, int journal)
        {
            this.Date = date;
            this.Journal = journal;
        }

        public DateTime Date { get; private set; }

        public int Journal { get; private set; }

        public int DocLink { get; set; }
    }
}
