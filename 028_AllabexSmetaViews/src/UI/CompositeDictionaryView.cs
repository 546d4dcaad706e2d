using Allabex.Budget.Views.Services;
using Allabex.Core.Logging;
using Allabex.Core.Utils;
using Allabex.Core.Utils.Extensions;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Data;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.Presenters;
using Allabex.Core.Views.Service;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Meta.DomainModels;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Data;
using Allabex.Meta.Views.Descriptors;
using Allabex.Meta.Views.Objects;
using Allabex.Meta.Views.Services;
using Allabex.Smeta.Common;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Smeta.DomainObjects.EventArgs;
using Allabex.Smeta.DomainObjects.Outcomes;
using Allabex.Smeta.Services;
using Allabex.Smeta.Views.Descriptors;
using Allabex.Smeta.Views.Events;
using Allabex.Smeta.Views.Services;
using Allabex.Smeta.Views.UI.Abstract;
using Allabex.Meta.Views.UI.Abstract;

#pragma warning disable 1591

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Composite directory screen; AllLoaded is called once every requested directory has been
    /// loaded.
    /// </summary>
    public interface ICompositeDictionaryView : IBaseDocumentEditView, IDocumentView, IView, IToolbarHostView
    {
        event ViewEventHandler<ICompositeDictionaryView, LoadDictionariesEventArgs> LoadDictionaries;

        void AllLoaded();

        bool IsRightPartCollapsed { get; set; }
    }

    /// <summary>
    /// The values are plain sequential codes from 1 to 4, not combinable flags.
    /// </summary>
    public enum CompositeDictMode
    {
        /// <summary>
        /// Догружать значения справочников с клиентским фильтром
        /// </summary>
        ClientFilter = 0x1,
        /// <summary>
        /// Догружать значения из таблиц без фильтра после завершения фильтрации с клиентским фильтром сервером
        /// </summary>
        ServerFilter = 0x2,
        /// <summary>
        /// Догружать первые N записей из таблиц "как есть"
        /// </summary>
        ObjectsLoad = 0x3,
        /// <summary>
        /// Догружать первые N записей из таблиц с фильтром для редактирования
        /// </summary>
        ObjectsLoadForEdit = 0x4
    }
}
