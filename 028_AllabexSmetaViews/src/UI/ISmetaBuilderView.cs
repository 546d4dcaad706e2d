/*
 * View contract for a build screen. It raises a Build request with DiffEventArgs and asks for
 * server folders, object lists and editor labels. It is given back trees, bound server lists,
 * label data and a success message.
 */
using System.Collections.Generic;
using System.Data;
using Allabex.Budget.Views.Descriptors;
using Allabex.Core.Tree;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Services;
using Allabex.Smeta.DomainObjects;
using Allabex.Smeta.Views.Descriptors;
using Allabex.Smeta.Common.Services;
using Allabex.Core.DomainObjects.Nodes;

#pragma warning disable 1591

namespace Allabex.Smeta.Views.UI
{
    public interface ISmetaBuilderView : IView
    {
        event ViewEventHandler<ISmetaBuilderView, DiffEventArgs> Build;

        event ViewEventHandler<ISmetaBuilderView, ServerFoldersArgs> ServerFolders;

        event ViewEventHandler<ISmetaBuilderView, ServerObjectsListArgs> ServerObjectsList;

        /// <summary>
        /// Uses ServerFoldersArgs, the same argument type as ServerFolders.
        /// </summary>
        event ViewEventHandler<ISmetaBuilderView, ServerFoldersArgs> ObjectEditorLabels;

        /// <summary>
        /// toFrom and isFrom in ObjectEditorLabelsSelect tell the view which side the data belongs
        /// to.
        /// </summary>
        void TreeSelect(ITree<INavigationItem> tree, bool toFrom);

        void ShowSuccessMessage(string pathToResultScipts, BuildServerInfo info);

        void BindServerList(DataSet dataSet, ServerObjectType serverObjectType);

        /// <summary>
        /// Returns a list of file names taken from the view for the given build information.
        /// </summary>
        List<string> GetAllowedNonExistFiles(BuildServerInfo info);

        void ObjectEditorLabelsSelect(DataSet data, bool isFrom);
    }

}
