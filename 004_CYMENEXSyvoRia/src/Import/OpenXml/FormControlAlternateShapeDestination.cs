/*
 * Turns a drawing shape that stands in for a form control into a FormControlBase and adds it to
 * the current drawing-objects container. FormControlAlternateShapeDestination binds its
 * CreateFormControl method into a FormControlCreator delegate and hands it unchanged down the
 * nvSpPr, cNvPr, extLst and ext destinations; on the way, cNvPr writes the shape's id and name
 * into the shared DrawingObject. The spPr and txBody handlers need the form control to exist
 * already, so they only do work when nvSpPr has come first and created it; otherwise their content
 * is skipped. On close the drawing object's update is ended and the control, if any, is added to
 * the container.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region FormControlAlternateShapeDestination
	public class FormControlAlternateShapeDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly DrawingObject drawingObject;
		/// <summary>
		/// Stays null until CreateFormControl finds matching properties and an ObjectType with a
		/// case; both child handlers and ProcessElementClose test it for null.
		/// </summary>
		FormControlBase formControl;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("nvSpPr", OnNonVisualShapeProperties);
			result.Add("spPr", OnShapeProperties);
			result.Add("txBody", OnShapeTextBody);
			return result;
		}
		public FormControlAlternateShapeDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObject)
			: base(importer) {
			Guard.ArgumentNotNull(drawingObject, "drawingObject");
			this.drawingObject = drawingObject;
			this.formControl = null;
		}
		internal RelationBasedImporter Importer { get { return (RelationBasedImporter)base.Importer; } }
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementClose(XmlReader reader) {
			// Runs whether or not a form control was created.
			drawingObject.EndUpdate();
			if (formControl != null)
				Importer.CurrentDrawingObjectsContainer.DrawingObjects.Add(formControl);
		}
		static FormControlAlternateShapeDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (FormControlAlternateShapeDestination)importer.PeekDestination();
		}
		void CreateFormControl(int shapeId) {
			FormControlProperties properties;
			// First tries the id passed to the delegate, then the id read from cNvPr. For example,
			// if no properties are registered under 1025 but some are registered under cNvPr id 3,
			// the ones under 3 are used.
			if (!Importer.TryGetFormControlProperties(shapeId, out properties)) {
				if (!Importer.TryGetFormControlProperties(drawingObject.Properties.Id, out properties))
					return;
			}
			Worksheet sheet = Importer.CurrentWorksheet;
			// ObjectType values without a case here leave formControl unchanged.
			switch (properties.ObjectType) {
				case ObjectType.Button:
					formControl = new ButtonFormControl(drawingObject, sheet, properties);
					break;
				case ObjectType.Checkbox:
					formControl = new CheckBoxFormControl(drawingObject, sheet, properties);
					break;
				case ObjectType.Drop:
					formControl = new ComboBoxFormControl(drawingObject, sheet, properties);
					break;
				case ObjectType.GBox:
					formControl = new GroupBoxFormControl(drawingObject, sheet, properties);
					break;
				case ObjectType.Label:
					formControl = new LabelFormControl(drawingObject, sheet, properties);
					break;
				case ObjectType.List:
					formControl = new ListBoxFormControl(drawingObject, sheet, properties);
					break;
				case ObjectType.Radio:
					formControl = new OptionButtonFormControl(drawingObject, sheet, properties);
					break;
				case ObjectType.Scroll:
					formControl = new ScrollBarFormControl(drawingObject, sheet, properties);
					break;
				case ObjectType.Spin:
					formControl = new SpinButtonFormControl(drawingObject, sheet, properties);
					break;
				// Pict maps to the ActiveX control type.
				case ObjectType.Pict:
					formControl = new ActiveXFormControl(drawingObject, sheet, properties);
					break;
			}
			// The hidden flag is copied onto the drawing object that the new control wraps.
			if (formControl != null)
				formControl.DrawingObject.Properties.Hidden = properties.IsHidden;
		}
		static Destination OnNonVisualShapeProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			// The delegate is bound to this instance, so a call from deeper destinations fills
			// this instance's formControl.
			return new FormControlNonVisualShapePropertiesDestination(importer, GetThis(importer).drawingObject, new FormControlCreator(GetThis(importer).CreateFormControl));
		}
		static Destination OnShapeProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			FormControlBase formControl = GetThis(importer).formControl;
			// Skips the whole spPr subtree when no control exists yet, for example when spPr comes
			// before nvSpPr or no properties matched.
			if (formControl == null)
				return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
			return new ShapePropertiesDestination(importer, formControl.ShapeProperties);
		}
		static Destination OnShapeTextBody(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			FormControlBase formControl = GetThis(importer).formControl;
			if (formControl == null)
				return new EmptyDestination<SpreadsheetMLBaseImporter>(importer);
			return new TextPropertiesDestination(importer, formControl.TextProperties);
		}
	}
	#endregion
	#region FormControlNonVisualShapePropertiesDestination
	/// <summary>
	/// Passes the shared drawing object and the creator delegate through to the cNvPr destination
	/// and handles no other child element.
	/// </summary>
	public class FormControlNonVisualShapePropertiesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly DrawingObject drawingObject;
		readonly FormControlCreator formControlCreator;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("cNvPr", OnNonVisualDrawingProperties);
			return result;
		}
		public FormControlNonVisualShapePropertiesDestination(SpreadsheetMLBaseImporter importer, DrawingObject drawingObject, FormControlCreator formControlCreator)
			: base(importer) {
			Guard.ArgumentNotNull(drawingObject, "drawingObject");
			Guard.ArgumentNotNull(formControlCreator, "formControlCreator");
			this.drawingObject = drawingObject;
			this.formControlCreator = formControlCreator;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static FormControlNonVisualShapePropertiesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (FormControlNonVisualShapePropertiesDestination)importer.PeekDestination();
		}
		static Destination OnNonVisualDrawingProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new FormControlNonVisualDrawingProperties(importer, GetThis(importer).drawingObject, GetThis(importer).formControlCreator);
		}
	}
	#endregion
	#region FormControlNonVisualDrawingProperties
	/// <summary>
	/// Fills the drawing object's id and name from cNvPr and forwards the creator delegate into the
	/// extension list.
	/// </summary>
	public class FormControlNonVisualDrawingProperties : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly DrawingObject drawingObject;
		readonly FormControlCreator formControlCreator;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("extLst", OnExtensionList);
			return result;
		}
		public FormControlNonVisualDrawingProperties(SpreadsheetMLBaseImporter importer, DrawingObject drawingObject, FormControlCreator formControlCreator) : base(importer) {
			Guard.ArgumentNotNull(drawingObject, "drawingObject");
			Guard.ArgumentNotNull(formControlCreator, "formControlCreator");
			this.drawingObject = drawingObject;
			this.formControlCreator = formControlCreator;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// A missing id yields int.MinValue, and CreateFormControl then uses that value for its
			// fallback lookup.
			drawingObject.Properties.Id = Importer.GetIntegerValue(reader, "id", int.MinValue);
			drawingObject.Properties.Name = Importer.ReadAttribute(reader, "name");
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static FormControlNonVisualDrawingProperties GetThis(SpreadsheetMLBaseImporter importer) {
			return (FormControlNonVisualDrawingProperties)importer.PeekDestination();
		}
		static Destination OnExtensionList(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new FormControlExtensionsDestination(importer, GetThis(importer).formControlCreator);
		}
	}
	#endregion
	#region FormControlExtensionsDestination
	/// <summary>
	/// Forwards the creator delegate into each ext child of the extension list.
	/// </summary>
	public class FormControlExtensionsDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		readonly FormControlCreator formControlCreator;
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("ext", OnExt);
			return result;
		}
		public FormControlExtensionsDestination(SpreadsheetMLBaseImporter importer, FormControlCreator formControlCreator) : base(importer) {
			Guard.ArgumentNotNull(formControlCreator, "formControlCreator");
			this.formControlCreator = formControlCreator;
		}
		static FormControlExtensionsDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (FormControlExtensionsDestination)importer.PeekDestination();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		static Destination OnExt(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			return new FormControlExtensionDestination(importer, GetThis(importer).formControlCreator);
		}
	}
	#endregion
}
