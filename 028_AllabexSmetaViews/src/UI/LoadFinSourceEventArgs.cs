/*
 * Holds ten integer links, four debit and credit pairs plus HozLink and DepLink, and a CSource
 * string; every property is publicly settable and starts at 0 or null.
 */
namespace Allabex.Smeta.Views.UI
{
    using System;

    public class LoadFinSourceEventArgs : EventArgs
    {
        public int HozLink { get; set; }

        public int DebitLink { get; set; }

        public int CreditLink { get; set; }

        public int DebitCorrLink { get; set; }

        public int CreditCorrLink { get; set; }

        public int DebitEkr { get; set; }

        public int CreditEkr { get; set; }

        public int DebitKbk { get; set; }

        public int CreditKbk { get; set; }

        public string CSource { get; set; }

        public int DepLink { get; set; }
    }
}
