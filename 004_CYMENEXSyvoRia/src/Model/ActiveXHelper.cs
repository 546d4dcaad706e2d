/*
 * Maps ActiveX form control names such as "Forms.CheckBox.1" to brace-wrapped uppercase GUID
 * strings and back. It also reads such a GUID from the first 16 bytes of a control's binary
 * content and decides whether a control is exported. ActiveXObjectProperty holds a named string
 * value with an optional font and picture, each created only on first access.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ActiveXObjectProperty : ISupportsCopyFrom<ActiveXObjectProperty>, ICloneable<ActiveXObjectProperty> {
		/// <summary>
		/// Stays null until Font is read or CopyFrom copies a font in, and HasFont reports this
		/// without creating one.
		/// </summary>
		ActiveXFontObject font;
		ActiveXPictureObject picture;

		public string Name { get; set; }
		public string Value { get; set; }
		public bool HasFont { get { return font != null; } }
		public ActiveXFontObject Font { get { return font ?? (font = new ActiveXFontObject()); } }
		public bool HasPicture { get { return picture != null; } }
		public ActiveXPictureObject Picture {
			get {
				return picture ?? (picture = new ActiveXPictureObject());
			}
		}
		#region ISupportsCopyFrom<ActiveXObjectProperty> Members
		public void CopyFrom(ActiveXObjectProperty source) {
			this.Name = source.Name;
			this.Value = source.Value;
			// A source without a font or picture clears this instance's. Otherwise the data is
			// copied into this instance's own object, created through the getter if needed, rather
			// than sharing the source's object.
			if (!source.HasFont)
				this.font = null;
			else
				this.Font.CopyFrom(source.Font);
			if (!source.HasPicture)
				this.picture = null;
			else
				this.Picture.CopyFrom(source.Picture);
		}
		#endregion

		#region ICloneable<ActiveXObjectProperty> Members

		/// <summary>
		/// Builds a new instance and fills it through CopyFrom, so the font and picture follow the
		/// same rules.
		/// </summary>
		public ActiveXObjectProperty Clone() {
			ActiveXObjectProperty result = new ActiveXObjectProperty();
			result.CopyFrom(this);
			return result;
		}

		#endregion
	}

	internal static class ActiveXHelper {
		#region Fields
		/// <summary>
		/// Both caches are built on first property access and reused afterwards.
		/// </summary>
		static Dictionary<string, string> activeXClassClassIds;
		static Dictionary<string, string> activeXClassNames;
		#endregion
		#region Properties
		public static Dictionary<string, string> ActiveXClassClassIds {
			get { return activeXClassClassIds ?? (activeXClassClassIds = GenerateActiveXGuides()); }
		}
		public static Dictionary<string, string> ActiveXClassNames {
			// The back table is built from its own freshly generated dictionary, not from the
			// instance cached in activeXClassClassIds.
			get { return activeXClassNames ?? (activeXClassNames = DictionaryUtils.CreateBackTranslationTable(GenerateActiveXGuides())); }
		}
		#endregion
		/// <summary>
		/// The keys are unique, so Add does not throw here, and each call returns a new dictionary.
		/// </summary>
		static Dictionary<string, string> GenerateActiveXGuides() {
			Dictionary<string, string> result = new Dictionary<string, string>();
			result.Add("Forms.CheckBox.1", "{8BD21D40-EC42-11CE-9E0D-00AA006002F3}");
			result.Add("Forms.ComboBox.1", "{8BD21D30-EC42-11CE-9E0D-00AA006002F3}");
			result.Add("Forms.CommandButton.1", "{D7053240-CE69-11CD-A777-00DD01143C57}");
			result.Add("Forms.Form.1", "{C62A69F0-16DC-11CE-9E98-00AA00574A4F}");
			result.Add("Forms.Frame.1", "{6E182020-F460-11CE-9BCD-00AA00608E01}");
			result.Add("Forms.HTML:Checkbox.1", "{5512D116-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.HTML:Hidden.1", "{5512D11C-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.HTML:Image.1", "{5512D112-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.HTML:Option.1", "{5512D118-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.HTML:Password.1", "{5512D11E-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.HTML:Reset.1", "{5512D114-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.HTML:Select.1", "{5512D122-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.HTML:Submitbutton.1", "{5512D110-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.HTML:Text.1", "{5512D11A-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.HTML:TextArea.1", "{5512D124-5CC6-11CF-8D67-00AA00BDCE1D}");
			result.Add("Forms.Image.1", "{4C599241-6926-101B-9992-00000B65C6F9}");
			result.Add("Forms.Label.1", "{978C9E23-D4B0-11CE-BF2D-00AA003F40D0}");
			result.Add("Forms.ListBox.1", "{8BD21D20-EC42-11CE-9E0D-00AA006002F3}");
			result.Add("Forms.MultiPage.1", "{46E31370-3F7A-11CE-BED6-00AA00611080}");
			result.Add("Forms.OptionButton.1", "{8BD21D50-EC42-11CE-9E0D-00AA006002F3}");
			result.Add("Forms.ScrollBar.1", "{DFD181E0-5E2F-11CE-A449-00AA004A803D}");
			result.Add("Forms.SpinButton.1", "{79176FB0-B7F2-11CE-97EF-00AA006D2776}");
			result.Add("Forms.TabStrip.1", "{EAE50EB0-4A62-11CE-BED6-00AA00611080}");
			result.Add("Forms.TextBox.1", "{8BD21D10-EC42-11CE-9E0D-00AA006002F3}");
			result.Add("Forms.ToggleButton.1", "{8BD21D60-EC42-11CE-9E0D-00AA006002F3}");
			return result;
		}
		#region TryGetClassIdFromBinaryContent
		public static bool TryGetClassIdFromBinaryContent(byte[] binaryContent, out string classId) {
			// classId is empty whenever the method returns false, for example for null input or a
			// 12-byte array.
			classId = String.Empty;
			if (binaryContent == null || binaryContent.Length < 16)
				return false;
			try {
				byte[] requiredBytes = new byte[16];
				Array.Copy(binaryContent, requiredBytes, 16);
				// The Guid(byte[]) constructor reads the first three fields little-endian.
				// ToString gives the hyphenated lowercase form, which is uppercased and wrapped in
				// braces to match the values in ActiveXClassClassIds.
				Guid guid = new Guid(requiredBytes);
				classId = "{" + guid.ToString().ToUpper() + "}";
				return true;
			}
			catch {
				return false;
			}
		}
		#endregion
		/// <summary>
		/// Export needs both a persistence mode other than None and a non-empty VBA project in the
		/// control's document model.
		/// </summary>
		public static bool ShouldExportActiveXControl(ActiveXFormControl control) {
			ActiveXControlData controlData = control.ControlData;
			return (controlData.Persistence != ActiveXPersistence.None) && !control.DocumentModel.VbaProjectContent.IsEmpty;
		}
	}
}
