/*
 * Keeps the binding settings for a flat data source (the source, the member names and the list of
 * grouping members) and reloads the data whenever one of them changes. Each setter calls
 * PropertyChanging on the items holder, stores the value and then runs UpdateData. UpdateData asks
 * the group controller to rebuild inside a BeginUpdate/EndUpdate pair on the holder's items. Edits
 * to GroupDataMembers start the same reload through the collection's change event.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System;
    using System.Collections.Generic;
    using CYMENEX.Data;
    using CYMENEX.TreeMap;
    using CYMENEX.TreeMap.Native;
    using CYMENEX.Utils;
    public class FlatDataAdapterBehavior<T> where T : IOwnedElement, IHierarchicalItem {
        readonly GroupDataMemberCollection groupDataMembers;
        readonly ISupportUpdateDataController groupController;
        readonly IItemsHolder<T> dataAdapter;
        string dataMember = string.Empty;
        string valueDataMember = string.Empty;
        string labelDataMember = string.Empty;

        public object DataSource {
            get { return groupController.DataSource; }
            set {
                // Compared by reference, since both sides are typed as object.
                if(groupController.DataSource != value) {
                    ApplyPropertyChanging();
                    groupController.DataSource = value;
                    UpdateData();
                }
            }
        }
        public string DataMember {
            get { return dataMember; }
            set {
                if(dataMember != value) {
                    ApplyPropertyChanging();
                    dataMember = value;
                    UpdateData();
                }
            }
        }
        public string ValueDataMember {
            get { return valueDataMember; }
            set {
                if(valueDataMember != value) {
                    ApplyPropertyChanging();
                    valueDataMember = value;
                    UpdateData();
                }
            }
        }
        public string LabelDataMember {
            get { return labelDataMember; }
            set {
                if(labelDataMember != value) {
                    ApplyPropertyChanging();
                    labelDataMember = value;
                    UpdateData();
                }
            }
        }
        public GroupDataMemberCollection GroupDataMembers { get { return groupDataMembers; } }
        public string GroupDataMembersSerializable {
            get { return groupDataMembers.ToString(); }
            set {
                // A null or empty string is ignored, and the current group members stay in place.
                if(!string.IsNullOrEmpty(value)) {
                    var col = new GroupDataMemberCollection(value);
                    groupDataMembers.Clear();
                    groupDataMembers.AddRange(col);
                }
            }
        }
        /// <summary>
        /// Plain auto-property: changing it neither notifies the holder nor reloads the data.
        /// </summary>
        public string ColorDataMember { get; set; }

        public FlatDataAdapterBehavior(IItemsHolder<T> dataAdapter, ISupportUpdateDataController groupController) {
            this.dataAdapter = dataAdapter;
            this.groupController = groupController;
            this.groupDataMembers = new GroupDataMemberCollection();
            groupDataMembers.CollectionChanged += GroupsCollectionChanged;
        }

        void ApplyPropertyChanging() {
            dataAdapter.PropertyChanging();
        }
        void GroupsCollectionChanged(object sender, CollectionChangedEventArgs<string> e) {
            UpdateData();
        }

        public int GetGroupIndex(object groupValue) {
            // Returns 0 when no grouping member is set; otherwise the controller finds the row
            // index for the value using only the first grouping member.
            if(GroupDataMembers.Count <= 0)
                return 0;
            return groupController.GetRowIndex(GroupDataMembers[0], groupValue);
        }
        
        public void UpdateData() {
            dataAdapter.Items.BeginUpdate();
            try {
                groupController.UpdateData();
            }
            finally {
                dataAdapter.Items.EndUpdate();
            }
        }
        /// <summary>
        /// Each member is assigned through its setter, so every value that differs triggers its own
        /// reload before the group list is replaced.
        /// </summary>
        public void Assign(FlatDataAdapterBehavior<T> behavior) {
            this.ColorDataMember = behavior.ColorDataMember;
            this.DataMember = behavior.DataMember;
            this.ValueDataMember = behavior.ValueDataMember;
            this.LabelDataMember = behavior.LabelDataMember;
            this.GroupDataMembers.Clear();
            this.GroupDataMembers.AddRange(behavior.GroupDataMembers);
        }
    }

    /// <summary>
    /// Bundle of the value, label, colour and children column infos, set only in the constructor.
    /// </summary>
    public class ColumnInfos {
        public DataColumnInfo ValueColumn { get; private set; }
        public DataColumnInfo LabelColumn { get; private set; }
        public DataColumnInfo ChildrenColumn { get; private set; }
        public DataColumnInfo ColorColumn { get; private set; }

        /// <summary>
        /// The constructor takes the colour column before the children column, unlike the order of
        /// the properties.
        /// </summary>
        public ColumnInfos(DataColumnInfo valueColumn, DataColumnInfo labelColumn, DataColumnInfo colorColumn, DataColumnInfo childrenColumn) {
            ValueColumn = valueColumn;
            LabelColumn = labelColumn;
            ChildrenColumn = childrenColumn;
            ColorColumn = colorColumn;
          }
    }
}
