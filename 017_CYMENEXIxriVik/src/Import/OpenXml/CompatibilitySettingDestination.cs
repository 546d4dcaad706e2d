/*
 * Imports compatibility settings and structured document tags (content controls) from
 * WordprocessingML XML into the document model, with one destination object per XML element.
 * StructuredDocumentDestination pushes a StructuredDocumentTag onto the importer's stack when an
 * sdt opens, and the destinations under sdtPr fill that tag's Properties or create the concrete
 * control. When sdtPr closes, those properties are copied onto the control.
 * ContentControlContentDestination wraps the imported content in start and end runs, and the sdt
 * close registers the control, pops the tag and links the control to the enclosing one. sdtPr must
 * come before sdtContent and sdtEndPr, because those look up the current control when they are
 * created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.OpenXml {
	/// <summary>
	/// Handles one leaf element that names a compatibility setting in its WordprocessingML name
	/// attribute and writes the matching property of the model's CompatibilitySettings.
	/// </summary>
	public class CompatibilitySettingDestination : LeafElementDestination {
		public CompatibilitySettingDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The name is trimmed before use, so " doNotFlipMirrorIndents " still matches. A missing,
		/// empty or whitespace-only name skips the element, so ProcessSetting never sees an empty
		/// name.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string name = reader.GetAttribute("name", Importer.WordProcessingNamespaceConst);
			if (name != null)
				name = name.Trim();
			if (String.IsNullOrEmpty(name))
				return;
			ProcessSetting(reader, name);
		}
		/// <summary>
		/// Names match exactly and case-sensitively. On/off settings read their val attribute
		/// through GetWpSTOnOffValue. An unrecognised name trips Debug.Assert in debug builds;
		/// otherwise it changes nothing.
		/// </summary>
		void ProcessSetting(XmlReader reader, string name) {
			switch (name) {
				case "overrideTableStyleFontSizeAndJustification":
					Importer.DocumentModel.CompatibilitySettings.OverrideTableStyleFontSizeAndJustification = Importer.GetWpSTOnOffValue(reader, "val");
					break;
				case "doNotFlipMirrorIndents":
					Importer.DocumentModel.CompatibilitySettings.DoNotFlipMirrorIndents = Importer.GetWpSTOnOffValue(reader, "val");
					break;
				case "enableOpenTypeFeatures":
					Importer.DocumentModel.CompatibilitySettings.EnableOpenTypeFeatures = Importer.GetWpSTOnOffValue(reader, "val");
					break;
				case "differentiateMultirowTableHeaders":
					Importer.DocumentModel.CompatibilitySettings.DifferentiateMultirowTableHeaders = Importer.GetWpSTOnOffValue(reader, "val");
					break;
				case "compatibilityMode":
					// val is read as an integer with 0 as the fallback argument. A C# cast to an
					// enum does not validate, so a number with no named WordCompatibilityMode
					// member is stored unchanged.
					Importer.DocumentModel.CompatibilitySettings.CompatibilityMode = (WordCompatibilityMode)Importer.GetWpSTIntegerValue(reader, "val", 0);
					break;
				case "allowTextAfterFloatingTableBreak":
					Importer.DocumentModel.CompatibilitySettings.AllowTextAfterFloatingTableBreak = Importer.GetWpSTOnOffValue(reader, "val");
					break;
				case "allowHyphenationAtTrackBottom":
					Importer.DocumentModel.CompatibilitySettings.AllowHyphenationAtTrackBottom = Importer.GetWpSTOnOffValue(reader, "val");
					break;
				case "useWord2013TrackBottomHyphenation":
					Importer.DocumentModel.CompatibilitySettings.UseWord2013TrackBottomHyphenation = Importer.GetWpSTOnOffValue(reader, "val");
					break;
				default:
					Debug.Assert(false);
					break;
			}
		}
	}
	#region StructuredDocumentDestination (SDTs)
	/// <summary>
	/// Destination for an sdt element. It routes sdtPr, sdtEndPr and sdtContent through its table
	/// and hands any other child to the base class.
	/// </summary>
	public class StructuredDocumentDestination : ElementDestination {
		/// <summary>
		/// The table is static, so it is built once and shared by every instance.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("sdtPr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new StructuredDocumentPropertiesDestination(importer); });
			result.Add("sdtEndPr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new StructuredDocumentEndPropertiesDestination(importer); });
			result.Add("sdtContent", OnContentDestination);
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public StructuredDocumentDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		/// <summary>
		/// The tag is pushed before base processing, so every child destination created inside this
		/// sdt finds it as CurrentStructuredDocTag.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.StructuredDocumentTags.Push(new StructuredDocumentTag());
			base.ProcessElementOpen(reader);
		}
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			string localName = reader.LocalName;
			ElementHandler handler = null;
			if (ElementHandlerTable.TryGetValue(localName, out handler))
				return handler(Importer, reader);
			return base.ProcessCurrentElement(reader);
		}
		/// <summary>
		/// Index is taken from the list count before the add, so with three controls already
		/// registered the new one gets index 3. When content controls are not allowed, the index is
		/// still assigned but the control is not added to the list.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			ContentControlBase contentControl = Importer.CurrentStructuredDocTag.ContentControl;
			if (contentControl != null) {
				contentControl.Index = Importer.PieceTable.ContentControlList.Count;
				if (DocumentModel.DocumentCapabilities.ContentControlsAllowed)
					Importer.PieceTable.ContentControlList.Add(contentControl);
			}
			// The pop has to come before the parent link. After it, CurrentStructuredDocTag is the
			// enclosing sdt, and its control becomes Parent. For a top-level sdt the current tag
			// is null and Parent is left untouched.
			Importer.StructuredDocumentTags.Pop();
			if (contentControl != null && Importer.CurrentStructuredDocTag != null)
				contentControl.Parent = Importer.CurrentStructuredDocTag.ContentControl;
			base.ProcessElementClose(reader);
		}
		/// <summary>
		/// The choice depends on the state at the moment sdtContent opens. A control created by
		/// sdtPr sends the content to ContentControlContentDestination. If there is no control, or
		/// no current tag (handled by the null-conditional), the generic structured-content
		/// destination is used.
		/// </summary>
		static Destination OnContentDestination(WordProcessingMLBaseImporter importer, XmlReader reader) {
			if (importer.CurrentStructuredDocTag?.ContentControl != null)
				return new ContentControlContentDestination(importer);
			return new StructuredDocumentContentDestination(importer);
		}
	}
	/// <summary>
	/// Destination for sdtPr. Each known child either records one property into the current tag's
	/// Properties or creates the concrete control type.
	/// </summary>
	public class StructuredDocumentPropertiesDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable() {
				{ "id", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlIdDestination(importer); } },
				{ "tag", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlTagDestination(importer); } },
				{ "alias", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlAliasDestination(importer); } },
				{ "showingPlcHdr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlIsShowingPlcHdrDestination(importer); } },
				{ "placeholder", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlPlaceholderDestination(importer); } },
				{ "lock", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlLockDestination(importer); } },
				{ "temporary", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlTempDestination(importer); } },
				{ "color", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlColorDestination(importer); } },
				{ "appearance", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlAppearanceDestination(importer); } },

				{ "rPr", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new RunPropertiesDestination(importer, importer.Position.CharacterFormatting); } },

				{ "docPartObj", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlBuildingBlockGalleryDestination(importer); } },
				{ "text", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlPlainTextDestination(importer); } },
				{ "picture", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlPictureDestination(importer); } },
				{ "docPartList", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlBuildingBlockGalleryDestination(importer); } },
				{ "checkbox", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlCheckboxDestination(importer); } },
				{ "comboBox", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlComboBoxDestination(importer); } },
				{ "dropDownList", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlDropDownDestination(importer); } },
				{ "date", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlDateDestination(importer); } },
				{ "repeatingSection", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlGroupDestination(importer); } },
				{ "repeatingSectionItem", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new ContentControlGroupItemDestination(importer); } },
			};
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public StructuredDocumentPropertiesDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		/// <summary>
		/// Unlike StructuredDocumentDestination, an unknown child does not go to the base class. It
		/// goes to DocumentContentControlPropertiesDestination, which recognises docPart,
		/// docPartGallery and docPartCategory directly under sdtPr.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			string localName = reader.LocalName;
			ElementHandler handler = null;
			if (ElementHandlerTable.TryGetValue(localName, out handler))
				return handler(Importer, reader);
			return new DocumentContentControlPropertiesDestination(Importer);
		}
		/// <summary>
		/// Runs once all property children have been read, so Properties is complete here.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			StructuredDocumentTag info = Importer.CurrentStructuredDocTag;
			// If no type-specific child created a control, rich text is the default. Example: an
			// sdtPr with only id and alias gets a ContentControlRichText. If DocumentPart.Unique
			// is set, no default control is created, and sdtContent later goes to the generic
			// destination.
			if (info.ContentControl == null
				&& !info.Properties.DocumentPart.Unique)
				info.ContentControl = new ContentControlRichText(Importer.PieceTable);
			// A watermark document part keeps its control but gets none of the collected
			// properties.
			if (info.ContentControl != null && !info.Properties.DocumentPart.IsWatermark) {
				ContentControlBase contentControl = info.ContentControl;
				contentControl.ID = info.Properties.ID;
				contentControl.Alias = info.Properties.Alias;
				contentControl.Tag = info.Properties.Tag;
				contentControl.Placeholder = info.Properties.Placeholder;
				contentControl.ControlCantBeDeleted = info.Properties.ControlCantBeDeleted;
				contentControl.ContentIsReadonly = info.Properties.ContentIsReadonly;
				contentControl.Color = info.Properties.Color;
				contentControl.AppearanceType = info.Properties.AppearanceType;
				// The formatting is cloned from the importer's position as it stands after any rPr
				// child has been applied. The clone keeps later position changes from reaching the
				// control.
				contentControl.CharacterFormatting = Importer.Position.CharacterFormatting.Clone();
			}
		}
	}
	/// <summary>
	/// Destination for sdtEndPr. Only rPr gets special routing; every other child is handled as in
	/// a run.
	/// </summary>
	public class StructuredDocumentEndPropertiesDestination : RunDestination {
		readonly ContentControlBuildingBlockGallery control;
		public StructuredDocumentEndPropertiesDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// The control is captured once, at construction. The "as" cast leaves it null for
			// anything other than a building-block gallery, so other control types ignore the end
			// formatting.
			control = Importer.CurrentStructuredDocTag.ContentControl as ContentControlBuildingBlockGallery;
		}
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			string localName = reader.LocalName;
			if (localName == "rPr")
				return OnRunProperties(Importer, reader);
			return base.ProcessCurrentElement(reader);
		}
		public override void ProcessElementClose(XmlReader reader) {
			// Cloned at close, after any rPr child has updated the position's character
			// formatting.
			if (control != null)
				control.CharacterEndFormatting = Importer.Position.CharacterFormatting.Clone();
		}
	}
	/// <summary>
	/// Sends the three docPart-related elements to the same DocumentPartDestination. Other children
	/// fall back to the ElementDestination default.
	/// </summary>
	public class DocumentContentControlPropertiesDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable() {
				{ "docPart", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new DocumentPartDestination(importer); } },
				{ "docPartGallery", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new DocumentPartDestination(importer); } },
				{ "docPartCategory", delegate(WordProcessingMLBaseImporter importer, XmlReader reader) { return new DocumentPartDestination(importer); } },
			};
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public DocumentContentControlPropertiesDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
	}
	/// <summary>
	/// Destination for sdtContent when the current tag already holds a control. It accepts
	/// body-level and run-level elements, and nested sdt elements start a new
	/// StructuredDocumentDestination.
	/// </summary>
	public class ContentControlContentDestination : BodyDestinationBase {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Taken from the current tag in the constructor. OnContentDestination creates this
		/// destination only when that control is non-null.
		/// </summary>
		readonly ContentControlBase control;

		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("r", OnRun);
			result.Add("p", OnParagraph);
			result.Add("tbl", BodyDestinationBase.OnTable);
			result.Add("bookmarkStart", BodyDestinationBase.OnBookmarkStart);
			result.Add("bookmarkEnd", BodyDestinationBase.OnBookmarkEnd);
			result.Add("permStart", BodyDestinationBase.OnRangePermissionStart);
			result.Add("permEnd", BodyDestinationBase.OnRangePermissionEnd);
			result.Add("commentRangeStart", BodyDestinationBase.OnCommentStart);
			result.Add("commentRangeEnd", BodyDestinationBase.OnCommentEnd);
			result.Add("sdt", OnStructuredDocumentTag);
			result.Add("oMathPara", BodyDestinationBase.OnMathParagraph);
			result.Add("altChunk", OnAltChunk);
			result.Add("customXml", BodyDestinationBase.OnCustomXml);
			result.Add("del", BodyDestinationBase.OnDeleted);
			result.Add("ins", BodyDestinationBase.OnInserted);
			result.Add("moveFromRangeStart", BodyDestinationBase.OnContainerMoveFromStart);
			result.Add("moveFromRangeEnd", BodyDestinationBase.OnContainerMoveFromEnd);
			result.Add("moveToRangeStart", BodyDestinationBase.OnContainerMoveToStart);
			result.Add("moveToRangeEnd", BodyDestinationBase.OnContainerMoveToEnd);
			result.Add("moveFrom", BodyDestinationBase.OnMoveFrom);
			result.Add("moveTo", BodyDestinationBase.OnMoveTo);
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public ContentControlContentDestination(WordProcessingMLBaseImporter importer) : base(importer) {
			control = Importer.CurrentStructuredDocTag.ContentControl;
		}
		/// <summary>
		/// The start run is inserted before base processing, so it comes before every run imported
		/// from the content. When content controls are not allowed, no run is inserted and
		/// StartRunIndex is left unchanged.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			if (DocumentModel.DocumentCapabilities.ContentControlsAllowed)
				control.StartRunIndex = Importer.PieceTable.InsertContentControlStartRun(control, Importer.Position, false);
			base.ProcessElementOpen(reader);
		}
		/// <summary>
		/// Elements missing from this table are looked up in the tables of enclosing destinations
		/// rather than rejected.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			string localName = reader.LocalName;
			ElementHandler handler = null;
			if (ElementHandlerTable.TryGetValue(localName, out handler))
				return handler(Importer, reader);
			else
				return SearchInnerElementHandlerTable(reader, localName);
		}
		/// <summary>
		/// When content controls are not allowed, nothing is inserted, so the start and end runs
		/// are either both present or both absent.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			if (!DocumentModel.DocumentCapabilities.ContentControlsAllowed)
				return;
			Importer.PieceTable.InsertContentControlEndRun(control, Importer.Position, false);
			// Temporary is applied here, not at sdtPr close, taking the value the properties hold
			// at the end of the content.
			control.IsTemporary = Importer.CurrentStructuredDocTag.Properties.IsTemporary;
			// Only run-level controls reset the model's record of the last inserted run for this
			// piece table.
			if (control.ContentControlTagType == ControlContentType.Run)
				Importer.DocumentModel.InnerLastInsertedRunInfo.Reset(Importer.PieceTable);
		}
		/// <summary>
		/// Finds a handler for an unknown child in the enclosing destinations. Example: with the
		/// stack [Body, Paragraph, this] and a child that only Paragraph knows, this is set aside,
		/// Paragraph's table matches, and the handler runs with the stack as [Body, Paragraph]. The
		/// removed entries are then pushed back.
		/// </summary>
		Destination SearchInnerElementHandlerTable(XmlReader reader, string localName) {
			Stack<Destination> removedDestinations = new Stack<Destination>();
			// The top entry is set aside first, so the search starts below it.
			removedDestinations.Push(Importer.DestinationStack.Pop());
			ElementHandler handler = null;
			Destination handlerDestination = null;
			while (handler == null && Importer.DestinationStack.Count > 0) {
				handlerDestination = Importer.DestinationStack.Peek();
				// A destination that is not an ElementDestination stays on the stack and ends the
				// loop without a handler; only a failed table lookup pops and keeps searching
				// outward.
				if (!(handlerDestination is ElementDestination))
					break;
				// A successful lookup leaves that destination on the stack and ends the loop with
				// the handler set.
				if ((handlerDestination as ElementDestination)?.ElementHandlerTable.TryGetValue(localName, out handler) == false)
					removedDestinations.Push(Importer.DestinationStack.Pop());
			}
			// If no table matched, the base class handles the element while the searched entries
			// are still removed.
			if (handler == null)
				handlerDestination = base.ProcessCurrentElement(reader);
			else
				handlerDestination = handler(Importer, reader);
			// Popping from the holding stack returns the entries in the reverse order of their
			// removal, which restores the original stack order exactly.
			while (removedDestinations.Count > 0)
				Importer.DestinationStack.Push(removedDestinations.Pop());
			return handlerDestination;
		}
		static Destination OnAltChunk(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new AltChunkDestination(importer, true);
		}
		static Destination OnRun(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateRunDestination();
		}
		static Destination OnParagraph(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateParagraphDestination();
		}
		static Destination OnStructuredDocumentTag(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new StructuredDocumentDestination(importer);
		}
	}
	/// <summary>
	/// Reads the children of a checkbox definition. Values and font names come from the W14
	/// namespace.
	/// </summary>
	public class ContentControlCheckBoxContentDestination : WordProcessingMLBaseTransparentDestination {
		readonly ContentControlCheckbox control;
		public ContentControlCheckBoxContentDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			// The "as" cast gives null unless ContentControlCheckboxDestination has already set a
			// checkbox as the current control.
			control = Importer.CurrentStructuredDocTag.ContentControl as ContentControlCheckbox;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string localName = reader.LocalName;
			string charValue = reader.GetAttribute("val", Importer.W14NamespaceConst);
			ushort ch = 0;
			// val is parsed as hexadecimal; for example "41" gives 65, which is cast to the
			// character 'A'. A missing or non-hex val makes the state elements fall back to the
			// checkbox's default characters.
			bool isOkConvertToNumber = ushort.TryParse(charValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ch);
			string fontName = reader.GetAttribute("font", Importer.W14NamespaceConst);

			switch (localName) {
				case "checked":
					// For checked, the same val string is read as an on/off value, with false when
					// it cannot be read.
					control.Checked = Importer.GetOnOffValue(charValue, false);
					break;
				case "checkedState":
					control.CheckedStyle = new CheckBoxStateStyle((char)(isOkConvertToNumber ? ch : ContentControlCheckbox.DefaultCheckedChar),
																	fontName);
					break;
				case "uncheckedState":
					control.UncheckedStyle = new CheckBoxStateStyle((char)(isOkConvertToNumber ? ch : ContentControlCheckbox.DefaultUncheckedChar),
																	fontName);
					break;
			}
		}
	}
	/// <summary>
	/// Adds one list item to a combo box or drop-down list for each child of its definition.
	/// </summary>
	public class ContentControlIListDestination : WordProcessingMLBaseTransparentDestination {
		readonly ListContentControl control;
		public ContentControlIListDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			control = Importer.CurrentStructuredDocTag.ContentControl as ListContentControl;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string value = reader.GetAttribute("value", Importer.WordProcessingNamespaceConst);
			string text = reader.GetAttribute("displayText", Importer.WordProcessingNamespaceConst);
			// Without displayText, the value is shown and the stored value becomes empty. Example:
			// value="A" alone gives text "A" and value "". If both are missing, the text is null.
			if (string.IsNullOrEmpty(text)) {
				text = value;
				value = string.Empty;
			}
			control.Items.Add(new ContentControlListItem(control, value, text));
		}
	}
	/// <summary>
	/// Reads the children of a date control's definition into the ContentControlDate set up by its
	/// sdtPr handler.
	/// </summary>
	public class ContentControlDateContentDestination : WordProcessingMLBaseTransparentDestination {
		readonly ContentControlDate control;
		public ContentControlDateContentDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
			control = Importer.CurrentStructuredDocTag.ContentControl as ContentControlDate;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string localName = reader.LocalName;
			string value = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			switch (localName) {
				case "dateFormat":
					control.DateFormat = value;
					break;
				case "lid":
					// DateFormat is saved before Culture is assigned and written back afterwards,
					// so a format read earlier survives whatever the Culture setter does to it. A
					// missing or unknown culture name makes the CultureInfo constructor throw.
					string format = control.DateFormat;
					control.Culture = new CultureInfo(value);
					control.DateFormat = format;
					break;
				case "storeMappedDataAs":
					control.DateStorageFormat = GetDateStorageType(value);
					break;
				case "calendar":
					control.CalendarType = value;
					break;
			}
		}
		/// <summary>
		/// Maps the storage attribute. "text", an unknown value and null all give Text.
		/// </summary>
		DateStorageType GetDateStorageType(string value) {
			switch (value) {
				case "date":
					return DateStorageType.Date;
				case "dateTime":
					return DateStorageType.DateTime;
				case "text":
				default:
					return DateStorageType.Text;
			}
		}
	}
	public class ContentControlIdDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlIdDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			// Parsed as an integer, with -1 passed as the fallback for a missing or unparsable
			// val.
			Importer.CurrentStructuredDocTag.Properties.ID = Importer.GetIntegerValue(val, System.Globalization.NumberStyles.Integer, -1);
		}
	}
	public class ContentControlAliasDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlAliasDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			// Stored as read, so a missing attribute leaves Alias null.
			Importer.CurrentStructuredDocTag.Properties.Alias = val;
		}
	}
	public class ContentControlTagDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlTagDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.CurrentStructuredDocTag.Properties.Tag = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
		}
	}
	public class ContentControlIsShowingPlcHdrDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlIsShowingPlcHdrDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// The element's presence alone sets the flag; any val attribute is ignored. Combo
			// boxes and drop-down lists copy this flag when they open, so it affects them only if
			// it appears earlier in sdtPr.
			Importer.CurrentStructuredDocTag.Properties.IsShowingPlcHdr = true;
		}
	}
	public class ContentControlPlaceholderDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlPlaceholderDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Creates an empty placeholder. Every child element is then routed to
			// DocumentPartDestination.
			Importer.CurrentStructuredDocTag.Properties.Placeholder = new ContentControlPlaceholder();
		}
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			return new DocumentPartDestination(Importer);
		}
	}
	public class ContentControlLockDestination : WordProcessingMLBaseTransparentDestination {
		const string sdtLocked = "sdtLocked";
		const string contentLocked = "contentLocked";
		const string sdtContentLocked = "sdtContentLocked";

		public ContentControlLockDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Mapping: sdtLocked blocks deletion, contentLocked makes the content read-only, and
		/// sdtContentLocked does both. A missing or other value clears both flags.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			Importer.CurrentStructuredDocTag.Properties.ControlCantBeDeleted = ((val == sdtLocked) || (val == sdtContentLocked));
			Importer.CurrentStructuredDocTag.Properties.ContentIsReadonly = ((val == contentLocked) || (val == sdtContentLocked));
		}
	}
	public class ContentControlTempDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlTempDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.CurrentStructuredDocTag.Properties.IsTemporary = true;
		}
	}
	public class ContentControlColorDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlColorDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string rgbColor = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			// An empty or missing value leaves the previous Color in place.
			if (!string.IsNullOrEmpty(rgbColor))
				Importer.CurrentStructuredDocTag.Properties.Color = CYMENEX.Data.Utils.MarkupLanguageColorParser.ParseColor(rgbColor);
		}
	}
	public class ContentControlAppearanceDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlAppearanceDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Read from the W15 namespace. "tags" and "hidden" map to their members; anything
			// else, including null, gives Default.
			Importer.CurrentStructuredDocTag.Properties.AppearanceType = this.ParseAppearanceValue(reader.GetAttribute("val", Importer.W15NamespaceConst));
		}
		ContentControlAppearanceType ParseAppearanceValue(string value) {
			switch (value) {
				case "tags":
					return ContentControlAppearanceType.Tags;
				case "hidden":
					return ContentControlAppearanceType.Hidden;
				default:
					return ContentControlAppearanceType.Default;
			}
		}
	}
	public class ContentControlPlainTextDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlPlainTextDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Replaces any control already set on the tag. multiLine defaults to false when absent.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			ContentControlPlainText control = new ContentControlPlainText(Importer.PieceTable);
			control.IsMultiline = Importer.GetWpSTOnOffValue(reader, "multiLine", false);
			Importer.CurrentStructuredDocTag.ContentControl = control;
			Importer.CurrentStructuredDocTag.Properties.Type = ContentControlType.PlainText;
		}
	}
	public class ContentControlPictureDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlPictureDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.CurrentStructuredDocTag.ContentControl = new ContentControlPicture(Importer.PieceTable);
			Importer.CurrentStructuredDocTag.Properties.Type = ContentControlType.Picture;
		}
	}
	/// <summary>
	/// Shared by docPartObj and docPartList. The gallery control is created on open and its
	/// document-part fields are filled on close.
	/// </summary>
	public class ContentControlBuildingBlockGalleryDestination : DocumentPartDestination {
		ContentControlBuildingBlockGallery control;
		public ContentControlBuildingBlockGalleryDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			control = new ContentControlBuildingBlockGallery(Importer.PieceTable);
			// Setting the control here keeps sdtPr's close from creating the default rich-text
			// control.
			Importer.CurrentStructuredDocTag.ContentControl = control;
			Importer.CurrentStructuredDocTag.Properties.Type = ContentControlType.BuildingBlockGallery;
			base.ProcessElementOpen(reader);
		}
		public override void ProcessElementClose(XmlReader reader) {
			// Copies the gallery, category and unique values that the current tag's DocumentPart
			// holds at close, after this element's children have been processed.
			control.DocPartGallery = Importer.CurrentStructuredDocTag.Properties.DocumentPart.GalleryName;
			control.DocPartCategory = Importer.CurrentStructuredDocTag.Properties.DocumentPart.CategoryName;
			control.DocPartUnique = Importer.CurrentStructuredDocTag.Properties.DocumentPart.Unique;
			base.ProcessElementClose(reader);
		}
	}
	public class ContentControlCheckboxDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlCheckboxDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Creates the checkbox on open, so the state children read by
			// ContentControlCheckBoxContentDestination find it as the current control.
			Importer.CurrentStructuredDocTag.ContentControl = new ContentControlCheckbox(Importer.PieceTable);
			Importer.CurrentStructuredDocTag.Properties.Type = ContentControlType.Checkbox;
		}
		/// <summary>
		/// Every child goes to the checkbox-content destination, which ignores names it does not
		/// recognise.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			return new ContentControlCheckBoxContentDestination(Importer);
		}
	}
	public class ContentControlComboBoxDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlComboBoxDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// IsPlaceholderSelected copies IsShowingPlcHdr at open time; a showingPlcHdr element that
		/// comes later does not update it.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.CurrentStructuredDocTag.ContentControl = new ContentControlComboBox(Importer.PieceTable) {
				IsPlaceholderSelected = Importer.CurrentStructuredDocTag.Properties.IsShowingPlcHdr
			};
			Importer.CurrentStructuredDocTag.Properties.Type = ContentControlType.ComboBox;
		}
		/// <summary>
		/// Every child is treated as a list item.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			return new ContentControlIListDestination(Importer);
		}
	}
	public class ContentControlDropDownDestination : WordProcessingMLBaseTransparentDestination {
		public ContentControlDropDownDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Same as the combo box: IsPlaceholderSelected is fixed from the flag as it stands when
		/// this element opens.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.CurrentStructuredDocTag.ContentControl = new ContentControlDropDownList(Importer.PieceTable) {
				IsPlaceholderSelected = Importer.CurrentStructuredDocTag.Properties.IsShowingPlcHdr
			};
			Importer.CurrentStructuredDocTag.Properties.Type = ContentControlType.DropDownList;
		}
		/// <summary>
		/// Every child is treated as a list item of the drop-down list.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			return new ContentControlIListDestination(Importer);
		}
	}
	#endregion
}
