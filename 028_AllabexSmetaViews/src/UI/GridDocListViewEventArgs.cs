/*
 * Has no constructor, so all five properties start as 0 or null until assigned; ParamValues uses
 * the project's serializable string dictionary.
 */
namespace Allabex.Smeta.Views.UI
{
    using Allabex.Core.Collections;
    using System;

    [Serializable]
    public class GridDocListViewEventArgs : EventArgs
    {
        public int LinkDoc { get; set; }

        public string ApCode { get; set; }

        public int DicLink { get; set; }

        public string Title { get; set; }

        public SerializableStringDictionary ParamValues { get; set; }
    }
}
