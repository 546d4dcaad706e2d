/*
 * Supplies the tree content for the column-name picker. CreateProvider installs
 * ColumnNameProvider, which stops property enumeration at primitive, string and DateTime members
 * and chooses display names for data sources. FillContent rebuilds a node list from a source and
 * member, optionally appends a none node, and expands the first node.
 */
extern alias CoreBase;

using CYMENEX.Data.Browsing;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.Data.Browsing.Design {
	public class ColumnNameEditorPickManager: TreeViewPickManager {
		protected class ColumnNameProvider : PropertiesProvider {
			public override void GetListItemProperties(object dataSource, string dataMember, EventHandler<GetPropertiesEventArgs> action) {
				Type propertyType = ((CoreBase::CYMENEX.Data.Browsing.DataContextBase)DataContext).GetPropertyType(dataSource, dataMember);
				// A member typed as a primitive, string or DateTime reports an empty property list
				// rather than enumerating item properties. The callback is invoked before
				// returning, so GetItemProperties is skipped.
				if(propertyType != null && (propertyType.IsPrimitive || propertyType == typeof(string) || propertyType == typeof(DateTime))) { action(this, CreatePropertiesEventArgs(EmptyArray<IPropertyDescriptor>.Instance)); return; }
				GetItemProperties(dataSource, dataMember, action);
			}
			public override void GetDataSourceDisplayName(object dataSource, string dataMember, EventHandler<GetDataSourceDisplayNameEventArgs> callback) {
				// A null source with no data member is shown as "Null". Any given data member
				// takes the context's member display name before the base naming is used.
				if(dataSource == null && string.IsNullOrEmpty(dataMember)) { callback(this, new GetDataSourceDisplayNameEventArgs("Null")); return; }
				if(!string.IsNullOrEmpty(dataMember)) { string name = DataContext.GetDataMemberDisplayName(dataSource, dataMember); callback(this, new GetDataSourceDisplayNameEventArgs(name)); return; }
				base.GetDataSourceDisplayName(dataSource, dataMember, callback);
			}
		}
		protected override IPropertiesProvider CreateProvider() {
			return new ColumnNameProvider();
		}
		public void FillContent(IList nodes, object dataSource, string dataMember, bool addNoneNode) {
			// The list is cleared first, so calling this again replaces the nodes rather than
			// appending to them.
			nodes.Clear();
			FillNodes(dataSource, dataMember, nodes);
			// The none node is appended after all filled nodes and receives the list it is
			// joining.
			if(addNoneNode) nodes.Add(CreateNoneNode(nodes));
			// Only the first node is expanded, and nothing is expanded when filling produced no
			// nodes and no none node was requested.
			if(nodes.Count > 0) ((INode)nodes[0]).Expand(null);
		}

	}
}
