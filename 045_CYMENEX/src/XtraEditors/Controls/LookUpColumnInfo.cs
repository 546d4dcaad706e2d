/*
 * Describes one lookup popup column: its field name, caption, width limits, format, alignment,
 * visibility, sort order and a set of flags recording image, SVG and checkbox roles. Each public
 * setter returns early when the value is unchanged and otherwise calls Changed, which informs the
 * owning collection if one is assigned. Column roles are resolved lazily. EnsureIsImageColumn asks
 * a callback once for the field's type and caches the answer in the flags, while SetFormatInfo
 * derives format and alignment from a type. Annotation and enum data, attached through
 * EnsureAnnotationAttributes and CheckEnumType, then supply captions and enum display text.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using CYMENEX.Data;
using CYMENEX.Data.Utils;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Svg;

namespace CYMENEX.XtraEditors.Controls {
	[TypeConverter(typeof(LookUpColumnInfoTypeConverter))]
	public class LookUpColumnInfo {
		/// <summary>
		/// Holds FormatType and FormatString; the matching properties read and write through it.
		/// </summary>
		protected FormatInfo fFormat;
		int width;
		/// <summary>
		/// 0 means no upper limit: the Width setter clamps to MaxWidth only when MaxWidth &gt; 0,
		/// and the constructors leave this at 0.
		/// </summary>
		int maxWidth;
		string fieldName;
		string caption;
		HorzAlignment alignment;
		ColumnFlags columnFlags;
		ColumnSortOrder sortOrder;
		/// <summary>
		/// The collection informed by Changed; it is null after construction until a collection
		/// assigns it.
		/// </summary>
		LookUpColumnInfoCollection owner;
		/// <summary>
		/// Shared by all instances; the parameterless constructor pre-increments it, so successive
		/// default names end in 1, 2, 3 and so on.
		/// </summary>
		static int generatorIndex;
		AnnotationAttributes annotationAttributes;
		/// <summary>
		/// When set, numeric columns are aligned Near in SetFormatInfo, and raw values are
		/// converted to this enum in TryGetEnumDisplayText.
		/// </summary>
		Type enumType;

		internal bool IsCheckBoxColumn => (columnFlags & ColumnFlags.CheckBox) == ColumnFlags.CheckBox;
		internal void ResetCheckboxColumn() {
			// Clears only the CheckBox bit, so a Visible bit set by MarkAsCheckboxColumn stays.
			columnFlags &= ~ColumnFlags.CheckBox;
		}
		internal void MarkAsCheckboxColumn() {
			columnFlags |= ColumnFlags.Visible | ColumnFlags.CheckBox;
			alignment = CYMENEX.Utils.HorzAlignment.Center;
		}
		[LookUpColumnInfoPreferredConstructor()]
		public LookUpColumnInfo() : this(string.Format("{0}{1}", Localizer.Active.GetLocalizedString(StringId.LookUpColumnDefaultName), ++generatorIndex)) { }
		public LookUpColumnInfo(string fieldName)
			: this(fieldName, 20) {
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public LookUpColumnInfo(string fieldName, int width)
			: this(fieldName, fieldName, width) {
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public LookUpColumnInfo(string fieldName, int width, string caption)
			: this(fieldName, caption, width) {
		}
		[LookUpColumnInfoPreferredConstructor()]
		public LookUpColumnInfo(string fieldName, string caption)
			: this(fieldName, caption, 20) {
		}
		public LookUpColumnInfo(string fieldName, string caption, int width)
			: this(fieldName, caption, width, FormatType.None, string.Empty, true, CYMENEX.Utils.HorzAlignment.Default) {
		}
		public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, CYMENEX.Utils.HorzAlignment alignment)
			: this(fieldName, caption, width, formatType, formatString, visible, alignment, ColumnSortOrder.None) {
		}
		public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, CYMENEX.Utils.HorzAlignment alignment, ColumnSortOrder sortOrder)
			: this(fieldName, caption, width, formatType, formatString, visible, alignment, sortOrder, DefaultBoolean.Default) {
		}
		DefaultBoolean allowSort = DefaultBoolean.Default;
		[LookUpColumnInfoPreferredConstructor()]
		public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, CYMENEX.Utils.HorzAlignment alignment, ColumnSortOrder sortOrder, DefaultBoolean allowSort) {
			fFormat = new FormatInfo();
			fFormat.FormatType = formatType;
			fFormat.FormatString = formatString;
			this.allowSort = allowSort;
			this.fieldName = fieldName;
			this.width = width;
			this.caption = caption;
			if(visible)
				this.columnFlags |= ColumnFlags.Visible;
			this.alignment = alignment;
			this.sortOrder = sortOrder;
			this.owner = null;
		}
		public override string ToString() {
			return string.Format("{0} (\"{1}\")", Caption, FieldName);
		}
		/// <summary>
		/// Restores the saved width, max width and sort order straight into the fields, so there is
		/// no clamping and Changed is not called; null input is ignored.
		/// </summary>
		internal void Init(LookUpColumnPopupSaveInfo colInfo) {
			if(colInfo == null) return;
			this.width = colInfo.Width;
			this.maxWidth = colInfo.MaxWidth;
			this.sortOrder = colInfo.SortOrder;
		}
		/// <summary>
		/// Compares the settings that Assign copies, including the raw flags, but not enumType or
		/// annotation data; GetHash hashes the same fields, so equal columns hash alike.
		/// </summary>
		internal bool Equal(LookUpColumnInfo source) {
			if(source == null) return false;
			return this.fFormat.FormatType == source.fFormat.FormatType &&
				this.fFormat.FormatString == source.fFormat.FormatString &&
				this.width == source.width &&
				this.maxWidth == source.maxWidth &&
				this.fieldName == source.fieldName &&
				this.caption == source.caption &&
				this.alignment == source.alignment &&
				this.columnFlags == source.columnFlags &&
				this.allowSort == source.allowSort &&
				this.sortOrder == source.sortOrder;
		}
		internal int GetHash() {
			return HashCodeHelper.CalculateGeneric((int)this.fFormat.FormatType, this.fFormat.FormatString,
				this.width, this.maxWidth, this.fieldName, this.caption, (int)this.alignment, (int)this.columnFlags, (int)this.allowSort, (int)this.sortOrder);
		}
		/// <summary>
		/// Copies the raw flags, including the image-resolved and checkbox bits, and calls Changed
		/// once at the end even if nothing differed.
		/// </summary>
		public virtual void Assign(LookUpColumnInfo source) {
			if(source == null) return;
			this.fFormat.Assign(source.fFormat);
			this.width = source.Width;
			this.maxWidth = source.MaxWidth;
			this.fieldName = source.FieldName;
			this.caption = source.Caption;
			this.alignment = source.Alignment;
			this.columnFlags = source.columnFlags;
			this.allowSort = source.AllowSort;
			this.sortOrder = source.SortOrder;
			Changed();
		}
		/// <summary>
		/// Writes the fields directly, so the scaled values skip the setters' clamping and raise no
		/// change.
		/// </summary>
		protected internal virtual void ScaleProperties(CYMENEX.Utils.DPI.ScaleHelper scaleHelper) {
			width = scaleHelper.ScaleHorizontal(width);
			maxWidth = scaleHelper.ScaleHorizontal(maxWidth);
		}
		internal bool IsImageColumn => (columnFlags & ColumnFlags.Image) == ColumnFlags.Image;		
		internal bool IsSvgImageColumn => (columnFlags & ColumnFlags.SvgImage) == ColumnFlags.SvgImage;
		/// <summary>
		/// ImageColumnTypeResolved records that the field type has been examined, so
		/// EnsureIsImageColumn does not repeat the lookup.
		/// </summary>
		[Flags]
		enum ColumnFlags {
			Visible				= 0x0001,
			ImageColumnTypeResolved	= 0x0100,
			Image				= 0x0010,
			SvgImage			= 0x0020,
			CheckBox			= 0x1000
		}
		/// <summary>
		/// The callback runs only on the first call, and the result is cached even when the type is
		/// not an image. For example, a Bitmap field sets Image and turns a Default alignment into
		/// Center, while an SvgImage field sets both Image and SvgImage.
		/// </summary>
		internal bool EnsureIsImageColumn(Func<string, Type> getColumnType) {
			if((columnFlags & ColumnFlags.ImageColumnTypeResolved) == 0) {
				Type ctype = getColumnType(fieldName);
				if(typeof(Image).IsAssignableFrom(ctype))
					columnFlags |= ColumnFlags.Image;
				if(typeof(SvgImage).IsAssignableFrom(ctype))
					columnFlags |= ColumnFlags.Image | ColumnFlags.SvgImage;
				if(IsImageColumn && alignment == CYMENEX.Utils.HorzAlignment.Default)
					alignment = CYMENEX.Utils.HorzAlignment.Center;
				columnFlags |= ColumnFlags.ImageColumnTypeResolved;
			}
			return IsImageColumn;
		}
		/// <summary>
		/// Resets format and alignment through the public setters, each of which may call Changed.
		/// An int column without enumType becomes Numeric and Far, a DateTime column takes the
		/// current culture's short date pattern, and types such as string keep None and Near.
		/// </summary>
		protected internal virtual void SetFormatInfo(Type columnType) {
			FormatType = FormatType.None;
			FormatString = string.Empty;
			Alignment = CYMENEX.Utils.HorzAlignment.Near;
			switch(Type.GetTypeCode(columnType)) {
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Decimal:
				case TypeCode.Double:
				case TypeCode.Single: {
						FormatType = FormatType.Numeric;
						Alignment = (enumType == null ? CYMENEX.Utils.HorzAlignment.Far : CYMENEX.Utils.HorzAlignment.Near);
						FormatString = string.Empty;
					}
					break;
				case TypeCode.DateTime: {
						FormatType = FormatType.DateTime;
						FormatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
					}
					break;
			}
			// Checked after the switch, so an image type's Center alignment overrides the earlier
			// setting; ImageColumnTypeResolved is not set here.
			if(typeof(Image).IsAssignableFrom(columnType)) {
				columnFlags |= ColumnFlags.Image;
				Alignment = CYMENEX.Utils.HorzAlignment.Center;
			}
			if(typeof(SvgImage).IsAssignableFrom(columnType)) {
				columnFlags |= ColumnFlags.Image | ColumnFlags.SvgImage;
				Alignment = CYMENEX.Utils.HorzAlignment.Center;
			}
		}
		[DefaultValue(DefaultBoolean.Default),
		Description("Gets or sets whether the column supports data sorting.")
		#region Attributes
		,DXCategory(CategoryName.Behavior)
		#endregion
		]
		public DefaultBoolean AllowSort {
			get { return allowSort; }
			set {
				if(AllowSort == value) return;
				allowSort = value;
				Changed();
			}
		}		
		[DefaultValue(20),
		Description("Gets or sets the width of the current column.")
		#region Attributes
		,DXCategory(CategoryName.Layout)
		#endregion
		]
		public int Width {
			get { return width; }
			set {
				// With MaxWidth 100, setting 3 stores 5 and setting 150 stores 100; with MaxWidth
				// 0 only the floor applies, and Changed runs only if the clamped result differs.
				value = Math.Max(MinColumnWidth, value);
				if(MaxWidth > 0)
					value = Math.Min(MaxWidth, value);
				if(value == Width) return;
				width = value;
				Changed();
			}
		}
		[DefaultValue(0),
		Description("")
		#region Attributes
		,DXCategory(CategoryName.Layout)
		,Browsable(false)
		#endregion
		]
		public int MaxWidth {
			get { return maxWidth; }
			set {
				// Raised to at least MinColumnWidth, so once set it is never 0 again; the current
				// Width is not re-clamped when MaxWidth shrinks.
				value = Math.Max(MinColumnWidth, value);
				if(value == MaxWidth) return;
				maxWidth = value;
				Changed();
			}
		}
		[DefaultValue(FormatType.None),
		Description("Gets or sets the type of formatting applied when displaying column values.")
		#region Attributes
		,DXCategory(CategoryName.Format),
		]
		#endregion
		public FormatType FormatType {
			get { return fFormat.FormatType; }
			set {
				if(FormatType == value) return;
				fFormat.FormatType = value;
				Changed();
			}
		}
		[DefaultValue(""),
		Description("Specifies the pattern used to format column values when the LookUpColumnInfo.FormatType is not set to FormatType.None.")
		#region Attributes
		,DXCategory(CategoryName.Format),		
		Localizable(true)
		#endregion
		]		
		public string FormatString {
			get { return fFormat.FormatString; }
			set {
				if(FormatString == value) return;
				fFormat.FormatString = value;
				Changed();
			}
		}
		[DefaultValue(CYMENEX.Utils.HorzAlignment.Default),
		Description("Gets or sets the horizontal alignment of column values within the current column.")
		#region Attributes
		,DXCategory(CategoryName.Appearance)
		#endregion
		]
		public CYMENEX.Utils.HorzAlignment Alignment {
			get { return alignment; }
			set {
				if(this.Alignment == value) return;
				alignment = value;
				Changed();
			}
		}
		[DefaultValue(true),
		Description("Gets or sets the visibility of the current column.")
		#region Attributes
		,DXCategory(CategoryName.Behavior)
		#endregion
		]
		public bool Visible {
			// A checkbox column reads as visible even after Visible is set to false, because the
			// CheckBox bit alone satisfies this test.
			get { return (columnFlags & (ColumnFlags.Visible|ColumnFlags.CheckBox)) != 0; }
			set {
				if(Visible == value) return;
				if(value)
					columnFlags |= ColumnFlags.Visible;
				else
					columnFlags &= ~ColumnFlags.Visible;
				Changed();
			}
		}
		[DefaultValue(ColumnSortOrder.None),
		Description("Gets or sets the sort order applied to the current column.")
		#region Attributes
		,DXCategory(CategoryName.Data)
		#endregion
		]
		public ColumnSortOrder SortOrder {
			get { return sortOrder; }
			set {
				if(SortOrder == value) return;
				sortOrder = value;
				Changed();
			}
		}
		/// <summary>
		/// Lower bound applied by the Width and MaxWidth setters.
		/// </summary>
		internal static int MinColumnWidth { get { return 5; } }
		[DefaultValue(""),
		Description("Gets or sets the column’s caption.")
		#region Attributes
		,DXCategory(CategoryName.Appearance),
		Localizable(true)
		#endregion
		]
		public string Caption {
			get { return caption; }
			set {
				// Null is turned into an empty string before the comparison, so the field never
				// holds null through this setter.
				if(value == null)
					value = string.Empty;
				if(this.Caption == value) return;
				caption = value;
				Changed();
			}
		}
		[DefaultValue(""),
		Description("Gets or sets the field name whose values are displayed in the column."),
		TypeConverter("CYMENEX.XtraEditors.Design.LookUpColumnDataMemberTypeConverter, CYMENEX.XtraEditors.Design, Culture=neutral")
		#region Attributes
		,DXCategory(CategoryName.Data)
		#endregion
		]
		public string FieldName {
			get { return fieldName; }
			set {
				if(value == null)
					value = string.Empty;
				if(FieldName == value) return;
				fieldName = value;
				Changed();
			}
		}
		/// <summary>
		/// Does nothing while no owner is assigned, so changes made before the column is added to a
		/// collection go unreported.
		/// </summary>
		protected virtual void Changed() {
			if(Owner != null)
				Owner.OnItemChanged(this);
		}
		protected internal LookUpColumnInfoCollection Owner {
			get { return owner; }
			set { owner = value; }
		}
		public object GetOwner() { return Owner.GetOwnerControl(); }
		internal bool EnsureAnnotationAttributes(DataColumnInfoCollection dataColumnInfos) {
			// Once attributes exist, it returns true without a lookup; with no column infos, it
			// reports only whether attributes already exist.
			if((annotationAttributes != null) || (dataColumnInfos == null))
				return annotationAttributes != null;
			DataColumnInfo column = dataColumnInfos[fieldName];
			// An unknown field name leaves the attributes null and returns false, so the lookup is
			// retried on the next call.
			if(column != null)
				annotationAttributes = new AnnotationAttributes(column.PropertyDescriptor);
			return annotationAttributes != null;
		}
		internal string GetColumnCaption() {
			var caption = Caption;
			// An explicit caption wins, and the annotation caption is used only when Caption is
			// null or empty.
			if((annotationAttributes != null) && string.IsNullOrEmpty(caption))
				caption = AnnotationAttributes.GetColumnCaption(annotationAttributes);
			// If the annotation helper returns null, the plain Caption is returned instead.
			return caption ?? Caption;
		}
		internal void CheckEnumType(AnnotationAttributes.ColumnOptions columnOptions, Type enumType = null) {
			// An explicit enum type is applied first, and an attribute enum type that passes
			// IsEnum then overrides it.
			if(enumType != null)
				this.enumType = enumType;
			if((columnOptions.Attributes != null) && (columnOptions.Attributes.EnumType != null)) {
				if(EnumDisplayTextHelper.IsEnum(columnOptions.Attributes.EnumType))
					this.enumType = columnOptions.Attributes.EnumType;
				// Annotation attributes are replaced whenever the attribute names an EnumType,
				// even if that type fails the IsEnum check.
				annotationAttributes = columnOptions.Attributes;
			}
		}
		internal bool TryGetEnumDisplayText(object obj, out string displayText) {
			displayText = null;
			// With enumType set, a raw underlying value such as 2 is first converted to that enum;
			// otherwise the value's own type must be an enum.
			if(enumType != null)
				obj = Enum.ToObject(enumType, obj);
			if(EnumDisplayTextHelper.IsEnum(enumType ?? obj.GetType()))
				displayText = EnumDisplayTextHelper.GetCachedDisplayText(obj);
			// False means no display text was found, and the caller should fall back to another
			// rendering.
			return displayText != null;
		}
	}
}
