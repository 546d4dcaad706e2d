/*
 * View contract for merging dictionaries. The view raises events asking its presenter to load,
 * compare, join or merge records, change a dependency link, delete the document or run a macro.
 * The presenter answers through the two LoadDictionary overloads, LoadedDictionary and
 * CompleteCompare.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using Allabex.Core.Logging;
using Allabex.Core.Utils;
using Allabex.Core.Views.Events; 
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Data;
using Allabex.Meta.Views.Descriptors;
using Allabex.Meta.Views.Objects;
using Allabex.Meta.Views.Services;
using Allabex.Smeta.Common;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Smeta.DomainObjects.EventArgs;
using Allabex.Smeta.Views.UI.Abstract;
using Allabex.Meta.Views.UI.Abstract;
using Allabex.Smeta.DomainObjects.Services;

namespace Allabex.Smeta.Views.UI
{
    public interface IDictionMergeView : IView
    {
        /// <summary>
        /// This overload takes mode, object code, two dependency links and a link, plus a flag for
        /// clearing the main dependent dictionary; the overload below takes only a link and a side.
        /// </summary>
        void LoadDictionary(string mode, string objCode, string depLink, string depLink2, string link, bool clearMainDepDict);

        void LoadedDictionary(DictionMergeEventArgs args);

        /// <summary>
        /// onlyCompare tells the view whether the finished run was a comparison alone.
        /// </summary>
        void CompleteCompare(bool onlyCompare);

        event ViewEventHandler<IDictionMergeView, DictionMergeEventArgs> LoadDiction;

        event ViewEventHandler<IDictionMergeView, DictionMergeEventArgs> StartCompare;

        event ViewEventHandler<IDictionMergeView, DictionMergeEventArgs> StartJoin;

        event ViewEventHandler<IDictionMergeView, DictionMergeEventArgs> ChangeDepLink;

        /// <summary>
        /// The only event carrying MergeRecordsEventArgs; the load, compare, join and link events
        /// share DictionMergeEventArgs.
        /// </summary>
        event ViewEventHandler<IDictionMergeView, MergeRecordsEventArgs> MergeRecordsEH;

        event ViewEventHandler<IDictionMergeView, EventArgs> DeleteDocument;

        event ViewEventHandler<IDictionMergeView, ExecuteMacroEventArgs> ExecuteMacro;

        /// <summary>
        /// Picks a main link as a string from a table, using a close code, the checked links and a
        /// document schema.
        /// </summary>
        string GetMainLink(DataTable dataTable, string closeCode, List<string> checkedLinks, DocumentSchemaOutcome2 documentSchemaDict);

        void LoadDictionary(string link, bool isLeftDict);
    }
}
