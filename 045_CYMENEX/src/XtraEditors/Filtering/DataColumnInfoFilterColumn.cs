/*
 * Wraps one data column description as a filter-tree column. It exposes the column's name, type
 * and caption to the filter model, and asks the model for child properties only once. It picks a
 * value editor lazily and caches it: a CreateCustomRepositoryItem handler wins, then the control's
 * default editors repository when settings allow, then a built-in choice by type. A caption change
 * rebuilds the model, while setting an editor or image only stores the value.
 */
using CYMENEX.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Data.Linq;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Data.Linq.Helpers;
using CYMENEX.Data.Utils;
using CYMENEX.Data.Helpers;

namespace CYMENEX.XtraEditors.Filtering {
	public class DataColumnInfoFilterColumn : FilterColumn {
		readonly public DataColumnInfo Column;
		List<IBoundProperty> children;
		RepositoryItem resolvedEditor;
		string resolvedCaption;
		Image resolvedImage;
		IBoundProperty parent;
		bool isAggregate;
		bool isList;
		/// <summary>
		/// Set only after a Model has answered, so an empty child list is not requested again;
		/// while Model is null the flag stays false and expansion is retried on a later read.
		/// </summary>
		bool childrenWereExpanded;
		AnnotationAttributes annotationAttributesCore;
		public DataColumnInfoFilterColumn(DataColumnInfo column, bool isList) {
			children = new List<IBoundProperty>();
			Column = column;
			// The caption is copied once here, so later changes to Column.Caption are not seen;
			// only SetColumnCaption changes it.
			resolvedCaption = Column.Caption;
			this.isList = isList;
		}
		public override void Dispose() {
			base.Dispose();
			DisposeHelper.Dispose(ref resolvedEditor);
		}
		public override List<IBoundProperty> Children {
			get {
				// Before a Model is attached this returns the empty list created in the
				// constructor.
				if (!childrenWereExpanded && Model != null) {
					children = Model.GetChildrenProperties(this);
					childrenWereExpanded = true;
				}
				return children;
			}
		}
		internal void SetIsAggregate(bool isAggregate) {
			this.isAggregate = isAggregate;
		}
		public override bool IsList { get { return isList; } }
		public override bool IsAggregate {
			get { return isAggregate; }
		}
		public override IBoundProperty Parent {
			get { return parent; }
			set { parent = value; }
		}
		/// <summary>
		/// Always true, even when expansion later yields no children.
		/// </summary>
		public override bool HasChildren { get { return true; } }
		public override RepositoryItem ColumnEditor {
			get {
				// Created on first read and cached; SetColumnEditor replaces the cached item
				// directly.
				if (resolvedEditor == null) {
					resolvedEditor = CreateRepository();
				}
				return resolvedEditor;
			}
		}
		public event EventHandler<CreateCustomRepositoryItemEventArgs> CreateCustomRepositoryItem;
		/// <summary>
		/// Order of precedence: an item set by an event handler, then the default editors
		/// repository with this column's annotation attributes, then GetRepositoryItemBase.
		/// </summary>
		protected virtual RepositoryItem CreateRepository() {
			CreateCustomRepositoryItemEventArgs args = new CreateCustomRepositoryItemEventArgs(this);
			CreateCustomRepositoryItem?.Invoke(this, args);
			if (args.RepositoryItem != null) {
				return args.RepositoryItem;
			}
			Type columnType = ColumnType;
			DefaultEditorsRepository defaultEditorsRepository = GetFilterControlEditorsRepository();
			if (defaultEditorsRepository != null) {
				return defaultEditorsRepository.GetRepositoryItem(columnType, AnnotationAttributes);
			}
			return GetRepositoryItemBase(columnType);
		}
		protected internal override string GetDisplayText(object value) {
			RepositoryItem editor = ColumnEditor;
			// When the editor is the repository's default and the enum value's type differs from
			// the column type (nullable unwrapped), a string editor formats it instead; for
			// example an int? column given an enum value compares int with the enum type and
			// switches to the string editor.
			if (value is Enum) {
				DefaultEditorsRepository defaultEditorsRepository = GetFilterControlEditorsRepository();
				if (defaultEditorsRepository != null && defaultEditorsRepository.IsDefault(editor)) {
					if ((Nullable.GetUnderlyingType(ColumnType) ?? ColumnType) != value.GetType()) {
						editor = defaultEditorsRepository.GetRepositoryItem(typeof(string));
					}
				}
			}
			return editor.GetDisplayText(value);
		}
		static bool UseDefaultEditorsRepositoryWhenChoosingDefaultEditor() {
			return WindowsFormsSettings.DefaultSettingsCompatibilityMode >= SettingsCompatibilityMode.v15_1;
		}
		DefaultEditorsRepository GetFilterControlEditorsRepository() {
			// Returns null when the compatibility mode is below the checked one, the model is not
			// a WinFilterTreeNodeModel, or it has no Control, so callers fall back to other
			// editors.
			if (!UseDefaultEditorsRepositoryWhenChoosingDefaultEditor())
				return null;
			WinFilterTreeNodeModel winModel = Model as WinFilterTreeNodeModel;
			if (winModel == null || winModel.Control == null)
				return null;
			return winModel.Control.DefaultEditorsRepository;
		}
		RepositoryItem GetRepositoryItemBase(Type columnType) {
			// Nullable is unwrapped first, so bool? gets a check edit and DateTime? a date edit;
			// any other non-enum type gets a text edit.
			Type columnUnderlyingType = Nullable.GetUnderlyingType(columnType) ?? columnType;
			if (columnUnderlyingType == typeof(bool)) {
				return new RepositoryItemCheckEdit();
			}
			if (columnUnderlyingType == typeof(DateTime)) {
				return new RepositoryItemDateEdit();
			}
			if (columnUnderlyingType.IsEnum) {
				return CreateEnumRepositoryItem(columnUnderlyingType);
			}
			return new RepositoryItemTextEdit();
		}
		RepositoryItem CreateEnumRepositoryItem(Type enumType) {
			RepositoryItemImageComboBox combo = new RepositoryItemImageComboBox();
			combo.Items.AddEnum(enumType, false);
			return combo;
		}
		public override string ColumnCaption {
			get { return resolvedCaption; }
		}
		public override Type ColumnType { get { return Column.Type; } }
		public override string FieldName { get { return Column.Name; } }
		public override Image Image { get { return resolvedImage; } }
		protected override PropertyDescriptor Descriptor {
			get { return Column.PropertyDescriptor; }
		}
		protected AnnotationAttributes AnnotationAttributes {
			get {
				// Built only when a descriptor exists; otherwise null is returned and creation is
				// tried again on the next read.
				if (annotationAttributesCore == null && Column.PropertyDescriptor != null) {
					annotationAttributesCore = new AnnotationAttributes(Column.PropertyDescriptor);
				}
				return annotationAttributesCore;
			}
		}
		public override void SetColumnEditor(RepositoryItem item) {
			resolvedEditor = item;
		}
		public override void SetColumnCaption(string caption) {
			// An equal caption returns early, which avoids a needless model rebuild.
			if (resolvedCaption == caption) return;
			resolvedCaption = caption;
			RebuildModel();
		}
		public override void SetImage(Image image) {
			resolvedImage = image;
		}
	}
}
