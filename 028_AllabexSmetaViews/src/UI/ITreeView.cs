using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Allabex.Core.Tree;
using Allabex.Core.Views.Events;
using Allabex.Meta.Views;
using Allabex.Smeta.DomainObjects.Items;
using Allabex.Smeta.Views.Descriptors;

namespace Allabex.Smeta.Views.UI
{
    /// <summary>
    /// Интерфейс для визуального представления дерева.
    /// </summary>
    public interface ITreeView : IDocumentListView
    {
        /// <summary>
        /// Tree view; sub trees load on demand through LoadSubTree, and ServerSearch triggers a
        /// database search.
        /// </summary>
        event ViewEventHandler<ITreeView, LoadSubTreeEventArgs> LoadSubTree;
        event ViewEventHandler<ITreeView, ActivateNodeEventArgs> ActivateNode;
        event ViewEventHandler<ITreeView, ServerSearchEventArgs> ServerSearch;

        /// <summary>
        /// Показ результатов поиска
        /// </summary>
        void SearchCompleted(DataTable dataTable, string searchText);

        /// <summary>
        /// Builds the child nodes of parentLink and then activates linkToActivate, so that the node
        /// exists before it is activated.
        /// </summary>
        void BuildSubNodesAndActivateNode(string linkToActivate, int parentLink);


        /// <summary>
        /// Удалить ноды на большом словаре по линикам
        /// </summary>
        /// <param name="links">Список линков удаляемых нод</param>
        void RemoveNodes(List<string> links);

        /// <summary>
        /// Удалить ноды на большом словаре по линикам
        /// </summary>
        /// <param name="nodes">Удаляемые ноды</param>
        void RemoveNodes(List<INode<TreeItem>> nodes);

        /// <summary>
        /// Режим просмотра для подразделения: нет добавления счетов в подразделение    
        /// </summary>
        void ConfigureViewByParent(CompositeDictionaryInfo parentInfo);

        /// <summary>
        /// Активировать предыдущий узел на левой панели
        /// </summary>
        void ActivatePreviousNode();

        /// <summary>
        /// Признак является ли смета - сметой подразделения
        /// </summary>
        bool IsSubdiv();

        void SetRightObject(string title, string objectCode);

        void ActivateNodeByLink(string activeLink, string rightLink, bool isSelecting);

        /// <summary>
        /// showError controls whether a failed search is reported; activateRightLink also activates
        /// the right hand object.
        /// </summary>
        void RunSearchDB(string searchText, bool searchInThisTree, string rightObjectCode, bool isSelecting,
            bool showError, bool activateRightLink);

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        void ActivateNodeByPath(DataRow foundRow, bool isSelecting);

        /// <summary>
        /// FreezeView and UnFreezeView are meant to be called in pairs.
        /// </summary>
        void FreezeView();
        void UnFreezeView();
    }
}
