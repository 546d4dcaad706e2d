namespace CYMENEX.Utils.Filtering {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// <para>Provides data for the <see cref="FilteringUIControl.FieldRetrieving"/> event.</para>
	/// <para>This is a descendant of the <see cref="CancelEventArgs"/> class.</para>
	/// </summary>
	public class FilteringUIFieldRetrievingEventArgs : CancelEventArgs {
		/// <summary>
		/// Takes a snapshot of the binding info. PropertyName, PropertyType and GroupName do not
		/// follow later changes to bindingInfo.
		/// </summary>
		internal FilteringUIFieldRetrievingEventArgs(ElementBindingInfo bindingInfo) {
			PropertyName = bindingInfo.DataMember;
			PropertyType = bindingInfo.PropertyType;
			GroupName = bindingInfo.GroupName;
			DataSourceNullValue = bindingInfo.DataSourceNullValue;
			DataSourceUpdateMode = bindingInfo.DataSourceUpdateMode;
		}
		/// <summary>
		/// Only the two settable values are written back. Cancel is inherited from CancelEventArgs
		/// and is not applied here, so the caller has to read it separately.
		/// </summary>
		internal void Apply(ElementBindingInfo bindingInfo) {
			bindingInfo.DataSourceNullValue = DataSourceNullValue;
			bindingInfo.DataSourceUpdateMode = DataSourceUpdateMode;
		} 

		/// <summary>
		/// <para>Gets the name of the property whose display name is to be retrieved.</para>
		/// </summary>
		public string PropertyName { get; private set; }
		/// <summary>
		/// <para>Gets the type of the property whose display name is to be retrieved.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public Type PropertyType { get; private set; }

		/// <summary>
		/// <para>Gets the name of a group the processed property belongs to. When a property does not belong to any group, this property's value is Empty.</para>
		/// </summary>
		public string GroupName { get; private set; }

		/// <summary>
		/// <para>Gets or sets the value which is used instead of null (Nothing in VB) when a column value is retrieved from a data source.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public object DataSourceNullValue { get; set; }

		/// <summary>
		/// <para>Gets or sets one of the <see cref="DataSourceUpdateMode"/> enumeration members that specifies when validation and change notification of the data source takes place.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public DataSourceUpdateMode DataSourceUpdateMode { get; set; }
	}

	/// <summary>
	/// <para>Provides data for the <see cref="FilteringUIControl.FieldRetrieved"/> event.</para>
	/// <para>This is a descendant of the <see cref="EventArgs"/> class.</para>
	/// </summary>
	public class FilteringUIFieldRetrievedEventArgs : EventArgs {
		/// <summary>
		/// Unlike the retrieving arguments, nothing here is a snapshot. Every property reads
		/// through the wrapper each time it is accessed.
		/// </summary>
		readonly IEditorGeneratorItemWrapper wrapper;

		/// <summary>
		/// The editor-kind flags test PropertyType by assignability, so they are not exclusive. A
		/// type implementing several of these interfaces sets several flags, and a null
		/// PropertyType makes every flag false.
		/// </summary>
		internal FilteringUIFieldRetrievedEventArgs(IEditorGeneratorItemWrapper wrapper) {
			this.wrapper = wrapper;
		}

		/// <summary>
		/// <para>Gets the name of the retrieved property.</para>
		/// </summary>
		public string PropertyName { get { return wrapper.Info.DataMember; } }

		/// <summary>
		/// <para>Gets the type of the retrieved property.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public Type PropertyType { get { return wrapper.Info.PropertyType; } }

		/// <summary>
		/// <para>Gets the name of a group the processed property belongs to. When a property does not belong to any group, this property's value is Empty.</para>
		/// </summary>
		public string GroupName { get { return wrapper.Info.GroupName; } }

		/// <summary>
		/// <para>Gets a value indicating whether a filter editor used for editing the retrieved field is a lookup editor.</para>
		/// </summary>
		public bool IsLookupUIEditor { get { return typeof(Internal.ICollectionValueViewModel).IsAssignableFrom(wrapper.Info.PropertyType); } }

		/// <summary>
		/// <para>Gets a value indicating whether a filter editor used for editing the retrieved field is a range editor.</para>
		/// </summary>
		public bool IsRangeUIEditor { get { return typeof(Internal.IRangeValueViewModel).IsAssignableFrom(wrapper.Info.PropertyType); } }

		/// <summary>
		/// <para>Gets a value indicating whether a filter editor used for editing the retrieved field is a date range editor.</para>
		/// </summary>
		public bool IsDateTimeRangeUIEditor { get { return typeof(Internal.IRangeValueViewModel<DateTime>).IsAssignableFrom(wrapper.Info.PropertyType); } }

		/// <summary>
		/// <para>Gets a value indicating whether a filter editor used for editing the retrieved field is a time span range editor.</para>
		/// </summary>
		public bool IsTimeSpanRangeUIEditor { get { return typeof(Internal.IRangeValueViewModel<TimeSpan>).IsAssignableFrom(wrapper.Info.PropertyType); } }

		/// <summary>
		/// <para>Gets a value indicating whether a filter editor used for editing the retrieved field is a Boolean editor.</para>
		/// </summary>
		public bool IsBooleanUIEditor { get { return typeof(Internal.IBooleanValueViewModel).IsAssignableFrom(wrapper.Info.PropertyType); } }

		/// <summary>
		/// <para>Gets a value indicating whether a filter editor used for editing the retrieved field is a group editor.</para>
		/// </summary>
		public bool IsGroupUIEditor { get { return typeof(Internal.IGroupValueViewModel).IsAssignableFrom(wrapper.Info.PropertyType); } }

		/// <summary>
		/// <para>Gets a value indicating whether a filter editor used for editing the retrieved field is an enumeration editor.</para>
		/// </summary>
		public bool IsEnumUIEditor { get { return typeof(Internal.IEnumValueViewModel).IsAssignableFrom(wrapper.Info.PropertyType); } }

		/// <summary>
		/// <para>Gets a filter editor that edits the retrieved field.</para>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public Control Control { get { return wrapper.Control; } }

		/// <summary>
		/// <para>Gets an instance of a type that is created to represent a selected field.</para>
		/// </summary>
		public object Item { get { return wrapper.Item; } }
	}
}
