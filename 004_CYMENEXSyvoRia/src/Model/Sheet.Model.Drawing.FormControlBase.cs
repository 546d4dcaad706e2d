/*
 * Form controls sit on a sheet as floating drawing objects, with a shared abstract base and one
 * subclass for each control kind. Each control pairs a DrawingObject, which holds placement and
 * the sheet-level lock and print flags, with a FormControlProperties object that holds the
 * control's settings. The subclasses only expose typed views onto fields of that properties
 * object, and each picks the fields that fit its kind. The lock and print flags live in both
 * places, so the base class writes them to both, and the sheet-only constructor seeds the drawing
 * object from the properties. Copying one control onto another copies the base state, the
 * properties, the drawing object, the shape settings and the text settings, in that order.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model.Internal;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	/// <summary>
	/// Shared base for every form control kind: subclasses differ by FormControlType and by which
	/// Properties fields they expose, and rotation is refused for all of them.
	/// </summary>
	public abstract class FormControlBase : FloatingObjectBase<FloatingObjectCommonInfo>, ISupportsCopyFrom<FormControlBase>, IDrawingTextLink, IDocumentModelPart {
		/// <summary>
		/// The settings object that every typed subclass property reads and writes. It is never
		/// replaced after construction; CopyFrom only overwrites its contents in place.
		/// </summary>
		readonly FormControlProperties properties;
		readonly ShapeProperties shapeProperties;
		/// <summary>
		/// Created lazily by the TextProperties getter, so HasTextProperties can tell a control
		/// that never had text settings from one that has them. CopyFrom resets it to null to keep
		/// that distinction.
		/// </summary>
		TextProperties textProperties;
		public abstract FormControlType FormControlType { get; }
		protected internal FormControlProperties Properties { get { return properties; } }
		public override bool CanRotate { get { return false; } }
		public override DrawingObjectType DrawingType { get { return DrawingObjectType.FormControl; } }
		public ShapeProperties ShapeProperties { get { return shapeProperties; } }
		public bool HasTextProperties { get { return textProperties != null; } }
		/// <summary>
		/// Reading this creates an empty TextProperties on first access, so check HasTextProperties
		/// first when you only need to know whether text settings exist.
		/// </summary>
		public TextProperties TextProperties { get { return textProperties ?? (textProperties = new TextProperties(DocumentModel)); } }
		/// <summary>
		/// Setting writes both DrawingObject.LocksWithSheet and Properties.Locked so the two copies
		/// stay equal; the getter reads only the drawing object's value.
		/// </summary>
		public override bool LocksWithSheet { get { return DrawingObject.LocksWithSheet; } set { DrawingObject.LocksWithSheet = value; Properties.Locked = value; } }
		public bool LockAspectRatio { get { return Properties.LockAspectRatio; } set { Properties.LockAspectRatio = value; } }
		/// <summary>
		/// As with LocksWithSheet, the value is mirrored into Properties.PrintObject, while the
		/// getter reads the drawing object.
		/// </summary>
		public override bool PrintsWithSheet { get { return DrawingObject.PrintsWithSheet; } set { DrawingObject.PrintsWithSheet = value; Properties.PrintObject = value; } }
		/// <summary>
		/// Form controls report no text link: the getter returns an empty string and any assignment
		/// is discarded.
		/// </summary>
		public string TextLink { get { return string.Empty; } set { } }
		public ParsedExpression Macro { get { return Properties.FormulaMacro; } set { Properties.FormulaMacro = value; } }
		/// <summary>
		/// Wraps an existing drawing object and keeps its lock and print flags as they are; they
		/// are not taken from properties here.
		/// </summary>
		protected FormControlBase(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties)
			: base(drawingObject, sheet) {
			Guard.ArgumentNotNull(properties, "properties");
			this.properties = properties;
			// The shape properties are built on the drawing object's own Transform2D rather than
			// on a separate transform.
			this.shapeProperties = new ShapeProperties(DocumentModel, drawingObject.Transform2D);
		}
		/// <summary>
		/// Creates a fresh DrawingObject for the sheet and then copies Locked and PrintObject from
		/// properties into it, so a new control starts with both copies of those flags matching.
		/// </summary>
		protected FormControlBase(InternalSheetBase sheet, FormControlProperties properties)
			: this(new DrawingObject(sheet), sheet, properties) {
			DrawingObject.LocksWithSheet = properties.Locked;
			DrawingObject.PrintsWithSheet = properties.PrintObject;
		}
		/// <summary>
		/// Batch updates of a form control report no change actions to the document model.
		/// </summary>
		public override DocumentModelChangeActions GetBatchUpdateChangeActions() {
			return DocumentModelChangeActions.None;
		}
		/// <summary>
		/// Returns the common-info cache of this control's own DocumentModel; the documentModel
		/// argument is not consulted.
		/// </summary>
		protected override UniqueItemsCache<FloatingObjectCommonInfo> GetCache(IDocumentModel documentModel) {
			return DocumentModel.Cache.FloatingObjectCommonInfoCache;
		}
		public override void Visit(IDrawingObjectVisitor visitor) {
			visitor.Visit(this);
		}
		/// <summary>
		/// If the drawing object is update-locked, one EndUpdate call is made on it; otherwise
		/// nothing happens.
		/// </summary>
		public override void CheckUpdateLocked() {
			if (DrawingObject.IsUpdateLocked)
				DrawingObject.EndUpdate();
		}
		/// <summary>
		/// Insertions are forwarded to the properties object, which holds the control's formulas
		/// such as the linked cell, input range and macro.
		/// </summary>
		public override void OnRangeInserting(InsertRangeNotificationContext context) {
			Properties.OnRangeInserting(context);
		}
		/// <summary>
		/// Removals take the same route as insertions.
		/// </summary>
		public override void OnRangeRemoving(RemoveRangeNotificationContext context) {
			Properties.OnRangeRemoving(context);
		}
		/// <summary>
		/// Overwrites this control in place from source: first the base floating-object state, then
		/// the settings, the drawing object and the shape properties. Text settings follow the
		/// source: if the source never created them, this control's are dropped to null; otherwise
		/// they are created if needed and copied. Either way, HasTextProperties ends up equal on
		/// both controls.
		/// </summary>
		public void CopyFrom(FormControlBase source) {
			base.CopyFrom(source);
			this.properties.CopyFrom(source.Properties);
			this.DrawingObject.CopyFrom(source.DrawingObject);
			this.shapeProperties.CopyFrom(source.shapeProperties);
			if (!source.HasTextProperties)
				this.textProperties = null;
			else
				this.TextProperties.CopyFrom(source.TextProperties);
		}
	}
	/// <summary>
	/// Push button; beyond the shared members it only exposes LockText.
	/// </summary>
	public class ButtonFormControl : FormControlBase {
		public ButtonFormControl(InternalSheetBase sheet, FormControlProperties properties) : base(sheet, properties) { }
		public ButtonFormControl(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties) : base(drawingObject, sheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.Button; } }
		public bool LockText { get { return Properties.LockText; } set { Properties.LockText = value; } }
	}
	public class ComboBoxFormControl : FormControlBase {
		public ComboBoxFormControl(InternalSheetBase sheet, FormControlProperties properties) : base(sheet, properties) { }
		public ComboBoxFormControl(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties) : base(drawingObject, sheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.ComboBox; } }
		public ParsedExpression InputRange { get { return Properties.ListItemsSourceRangeFormula; } set { Properties.ListItemsSourceRangeFormula = value; } }
		public ParsedExpression CellLink { get { return Properties.LinkedFormula; } set { Properties.LinkedFormula = value; } }
		public DropStyle DropDownStyle { get { return Properties.DropStyle; } set { Properties.DropStyle = value; } }
		public int DropDownLines { get { return Properties.DropLines; } set { Properties.DropLines = value; } }
		/// <summary>
		/// Combo box shading is stored inverted in NoThreeD2, not in the NoThreeD field most other
		/// controls use. Setting Use3DShading to true writes NoThreeD2 as false.
		/// </summary>
		public bool Use3DShading { get { return !Properties.NoThreeD2; } set { Properties.NoThreeD2 = !value; } }
		/// <summary>
		/// Maps to Properties.Selection and stores the value as given, with no check against the
		/// input range here.
		/// </summary>
		public int SelectedItem { get { return Properties.Selection; } set { Properties.Selection = value; } }
	}
	public class CheckBoxFormControl : FormControlBase {
		public CheckBoxFormControl(InternalSheetBase sheet, FormControlProperties properties) : base(sheet, properties) { }
		public CheckBoxFormControl(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties) : base(drawingObject, sheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.CheckBox; } }
		public ParsedExpression CellLink { get { return Properties.LinkedFormula; } set { Properties.LinkedFormula = value; } }
		public bool LockText { get { return Properties.LockText; } set { Properties.LockText = value; } }
		public bool Use3DShading { get { return !Properties.NoThreeD; } set { Properties.NoThreeD = !value; } }
		/// <summary>
		/// A check box stores any CheckedState, including MixedSelection, unlike
		/// OptionButtonFormControl.
		/// </summary>
		public CheckedState Checked { get { return Properties.Checked; } set { Properties.Checked = value; } }
	}
	public class SpinButtonFormControl : FormControlBase {
		public SpinButtonFormControl(InternalSheetBase sheet, FormControlProperties properties) : base(sheet, properties) { }
		public SpinButtonFormControl(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties) : base(drawingObject, sheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.SpinButton; } }
		/// <summary>
		/// Value, limits and step are stored as given: this class neither clamps Value into
		/// MinValue..MaxValue nor checks that MinValue is not above MaxValue.
		/// </summary>
		public int Value { get { return Properties.Value; } set { Properties.Value = value; } }
		public int MinValue { get { return Properties.Min; } set { Properties.Min = value; } }
		public int MaxValue { get { return Properties.Max; } set { Properties.Max = value; } }
		public int Increment { get { return Properties.Increment; } set { Properties.Increment = value; } }
		public ParsedExpression CellLink { get { return Properties.LinkedFormula; } set { Properties.LinkedFormula = value; } }
		public bool Use3DShading { get { return !Properties.NoThreeD; } set { Properties.NoThreeD = !value; } }
		public bool Horizontal { get { return Properties.Horizontal; } set { Properties.Horizontal = value; } }
	}
	public class ListBoxFormControl : FormControlBase {
		public ListBoxFormControl(InternalSheetBase sheet, FormControlProperties properties) : base(sheet, properties) { }
		public ListBoxFormControl(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties) : base(drawingObject, sheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.ListBox; } }
		public ParsedExpression InputRange { get { return Properties.ListItemsSourceRangeFormula; } set { Properties.ListItemsSourceRangeFormula = value; } }
		public ParsedExpression CellLink { get { return Properties.LinkedFormula; } set { Properties.LinkedFormula = value; } }
		/// <summary>
		/// Like the combo box, a list box keeps its inverted shading flag in NoThreeD2.
		/// </summary>
		public bool Use3DShading { get { return !Properties.NoThreeD2; } set { Properties.NoThreeD2 = !value; } }
		public SelectionType SelectionType { get { return Properties.SelectionType; } set { Properties.SelectionType = value; } }
		public int SelectedItem { get { return Properties.Selection; } set { Properties.Selection = value; } }
		/// <summary>
		/// Read-only: there is no setter, and callers work with whatever list
		/// Properties.SelectedItems returns.
		/// </summary>
		public List<int> SelectedItems { get { return Properties.SelectedItems; } }
	}
	public class OptionButtonFormControl : FormControlBase {
		public OptionButtonFormControl(InternalSheetBase sheet, FormControlProperties properties) : base(sheet, properties) { }
		public OptionButtonFormControl(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties) : base(drawingObject, sheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.OptionButton; } }
		public ParsedExpression CellLink { get { return Properties.LinkedFormula; } set { Properties.LinkedFormula = value; } }
		public bool LockText { get { return Properties.LockText; } set { Properties.LockText = value; } }
		public bool Use3DShading { get { return !Properties.NoThreeD; } set { Properties.NoThreeD = !value; } }
		public bool FirstButton { get { return Properties.FirstButton; } set { Properties.FirstButton = value; } }
		/// <summary>
		/// An option button takes only checked and unchecked states. Assigning
		/// CheckedState.MixedSelection is silently ignored and leaves the previous state in place.
		/// </summary>
		public CheckedState Checked {
			get { return Properties.Checked; }
			set { 
				if (value == CheckedState.MixedSelection)
					return;
				Properties.Checked = value; 
			}
		}
	}
	/// <summary>
	/// Group box; it exposes only text locking and shading beyond the shared members.
	/// </summary>
	public class GroupBoxFormControl : FormControlBase {
		public GroupBoxFormControl(InternalSheetBase sheet, FormControlProperties properties) : base(sheet, properties) { }
		public GroupBoxFormControl(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties) : base(drawingObject, sheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.GroupBox; } }
		public bool LockText { get { return Properties.LockText; } set { Properties.LockText = value; } }
		public bool Use3DShading { get { return !Properties.NoThreeD; } set { Properties.NoThreeD = !value; } }
	}
	public class LabelFormControl : FormControlBase {
		public LabelFormControl(InternalSheetBase sheet, FormControlProperties properties) : base(sheet, properties) { }
		public LabelFormControl(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties) : base(drawingObject, sheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.Label; } }
		public bool LockText { get { return Properties.LockText; } set { Properties.LockText = value; } }
	}
	public class ScrollBarFormControl : FormControlBase {
		public ScrollBarFormControl(InternalSheetBase sheet, FormControlProperties properties) : base(sheet, properties) { }
		public ScrollBarFormControl(DrawingObject drawingObject, InternalSheetBase sheet, FormControlProperties properties) : base(drawingObject, sheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.ScrollBar; } }
		/// <summary>
		/// The scroll bar has the same numeric settings as the spin button plus Page, and none of
		/// them are validated or clamped here.
		/// </summary>
		public int Value { get { return Properties.Value; } set { Properties.Value = value; } }
		public int MinValue { get { return Properties.Min; } set { Properties.Min = value; } }
		public int MaxValue { get { return Properties.Max; } set { Properties.Max = value; } }
		public int Increment { get { return Properties.Increment; } set { Properties.Increment = value; } }
		public int Page { get { return Properties.Page; } set { Properties.Page = value; } }
		public ParsedExpression CellLink { get { return Properties.LinkedFormula; } set { Properties.LinkedFormula = value; } }
		public bool Use3DShading { get { return !Properties.NoThreeD; } set { Properties.NoThreeD = !value; } }
		public bool Horizontal { get { return Properties.Horizontal; } set { Properties.Horizontal = value; } }
		/// <summary>
		/// Sets the orientation through SetHorizontalCore rather than through the Horizontal
		/// setter, so anything that setter does beyond the core call is skipped.
		/// </summary>
		public void SetHorizontalWithoutHistory(bool value) {
			Properties.SetHorizontalCore(value);
		}
	}
	/// <summary>
	/// ActiveX control: the only kind whose constructors take a Worksheet rather than any
	/// InternalSheetBase; its control data and image are read-only views of the properties.
	/// </summary>
	public class ActiveXFormControl : FormControlBase {
		public ActiveXFormControl(DrawingObject drawingObject, Worksheet worksheet, FormControlProperties properties) : base(drawingObject, (InternalSheetBase)worksheet, properties) { }
		public ActiveXFormControl(Worksheet worksheet, FormControlProperties properties) : base((InternalSheetBase)worksheet, properties) { }
		public override FormControlType FormControlType { get { return FormControlType.ActiveX; } }
		public ParsedExpression CellLink { get { return Properties.LinkedFormula; } set { Properties.LinkedFormula = value; } }
		public ParsedExpression InputRange { get { return Properties.ListItemsSourceRangeFormula; } set { Properties.ListItemsSourceRangeFormula = value; } }
		public ActiveXControlData ControlData { get { return Properties.ActiveXControlData; } }
		public OfficeImage Image { get { return Properties.Image; } }
		/// <summary>
		/// Kept on the control itself rather than in Properties, so CopyFrom does not carry it
		/// across.
		/// </summary>
		protected internal int ObjectId { get; set; }
	}
}
