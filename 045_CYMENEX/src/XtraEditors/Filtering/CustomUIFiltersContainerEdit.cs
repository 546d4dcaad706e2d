/*
 * An editor that hosts a container of custom UI filter templates, creating that container lazily
 * and passing it the edit value whenever that value is an ICustomUIFilters. The container is built
 * only once the window handle exists or per-monitor DPI awareness is on. Its sizeable min and max
 * sizes come from the inner template control when it implements IXtraResizableControl, and focus
 * is passed down to that control. Two option classes hold settings for date-time range and lookup
 * filter editors: Assign copies them, Reset restores defaults and ShouldSerialize reports any
 * change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Filtering.Enums;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.Utils.Filtering.UI;
using CYMENEX.XtraEditors.Filtering.Repository;

namespace CYMENEX.XtraEditors.Filtering {
	[ToolboxItem(false)]
	public class CustomUIFiltersContainerEdit : BaseEdit {
		private CustomUIFiltersTemplateContainer uiFiltersContainerCore;

		public CustomUIFiltersContainerEdit() {
			AccessibleName = string.Empty;
			AccessibleRole = AccessibleRole.None;
		}

		/// <summary>
		/// Only a container that was actually created needs disposing, since it is built lazily.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (this.uiFiltersContainerCore != null)
				this.uiFiltersContainerCore.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sealed so the repository item is always RepositoryItemCustomUIFiltersContainerEdit,
		/// which lets the cast in Properties succeed for this editor.
		/// </summary>
		protected sealed override void CreateRepositoryItem() {
			this.fProperties = new RepositoryItemCustomUIFiltersContainerEdit();
			this.fProperties.SetOwnerEdit(this);
		}

		public sealed override String EditorTypeName {
			get { return "CustomUIFiltersContainerEdit"; }
		}

		[DXCategory("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), SmartTagSearchNestedProperties, Description("")]
		public new RepositoryItemCustomUIFiltersContainerEdit Properties {
			get {
				return base.Properties as RepositoryItemCustomUIFiltersContainerEdit;
			}
		}

		[DXCategory("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null), Browsable(false), Description("")]
		public ICustomUIFilterTemplateProvider TemplateProvider { get; set; }

		[DXCategory("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(null), Browsable(false), Description("")]
		public ICustomUIFiltersTemplateSelectorContainerProvider TemplateSelectorContainerProvider { get; set; }


		protected virtual CustomUIFiltersTemplateContainer CreateUIFiltersContainer() {
			return new CustomUIFiltersTemplateContainer(Properties);
		}

		/// <summary>
		/// Returns null until AllowCreateUIEditorContainer is true; once built, the same instance
		/// is reused for the editor's lifetime.
		/// </summary>
		protected CustomUIFiltersTemplateContainer UIFiltersContainer {
			get {
				if(uiFiltersContainerCore == null && AllowCreateUIEditorContainer) {
					uiFiltersContainerCore = CreateUIFiltersContainer();
				}				
				return uiFiltersContainerCore;
			}
		}

		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			// After the base call the handle exists, so the container can be created here. This
			// catches an edit value that was assigned earlier, when OnEditValueChanged skipped the
			// container because no handle existed.
			if(EditValue is ICustomUIFilters)
				UIFiltersContainer.CustomUIFilters = EditValue as ICustomUIFilters;
		}

		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			if(AllowCreateUIEditorContainer) {
				// A value that is not ICustomUIFilters becomes null through the as-cast, which
				// clears the container's filters rather than keeping stale ones.
				UIFiltersContainer.CustomUIFilters = EditValue as ICustomUIFilters;
			}
		}

		protected bool AllowCreateUIEditorContainer {
			// Per-monitor DPI awareness allows creation before the handle exists.
			get { return IsHandleCreated || DpiAwarenessHelper.Default.IsPerMonitor(); }
		}

		[Browsable(false)]
		public override bool IsEditorActive {
			// Disabled editors are never active. Without a container control it falls back to
			// EditorContainsFocus; otherwise it is active when it, or any control inside it, is
			// the container's active control.
			get {
				if(!Enabled) return false;
				IContainerControl container = GetContainerControl();
				if(container == null) return EditorContainsFocus;
				if(container.ActiveControl == this) return true;
				return Contains(container.ActiveControl);
			}
		}

		protected internal override Control InnerControl {
			get {
				return UIFiltersContainer.TemplateContainer;
			}
		}

		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);
			Control innerControl = InnerControl;
			// Focus is redirected only when it landed on the editor itself rather than inside the
			// template. This avoids pulling focus away from a child of the inner control that
			// already has it.
			if(innerControl != null && ContainsFocus && !innerControl.ContainsFocus)
				innerControl.Focus();
		}

		internal Size GetTemplateSize() {
			return GetTemplateMinSize();
		}

		protected override bool SizeableIsCaptionVisible {
			get { return false; }
		}

		protected override Size CalcSizeableMinSize() {
			return GetTemplateMinSize();
		}

		protected override Size CalcSizeableMaxSize() {
			return GetTemplateMaxSize();
		}

		/// <summary>
		/// Returns Size.Empty when there is no container or the template is not
		/// IXtraResizableControl. CalcSizeableMinSize and GetTemplateSize both read this value.
		/// </summary>
		private Size GetTemplateMinSize() {
			if(UIFiltersContainer == null || !(InnerControl is IXtraResizableControl))
				return Size.Empty;
			return (InnerControl as IXtraResizableControl).MinSize;
		}

		private Size GetTemplateMaxSize() {
			if(UIFiltersContainer == null || !(InnerControl is IXtraResizableControl))
				return Size.Empty;
			return (InnerControl as IXtraResizableControl).MaxSize;
		}

		internal void SizeableChanged() {
			// The sizeable-changed event is raised before LayoutChanged, so the layout pass runs
			// after listeners have been told the template's size limits may differ.
			RaiseSizeableChanged();
			LayoutChanged();
		}
	}

	public class DateTimeRangeUIEditorOptions : BaseOptions {
		CYMENEX.Utils.DefaultBoolean showSearchControl = CYMENEX.Utils.DefaultBoolean.Default;
		int itemCount = 0;

		[DefaultValue(0), Description("")]
		public int ItemCount
		{
			get { return itemCount; }
			set
			{
				// Negative values are ignored and the old value is kept; setting -1 after 5 leaves
				// ItemCount at 5.
				if(value < 0) return;
				itemCount = value;
			}
		}

		[DefaultValue(CYMENEX.Utils.DefaultBoolean.Default), Description("")]
		public CYMENEX.Utils.DefaultBoolean ShowSearchControl
		{
			get { return showSearchControl; }
			set
			{
				showSearchControl = value;
			}
		}

		public override void Assign(BaseOptions options) {
			base.Assign(options);
			DateTimeRangeUIEditorOptions val = options as DateTimeRangeUIEditorOptions;
			if (val != null) {
				itemCount = val.ItemCount;
				showSearchControl = val.showSearchControl;
			}
		}

		protected override bool ShouldSerialize(System.ComponentModel.IComponent owner) {
			// Serialization is needed when either field differs from the defaults that Reset
			// restores, Default and 0.
			return base.ShouldSerialize(owner) || showSearchControl != CYMENEX.Utils.DefaultBoolean.Default || itemCount != 0;
		}

		public override void Reset() {
			base.Reset();
			this.showSearchControl = CYMENEX.Utils.DefaultBoolean.Default;
			this.itemCount = 0;
		}
	}

	public class LookupUIEditorOptions: BaseOptions {
		CYMENEX.Utils.DefaultBoolean showSearchControl = CYMENEX.Utils.DefaultBoolean.Default;
		CYMENEX.Utils.DefaultBoolean lightView = CYMENEX.Utils.DefaultBoolean.Default;
		int itemCount = 0;

		[DefaultValue(0), Description("")]
		public int ItemCount
		{
			get { return itemCount; }
			set
			{
				// As with the date-time options, a negative count is ignored rather than clamped.
				if(value < 0) return;
				itemCount = value;
			}
		}

		[DefaultValue(CYMENEX.Utils.DefaultBoolean.Default), Description("")]
		public CYMENEX.Utils.DefaultBoolean ShowSearchControl
		{
			get { return showSearchControl; }
			set
			{
				showSearchControl = value;
			}
		}

		[DefaultValue(CYMENEX.Utils.DefaultBoolean.Default), Description("")]
		public CYMENEX.Utils.DefaultBoolean LightView
		{
			get { return lightView; }
			set
			{
				lightView = value;
			}
		}

		public override void Assign(BaseOptions options) {
			base.Assign(options);
			LookupUIEditorOptions val = options as LookupUIEditorOptions;
			if(val != null) {
				itemCount = val.itemCount;
				showSearchControl = val.showSearchControl;
				lightView = val.lightView;
			}
		}

		protected override bool ShouldSerialize(System.ComponentModel.IComponent owner) {
			// Each of the three fields is checked against the default that Reset sets, so any
			// non-default one makes the options serialize.
			return base.ShouldSerialize(owner) || showSearchControl != CYMENEX.Utils.DefaultBoolean.Default || itemCount != 0 || !(lightView == CYMENEX.Utils.DefaultBoolean.Default);
		}

		public override void Reset() {
			base.Reset();
			this.showSearchControl = CYMENEX.Utils.DefaultBoolean.Default;
			this.itemCount = 0;
			this.lightView = CYMENEX.Utils.DefaultBoolean.Default;
		}
	}

}
