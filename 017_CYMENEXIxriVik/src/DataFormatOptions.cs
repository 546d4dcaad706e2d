/*
 * Holds the clipboard settings for copying and pasting HTML, RTF and plain text, whether metafiles
 * and images may be pasted, and how images are referenced in copied HTML. Each text format is
 * governed by one RichEditClipboardMode field. The obsolete Allow* booleans read and write those
 * modes, and the internal Can* properties split a mode into separate copy and paste permissions.
 * Setters ignore an unchanged value and otherwise report the property name, old value and new
 * value through OnChanged. ResetCore writes the defaults through the setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using CYMENEX.IxriVik.Native;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native.Internal;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.API.Native;
namespace CYMENEX.IxriVik {
	#region DataFormatOptions
	[ComVisible(true)]
	public class DataFormatOptions : RichEditNotificationOptions {
		#region Fields
		bool allowMetafile;
		bool allowImage;
		HtmlImageSourceType htmlImageSourceType;
		string htmlImagePath;
		RichEditClipboardMode html;
		RichEditClipboardMode rtf;
		RichEditClipboardMode plainText;
		#endregion
		#region Properties
		[
		Obsolete("This property has become obsolete. Use the 'CYMENEX.IxriVik.DataFormatOptions.Html' property instead."),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(false),
		Description("Gets or sets whether to copy HTML content.")
		]
		public bool AllowHtml {
			// Reflects only whether HTML may be copied, so a PasteOnly value reads as false even
			// though pasting works.
			get { return Html == RichEditClipboardMode.CopyOnly || Html == RichEditClipboardMode.Enabled; }
			set {
				if (AllowHtml == value) return;
				// Setting true writes Enabled and setting false writes PasteOnly, so pasting stays
				// allowed either way. For example, with Html at CopyOnly, setting AllowHtml to
				// false changes Html to PasteOnly. That raises OnChanged for Html (CopyOnly to
				// PasteOnly) and then for AllowHtml (true to false).
				bool prevValue = AllowHtml;
				if (value)
					Html = RichEditClipboardMode.Enabled;
				else
					Html = RichEditClipboardMode.PasteOnly;
				OnChanged("AllowHtml", prevValue, value);
			}
		}
		[
		Obsolete("This property has become obsolete. Use the 'CYMENEX.IxriVik.DataFormatOptions.PlainText' property instead."),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(true),
		Description("Gets or sets whether to copy plain text data.")
		]
		public bool AllowPlainText {
			get { return PlainText == RichEditClipboardMode.CopyOnly || PlainText == RichEditClipboardMode.Enabled; }
			set {
				// Uses the same mapping as AllowHtml, applied to PlainText: true writes Enabled
				// and false writes PasteOnly. Two notifications follow, one for PlainText and one
				// for AllowPlainText.
				if (AllowPlainText == value) return;
				bool prevValue = AllowPlainText;
				if (value)
					PlainText = RichEditClipboardMode.Enabled;
				else
					PlainText = RichEditClipboardMode.PasteOnly;
				OnChanged("AllowPlainText", prevValue, value);
			}
		}
		[
		Obsolete("This property has become obsolete. Use the 'CYMENEX.IxriVik.DataFormatOptions.Rtf' property instead."),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		DefaultValue(true),
		Description("Gets or sets whether to copy RTF content.")
		]
		public bool AllowRtf {
			get { return Rtf == RichEditClipboardMode.CopyOnly || Rtf == RichEditClipboardMode.Enabled; }
			set {
				// Mirrors AllowHtml for Rtf. A write that does not flip the copy side, such as
				// false while Rtf is already PasteOnly, returns without touching Rtf.
				if (AllowRtf == value) return;
				bool prevValue = AllowRtf;
				if (value)
					Rtf = RichEditClipboardMode.Enabled;
				else
					Rtf = RichEditClipboardMode.PasteOnly;
				OnChanged("AllowRtf", prevValue, value);
			}
		}
		[
		DefaultValue(true),
		Description("Gets or sets whether to paste metafiles.")
		]
		public bool AllowMetafile {
			get { return allowMetafile; }
			set {
				if (allowMetafile == value)
					return;
				bool prevValue = AllowMetafile;
				allowMetafile = value;
				OnChanged("AllowMetafile", prevValue, value);
			}
		}
		[
		DefaultValue(true),
		Description("Gets or sets whether to paste images.")
		]
		public bool AllowImage {
			get { return allowImage; }
			set {
				if (allowImage == value)
					return;
				bool prevValue = AllowImage;
				allowImage = value;
				OnChanged("AllowImage", prevValue, value);
			}
		}
		[DefaultValue(RichEditClipboardMode.PasteOnly),
		Description("Gets or sets whether to copy or paste HTML content.")]
		public RichEditClipboardMode Html {
			get { return html; }
			set {
				if (html == value)
					return;
				RichEditClipboardMode prevValue = Html;
				html = value;
				OnChanged("Html", prevValue, value);
			}
		}
		[DefaultValue(RichEditClipboardMode.Enabled),
		Description("Gets or sets whether to copy or paste RTF content.")]
		public RichEditClipboardMode Rtf {
			get { return rtf; }
			set {
				if (rtf == value)
					return;
				RichEditClipboardMode prevValue = Rtf;
				rtf = value;
				OnChanged("Rtf", prevValue, value);
			}
		}
		[DefaultValue(RichEditClipboardMode.Enabled),
		Description("Gets or sets whether to copy or paste plain text.")]
		public RichEditClipboardMode PlainText {
			get { return plainText; }
			set {
				if (plainText == value)
					return;
				RichEditClipboardMode prevValue = PlainText;
				plainText = value;
				OnChanged("PlainText", prevValue, value);
			}
		}
		[DefaultValue(HtmlImageSourceType.Linked),
		Description("Specifies how images are included in the copied HTML content.")]
		public HtmlImageSourceType HtmlImageSourceType {
			get { return htmlImageSourceType; }
			set {
				if(htmlImageSourceType == value)
					return;
				HtmlImageSourceType prevValue = this.HtmlImageSourceType;
				htmlImageSourceType = value;
				OnChanged("HtmlImageSourceType", prevValue, value);
			}
		}
		[DefaultValue("")]
		[Description("Gets or sets a path to the image files linked as pictures in the copied document content.")]
		public string HtmlImagePath {
			get { return htmlImagePath; }
			set {
				// String equality compares contents, so assigning an equal string raises nothing.
				// Null and the empty string differ, so switching between them raises OnChanged.
				if (htmlImagePath == value)
					return;
				string prevValue = HtmlImagePath;
				htmlImagePath = value;
				OnChanged("HtmlImagePath", prevValue, value);
			}
		}
		#endregion
		#region Internal properties
		/// <summary>
		/// Both CanPasteRtf and CanCopyRtf are true only for Enabled. A CopyOnly Rtf allows copying
		/// but not pasting, PasteOnly allows pasting but not copying, and any other value allows
		/// neither. The same split applies to the plain-text and HTML pairs below.
		/// </summary>
		internal bool CanPasteRtf { get { return Rtf == RichEditClipboardMode.Enabled || Rtf == RichEditClipboardMode.PasteOnly; } }
		internal bool CanCopyRtf { get { return Rtf == RichEditClipboardMode.Enabled || Rtf == RichEditClipboardMode.CopyOnly; } }
		internal bool CanPastePlainText { get { return PlainText == RichEditClipboardMode.Enabled || PlainText == RichEditClipboardMode.PasteOnly; } }
		internal bool CanCopyPlainText { get { return PlainText == RichEditClipboardMode.Enabled || PlainText == RichEditClipboardMode.CopyOnly; } }
		internal bool CanPasteHtml { get { return Html == RichEditClipboardMode.Enabled || Html == RichEditClipboardMode.PasteOnly; } }
		internal bool CanCopyHtml { get { return Html == RichEditClipboardMode.Enabled || Html == RichEditClipboardMode.CopyOnly; } }
		#endregion
		/// <summary>
		/// Because each line goes through a setter, only options that differ from their defaults
		/// raise OnChanged. The defaults leave HTML paste-only, while RTF and plain text are
		/// enabled for both copy and paste, matching the DefaultValue attributes.
		/// </summary>
		protected internal override void ResetCore() {
			AllowMetafile = true;
			AllowImage = true;
			Html = RichEditClipboardMode.PasteOnly;
			Rtf = RichEditClipboardMode.Enabled;
			PlainText = RichEditClipboardMode.Enabled;
			HtmlImageSourceType = HtmlImageSourceType.Linked;
			HtmlImagePath = "";
		}
	}
	#endregion
}
