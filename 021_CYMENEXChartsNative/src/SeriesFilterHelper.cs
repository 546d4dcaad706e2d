/*
 * Provides filtering support for chart series data: column lists, per-column value lists and
 * bound-property trees, all built from an ISeriesDataAdapter's context, source, member, calculated
 * fields and criteria. SeriesFilterHelper hands its own criteria and column provider to the
 * ControlFilterHelper base, and the column list adds a ChartComplexPropertyDescriptor for each
 * dotted property the criteria refers to. GetValues tests rows against the criteria with the
 * requested column's part removed, so a column's value list follows the other active conditions.
 * GetDataProperties flattens nested complex properties into dotted paths at once.
 * ChartBoundProperty builds the same tree node by node on demand, with
 * ChartBoundPropertyCollection holding its top level. Both stop descending where a property
 * matches an ancestor by name and type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Data;
using CYMENEX.Data.Browsing;
using CYMENEX.Data.Filtering;
using CYMENEX.XtraEditors.Filtering;

namespace CYMENEX.Charts.Native {
    public class SeriesFilterHelper : ControlFilterHelper, IControlFilterColumnsProvider {
        /// <summary>
        /// Tests rows against a fixed criteria while reusing the outer helper's column descriptors.
        /// A null criteria leaves it disabled, and GetValues then accepts every row.
        /// </summary>
        class ValueFilterHelper : ControlFilterHelper {
            readonly SeriesFilterHelper seriesHelper;
            readonly CriteriaOperator criteria;
            public bool IsEnabled {
                get { return criteria != null; }
            }
            public ValueFilterHelper(SeriesFilterHelper seriesHelper, CriteriaOperator criteria) {
                this.seriesHelper = seriesHelper;
                this.criteria = criteria;
            }
            protected override IControlFilterColumnsProvider GetFilterColumnsProvider() {
                return seriesHelper;
            }
            protected override CriteriaOperator GetFilterCriteria() {
                return criteria;
            }
        }
        /// <summary>
        /// Collects every OperandProperty referenced anywhere in a criteria tree. Each Visit
        /// recurses through GetOperands, and the sets merge operands that compare equal.
        /// </summary>
        class OperandVisitor : IClientCriteriaVisitor<HashSet<OperandProperty>> {
            /// <summary>
            /// For example, an aggregate over Orders with a condition on Total yields both Orders
            /// and Total.
            /// </summary>
            HashSet<OperandProperty> IClientCriteriaVisitor<HashSet<OperandProperty>>.Visit(AggregateOperand theOperand) {
                HashSet<OperandProperty> result = new HashSet<OperandProperty>();
                result.Add(theOperand.CollectionProperty);
                result.UnionWith(GetOperands(theOperand.Condition));
                result.UnionWith(GetOperands(theOperand.AggregatedExpression));
                foreach(CriteriaOperator criteriaOperator in theOperand.CustomAggregateOperands)
                    result.UnionWith(GetOperands(criteriaOperator));
                return result;
            }
            HashSet<OperandProperty> IClientCriteriaVisitor<HashSet<OperandProperty>>.Visit(OperandProperty theOperand) {
                HashSet<OperandProperty> result = new HashSet<OperandProperty>();
                result.Add(theOperand);
                return result;
            }
            /// <summary>
            /// A join adds no collection property of its own, only the operands inside its parts.
            /// </summary>
            HashSet<OperandProperty> IClientCriteriaVisitor<HashSet<OperandProperty>>.Visit(JoinOperand theOperand) {
                HashSet<OperandProperty> result = new HashSet<OperandProperty>();
                result.UnionWith(GetOperands(theOperand.Condition));
                result.UnionWith(GetOperands(theOperand.AggregatedExpression));
                foreach(CriteriaOperator criteriaOperator in theOperand.CustomAggregateOperands)
                    result.UnionWith(GetOperands(criteriaOperator));
                return result;
            }
            HashSet<OperandProperty> ICriteriaVisitor<HashSet<OperandProperty>>.Visit(BetweenOperator theOperator) {
                HashSet<OperandProperty> result = new HashSet<OperandProperty>();
                result.UnionWith(GetOperands(theOperator.BeginExpression));
                result.UnionWith(GetOperands(theOperator.EndExpression));
                result.UnionWith(GetOperands(theOperator.TestExpression));
                return result;
            }
            HashSet<OperandProperty> ICriteriaVisitor<HashSet<OperandProperty>>.Visit(BinaryOperator theOperator) {
                HashSet<OperandProperty> result = new HashSet<OperandProperty>();
                result.UnionWith(GetOperands(theOperator.LeftOperand));
                result.UnionWith(GetOperands(theOperator.RightOperand));
                return result;
            }
            HashSet<OperandProperty> ICriteriaVisitor<HashSet<OperandProperty>>.Visit(UnaryOperator theOperator) {
                return new HashSet<OperandProperty>(GetOperands(theOperator.Operand));
            }
            HashSet<OperandProperty> ICriteriaVisitor<HashSet<OperandProperty>>.Visit(InOperator theOperator) {
                HashSet<OperandProperty> result = new HashSet<OperandProperty>();
                result.UnionWith(GetOperands(theOperator.LeftOperand));
                foreach(CriteriaOperator criteriaOperator in theOperator.Operands)
                    result.UnionWith(GetOperands(criteriaOperator));
                return result;
            }
            HashSet<OperandProperty> ICriteriaVisitor<HashSet<OperandProperty>>.Visit(GroupOperator theOperator) {
                HashSet<OperandProperty> result = new HashSet<OperandProperty>();
                foreach(CriteriaOperator criteriaOperator in theOperator.Operands)
                    result.UnionWith(GetOperands(criteriaOperator));
                return result;
            }
            /// <summary>
            /// Constants contribute no property references.
            /// </summary>
            HashSet<OperandProperty> ICriteriaVisitor<HashSet<OperandProperty>>.Visit(OperandValue theOperand) {
                return new HashSet<OperandProperty>();
            }
            HashSet<OperandProperty> ICriteriaVisitor<HashSet<OperandProperty>>.Visit(FunctionOperator theOperator) {
                HashSet<OperandProperty> result = new HashSet<OperandProperty>();
                foreach(CriteriaOperator criteriaOperator in theOperator.Operands)
                    result.UnionWith(GetOperands(criteriaOperator));
                return result;
            }
            /// <summary>
            /// Dispatches by runtime type to the matching Visit. Null operators and types not
            /// listed here give an empty set, so unknown nodes add nothing instead of failing.
            /// </summary>
            public IEnumerable<OperandProperty> GetOperands(CriteriaOperator criteriaOperator) {
                if(ReferenceEquals(criteriaOperator, null))
                    return new HashSet<OperandProperty>();
                if(criteriaOperator is AggregateOperand)
                    return ((IClientCriteriaVisitor<HashSet<OperandProperty>>)this).Visit((AggregateOperand)criteriaOperator);
                if(criteriaOperator is OperandProperty)
                    return ((IClientCriteriaVisitor<HashSet<OperandProperty>>)this).Visit((OperandProperty)criteriaOperator);
                if(criteriaOperator is JoinOperand)
                    return ((IClientCriteriaVisitor<HashSet<OperandProperty>>)this).Visit((JoinOperand)criteriaOperator);
                if(criteriaOperator is BetweenOperator)
                    return ((ICriteriaVisitor<HashSet<OperandProperty>>)this).Visit((BetweenOperator)criteriaOperator);
                if(criteriaOperator is BinaryOperator)
                    return ((ICriteriaVisitor<HashSet<OperandProperty>>)this).Visit((BinaryOperator)criteriaOperator);
                if(criteriaOperator is UnaryOperator)
                    return ((ICriteriaVisitor<HashSet<OperandProperty>>)this).Visit((UnaryOperator)criteriaOperator);
                if(criteriaOperator is InOperator)
                    return ((ICriteriaVisitor<HashSet<OperandProperty>>)this).Visit((InOperator)criteriaOperator);
                if(criteriaOperator is GroupOperator)
                    return ((ICriteriaVisitor<HashSet<OperandProperty>>)this).Visit((GroupOperator)criteriaOperator);
                if(criteriaOperator is OperandValue)
                    return ((ICriteriaVisitor<HashSet<OperandProperty>>)this).Visit((OperandValue)criteriaOperator);
                if(criteriaOperator is FunctionOperator)
                    return ((ICriteriaVisitor<HashSet<OperandProperty>>)this).Visit((FunctionOperator)criteriaOperator);
                return new HashSet<OperandProperty>();
            }
        }
        /// <summary>
        /// Every call reads the adapter's current source, member and criteria, so changes there are
        /// seen. The cached filtering list below is the only value kept between calls.
        /// </summary>
        readonly ISeriesDataAdapter dataAdapter;
        /// <summary>
        /// Filled once by EnsureFilteringUIDataProperties; nothing in this class rebuilds it
        /// afterwards.
        /// </summary>
        PropertyDescriptorCollection filteringUIDataProperties;
        /// <summary>
        /// Builds the columns the filter can resolve: the data member's item properties, plus one
        /// complex descriptor for each dotted property name that the criteria uses. Plain names get
        /// no extra entry.
        /// </summary>
        PropertyDescriptorCollection IControlFilterColumnsProvider.GetColumnDescriptors() {
            List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
            // Without a data source the result is an empty collection rather than null.
            if(dataAdapter.DataSource != null) {
                BindingEnvironment environment = new BindingEnvironment(dataAdapter.DataContext, dataAdapter.DataSource, dataAdapter.CalculatedFields);
                PropertyDescriptorCollection dataProperties = environment.GetItemProperties(dataAdapter.DataMember);
                foreach(PropertyDescriptor descriptor in dataProperties)
                    descriptors.Add(descriptor);
                OperandVisitor operandVisitor = new OperandVisitor();
                IEnumerable<OperandProperty> operands = operandVisitor.GetOperands(dataAdapter.Criteria);
                foreach(OperandProperty operand in operands) {
                    // The operand name is mapped against the data member first. Only names that
                    // still contain a dot need a path-walking descriptor.
                    string name = BindingHelperCore.ConvertToActualDataMember(dataAdapter.DataMember, operand.PropertyName);
                    if(name.Contains("."))
                        descriptors.Add(new ChartComplexPropertyDescriptor(environment, name));
                }
            }
            return new PropertyDescriptorCollection(descriptors.ToArray());
        }
        public PropertyDescriptorCollection FilteringUIDataProperties {
            get {
                EnsureFilteringUIDataProperties();
                return filteringUIDataProperties;
            }
        }
        /// <summary>
        /// True whenever the adapter has a criteria, even one that matches every row.
        /// </summary>
        public bool Enabled {
            get { return dataAdapter.Criteria != null; }
        }
        public SeriesFilterHelper(ISeriesDataAdapter dataAdapter) {
            this.dataAdapter = dataAdapter;
        }
        /// <summary>
        /// Recursively expands complex properties under dataMember into leaf descriptors with full
        /// dotted paths. For example, Address (complex) holding City under "Customer" gives
        /// "Customer.Address.City". A complex property whose name and type match an ancestor is
        /// emitted as a leaf instead of descended into, which ends the recursion.
        /// </summary>
        List<PropertyDescriptor> ConstructComplexProperties(List<PropertyDescriptor> parentProperties, BindingEnvironment environment, string dataMember) {
            List<PropertyDescriptor> result = new List<PropertyDescriptor>();
            PropertyDescriptorCollection containerProperties = environment.GetItemProperties(dataMember);
            foreach(PropertyDescriptor containerProperty in containerProperties) {
                string fullPath = dataMember + "." + containerProperty.Name;
                if (DataContext.IsComplexType(containerProperty.PropertyType) && IsUniqueProperty(parentProperties, containerProperty)) {
                    // Each branch gets its own copy of the ancestor list, so siblings do not see
                    // each other's entries.
                    List<PropertyDescriptor> newProperties = new List<PropertyDescriptor>(parentProperties.Count + 1);
                    newProperties.AddRange(parentProperties);
                    newProperties.Add(containerProperty);
                    result.AddRange(this.ConstructComplexProperties(newProperties, environment, fullPath));
                }
                else
                    result.Add(new ChartComplexPropertyDescriptor(environment, fullPath));
            }
            return result;
        }
        /// <summary>
        /// True when no ancestor on the path shares both name and type with the property.
        /// </summary>
        static bool IsUniqueProperty(List<PropertyDescriptor> parentProperties, PropertyDescriptor property) {
            foreach(PropertyDescriptor descriptor in parentProperties) {
                if(IsSameProperty(descriptor, property))
                    return false;
            }
            return true;
        }
        protected override CriteriaOperator GetFilterCriteria() {
            return dataAdapter.Criteria;
        }
        protected override IControlFilterColumnsProvider GetFilterColumnsProvider() {
            return this;
        }
        /// <summary>
        /// Call after the adapter's criteria change so that the base helper's fit predicate is
        /// reset.
        /// </summary>
        public void OnUpdateCriteria() {
            this.ResetFilterFitPredicate();
        }
        /// <summary>
        /// Returns false when there is no data source. Because the field then stays null, the next
        /// call tries again.
        /// </summary>
        public bool EnsureFilteringUIDataProperties() {
            if(filteringUIDataProperties == null)
                filteringUIDataProperties = GetDataProperties();
            return filteringUIDataProperties != null;
        }
        /// <summary>
        /// Splits the criteria by column and rejoins with And every part whose column key differs
        /// from propertyPath. For example, if the split gives parts for A and B and propertyPath is
        /// A, the result is an And group holding only B's part. Returns null when nothing remains.
        /// </summary>
        static CriteriaOperator GetOperatorWithoutProperty(CriteriaOperator criteria, string propertyPath) {
            List<CriteriaOperator> operators = new List<CriteriaOperator>();
            var criteriaAndAffinityByColumnName = CriteriaColumnAffinityResolver.SplitByColumnNames(criteria, null);
            foreach(var item in criteriaAndAffinityByColumnName.Item2.Keys) {
                if(item != propertyPath)
                    operators.Add(criteriaAndAffinityByColumnName.Item2[item]);
            }
            if(operators.Count > 0)
                return new GroupOperator(GroupOperatorType.And, operators);
            return null;
        }
        /// <summary>
        /// This is an iterator, so nothing runs, including creating the environment, until
        /// enumeration starts. The environment is disposed when enumeration ends or the enumerator
        /// is disposed.
        /// </summary>
        public IEnumerable<object> GetValues(string propertyPath) {
            if(dataAdapter.DataSource != null) {
                using(BindingEnvironment environment = new BindingEnvironment(dataAdapter.DataContext, dataAdapter.DataSource, dataAdapter.CalculatedFields)) {
                    CriteriaOperator testOperator = GetOperatorWithoutProperty(dataAdapter.Criteria, propertyPath);
                    ValueFilterHelper helper = new ValueFilterHelper(this, testOperator);
                    DataBrowser browser = BindingHelperCore.CreateListBrowser(environment, propertyPath);
                    ListBrowser listBrowser = browser as ListBrowser;
                    if(listBrowser != null) {
                        // Rows are chosen by moving listBrowser's Position, but the yielded value
                        // is read from this browser for propertyPath.
                        browser = environment.GetDataBrowser(propertyPath, true);
                        if(listBrowser.Count > 0) {
                            for(int i = 0; i < listBrowser.Count; i++) {
                                listBrowser.Position = i;
                                // With no remaining criteria every row's value is yielded.
                                // Repeated values are yielded as often as they occur.
                                if(!helper.IsEnabled || helper.IsFit(listBrowser.Current))
                                    yield return browser.Current;
                            }
                        }
                    }
                    else
                        yield return browser.Current;
                }
            }
        }
        /// <summary>
        /// Keeps top-level simple properties as they are and expands complex ones into dotted leaf
        /// descriptors. Unlike GetColumnDescriptors, it returns null without a data source.
        /// </summary>
        public PropertyDescriptorCollection GetDataProperties() {
            PropertyDescriptorCollection descriptors = null;
            if(dataAdapter.DataSource != null) {
                using(BindingEnvironment environment = new BindingEnvironment(dataAdapter.DataContext, dataAdapter.DataSource, dataAdapter.CalculatedFields)) {
                    List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
                    PropertyDescriptorCollection containerProperties = environment.GetItemProperties(dataAdapter.DataMember);
                    foreach(PropertyDescriptor containerProperty in containerProperties) {
                        if (DataContext.IsComplexType(containerProperty.PropertyType)) {
                            // The top level is joined with ConvertToActualDataMember, while deeper
                            // levels in ConstructComplexProperties append "." plus the name
                            // directly.
                            string fullPath = BindingHelperCore.ConvertToActualDataMember(dataAdapter.DataMember, containerProperty.Name);
                            List<PropertyDescriptor> newProperties = new List<PropertyDescriptor> { containerProperty };
                            properties.AddRange(this.ConstructComplexProperties(newProperties, environment, fullPath));
                        }
                        else
                            properties.Add(containerProperty);
                    }
                    descriptors = new PropertyDescriptorCollection(properties.ToArray());
                }
            }
            return descriptors;
        }
        public ChartBoundPropertyCollection GetBoundProperties() {
            return dataAdapter.DataSource != null ? new ChartBoundPropertyCollection(dataAdapter) : null;
        }
        /// <summary>
        /// Both name and type must match, so a same-named property of another type counts as
        /// distinct.
        /// </summary>
        public static bool IsSameProperty(PropertyDescriptor parentProperty, PropertyDescriptor property) {
            return parentProperty.Name == property.Name && parentProperty.PropertyType == property.PropertyType;
        }
    }
    /// <summary>
    /// A node in the bound-property tree. Complex-typed nodes start with an empty children list
    /// that is filled on first read. Other nodes keep children null, so they report no children and
    /// are selectable.
    /// </summary>
    public class ChartBoundProperty : IBoundProperty, ITreeSelectableItem {
        readonly string displayName;
        readonly PropertyDescriptor property;
        readonly ChartBoundProperty parent;
        readonly ISeriesDataAdapter dataAdapter;
        /// <summary>
        /// Walks up from property through Parent and returns false as soon as any node on that
        /// chain matches childProperty.
        /// </summary>
        private static bool IsUniqueProperty(ChartBoundProperty property, PropertyDescriptor childProperty) {
            if(property != null) {
                if(SeriesFilterHelper.IsSameProperty(property.PropertyDescriptor, childProperty))
                    return false;
                return IsUniqueProperty(property.Parent, childProperty);
            }
            return true;
        }
        /// <summary>
        /// Returns the display name of prefix.member with the prefix's display part and its dot cut
        /// off by length. For example, if the full display is "Orders.Ship City" and the prefix
        /// display is "Orders" (6 characters), the result is "Ship City". When the full name is not
        /// longer than the prefix plus one, it is returned unchanged.
        /// </summary>
        internal static string GetDisplayName(BindingEnvironment environment, string prefixMember, string member) {
            string fullMember = environment.GetDataMemberDisplayName(prefixMember + "." + member);
            string childDataMember = environment.GetDataMemberDisplayName(prefixMember);
            if(!string.IsNullOrEmpty(fullMember) && !string.IsNullOrEmpty(childDataMember) && fullMember.Length > childDataMember.Length +1)
                fullMember = fullMember.Substring(childDataMember.Length+1, fullMember.Length - (childDataMember.Length+1));
            return fullMember;
        }
        ChartBoundProperty Parent { get { return parent; } }
        PropertyDescriptor PropertyDescriptor { get { return property; } }
        /// <summary>
        /// Null marks a leaf, while an empty list marks children not loaded yet.
        /// </summary>
        readonly List<ChartBoundProperty> children = null;
        public ChartBoundProperty(ISeriesDataAdapter dataAdapter, ChartBoundProperty parent, PropertyDescriptor property, string displayName) {
            this.property = property;
            this.parent = parent;
            this.displayName = displayName;
            // Only complex nodes keep the adapter. GetFullName on a root leaf node therefore gives
            // just the property name, without the data member.
            if (DataContext.IsComplexType(property.PropertyType)) {
                this.dataAdapter = dataAdapter;
                children = new List<ChartBoundProperty>();
            }
        }
        public List<ChartBoundProperty> ChildrenForTest { get { return children; } }
        #region IBaseProperty implementation
        bool IBoundProperty.HasChildren {
            get { return children != null; }
        }
        bool IBoundProperty.IsAggregate {
            get { return false; }
        }
        bool IBoundProperty.IsList {
            get { return false; }
        }
        string IBoundProperty.Name {
            get { return property.Name; }
        }
        string IBoundProperty.DisplayName {
            get { return string.IsNullOrEmpty(displayName) ? property.DisplayName : displayName; }
        }
        List<IBoundProperty> IBoundProperty.Children {
            get {
                // Loads on first read. A complex type with no unique child properties stays empty
                // and is queried again on each read.
                if(children != null && children.Count == 0)
                    InitChildren();
                // A new list is built on every read, so callers cannot change the node's own
                // children.
                List<IBoundProperty> listProperty = new List<IBoundProperty>();
                foreach(var item in children)
                    listProperty.Add(item);
                return listProperty;
            }
        }
        IBoundProperty IBoundProperty.Parent {
            get { return Parent; }
        }
        Type IBoundProperty.Type {
            get { return property.PropertyType; }
        }
        #endregion
        #region ITreeSelectableItem implementation
        ITreeSelectableItem ITreeSelectableItem.Parent {
            get { return Parent; }
        }
        List<ITreeSelectableItem> ITreeSelectableItem.Children {
            get {
                if(children != null && children.Count == 0)
                    InitChildren();
                List<ITreeSelectableItem> listProperty = new List<ITreeSelectableItem>();
                foreach(var item in children)
                    listProperty.Add(item);
                return listProperty;
            }
        }
        bool ITreeSelectableItem.AllowSelect {
            // Only leaves can be selected; complex nodes serve as branches.
            get { return !((IBoundProperty)this).HasChildren; }
        }
        string ITreeSelectableItem.Text {
            get { return ((IBoundProperty)this).DisplayName; }
        }
        #endregion
        /// <summary>
        /// Queries the item properties under this node's full dotted path and adds a child for each
        /// property that matches neither this node nor any of its ancestors. Each child gets this
        /// node as its parent and receives the adapter.
        /// </summary>
        void InitChildren() {
            string thisFullDataMember = GetFullName();
            using (var createdEnvironment = new BindingEnvironment(dataAdapter.DataContext, dataAdapter.DataSource, dataAdapter.CalculatedFields, false)) {
                PropertyDescriptorCollection containerProperties = createdEnvironment.GetItemProperties(thisFullDataMember);
                foreach (PropertyDescriptor descriptor in containerProperties) {
                    if (IsUniqueProperty(this, descriptor)) {
                        string displayMemberName = GetDisplayName(createdEnvironment, thisFullDataMember, descriptor.Name);
                        children.Add(new ChartBoundProperty(dataAdapter, this, descriptor, displayMemberName));
                    }
                }
            }
        }
        /// <summary>
        /// For example, "Order" under "Customer" gives "Customer.Order". The data member of the
        /// root collection, when set, comes first.
        /// </summary>
        protected string GetFullName() {
            string fullName = string.Empty;
            if(Parent != null)
                fullName = Parent.GetFullName();
            else if(dataAdapter != null)
                fullName = dataAdapter.DataMember;
            // The dot is added only when there is a prefix, so an empty data member gives just the
            // property name.
            if(!String.IsNullOrEmpty(fullName))
                fullName += ".";
            fullName += property.Name;
            return fullName;
        }
    }
    /// <summary>
    /// The top level of the bound-property tree: one node per item property of the adapter's data
    /// member, each named relative to that member. Deeper levels come from each node's Children.
    /// </summary>
    public class ChartBoundPropertyCollection : List<IBoundProperty>, IBoundPropertyCollection {
        public ChartBoundPropertyCollection(ISeriesDataAdapter dataAdapter) {
			using (BindingEnvironment environment = new BindingEnvironment(dataAdapter.DataContext, dataAdapter.DataSource, dataAdapter.CalculatedFields, false)) {
				PropertyDescriptorCollection properties = environment.GetItemProperties(dataAdapter.DataMember);
				if (properties != null) {
					foreach (PropertyDescriptor descriptor in properties) {
						string displayMemberName = ChartBoundProperty.GetDisplayName(environment, dataAdapter.DataMember, descriptor.Name);
						Add(new ChartBoundProperty(dataAdapter, null, descriptor, displayMemberName));
					}
				}
			}
		}
        #region IBoundPropertyCollection implementation
        IBoundProperty IBoundPropertyCollection.this[string fieldName] {
            get {
                // Linear search by Name over the top level only, returning the first match or
                // null.
                foreach(IBoundProperty property in this) {
                    if (property.Name == fieldName)
                        return property;
                }
                return null;
            }
        }
        IBoundProperty IBoundPropertyCollection.this[int index] {
            get { return this[index]; }
        }
        int IBoundPropertyCollection.Count {
            get { return base.Count; }
        }
        void IBoundPropertyCollection.Add(IBoundProperty property) {
            Add(property);
        }
        void IBoundPropertyCollection.Clear() {
            Clear();
        }
        IBoundPropertyCollection IBoundPropertyCollection.CreateChildrenProperties(IBoundProperty listProperty) {
            // Child collections are never created here; nesting comes from
            // ChartBoundProperty.Children.
            return null;
        }
        string IBoundPropertyCollection.GetDisplayPropertyName(OperandProperty property, string fullPath) {
            // The full path is shown unchanged as the display name.
            return fullPath;
        }
        string IBoundPropertyCollection.GetValueScreenText(OperandProperty property, object value) {
            // A null value shows as an empty string.
            return value != null ? value.ToString() : string.Empty;
        }
        #endregion
    }
}
