using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Text;

namespace CYMENEX.IxriVik.Import
{
	#region MhtDocumentImporterOptions

	/// <summary>
	/// Contains options defining the behavior of the MHT document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class MhtDocumentImporterOptions : HtmlDocumentImporterOptions
	{
		/// <summary>
		/// SourceUri always reads as empty and ignores assignments, so it is never used for this
		/// format.
		/// </summary>
		[
		Description("Overrides the corresponding property of the base class to hide it."),
		ExcludeFromWpf
		]
		public override string SourceUri { get { return String.Empty; } set { } }

		protected internal override DocumentFormat Format { get { return DocumentFormat.Mht; } }

		protected internal override bool ShouldSerializeEncoding()
		{
			// Encoding is persisted only when it differs from the empty-encoding instance that
			// ResetEncoding and ResetCore assign. The static Object.Equals also copes with a null
			// Encoding.
			return !Object.Equals(CYMENEX.Utils.EmptyEncoding.Instance, Encoding);
		}
		protected internal override void ResetEncoding()
		{
			this.Encoding = CYMENEX.Utils.EmptyEncoding.Instance;
		}
		protected internal override void ResetCore()
		{
			base.ResetCore();
			// This must follow base.ResetCore so that the empty encoding replaces whatever
			// encoding the base reset assigned.
			this.Encoding = CYMENEX.Utils.EmptyEncoding.Instance;
		}
	}

	#endregion
	#region OpenXmlDocumentImporterOptions

	/// <summary>
	/// Contains options defining the behavior of the openxml format document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class OpenXmlDocumentImporterOptions : XmlBasedDocumentImporterOptions
	{
		protected internal override DocumentFormat Format { get { return DocumentFormat.OpenXml; } }

		#region IgnoreDeletedText

		bool ignoreDeletedText = false;

		/// <summary>
		/// Specifies whether the text deleted using the MS Word Track Changes feature is ignored when loading a document in OpenXML format.
		/// </summary>
		[Description("Specifies whether the text deleted using the MS Word Track Changes feature is ignored when loading a document in OpenXML format."), DefaultValue(false), NotifyParentProperty(true), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool IgnoreDeletedText
		{
			get { return ignoreDeletedText; }
			set
			{
				// An unchanged value returns before OnChanged, so listeners are notified only on a
				// real change.
				if (value == ignoreDeletedText)
					return;
				ignoreDeletedText = value;
				// Passing !value as the old value is valid only because the early return above
				// guarantees the flag actually flipped.
				OnChanged("IgnoreDeletedText", !value, value);
			}
		}

		#endregion
		#region IgnoreInsertedText

		bool ignoreInsertedText = false;

		/// <summary>
		/// Specifies whether the text inserted using the MS Word Track Changes feature is ignored when loading a document in OpenXML format.
		/// </summary>
		[Description("Specifies whether the text inserted using the MS Word Track Changes feature is ignored when loading a document in OpenXML format."), DefaultValue(false), NotifyParentProperty(true), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool IgnoreInsertedText
		{
			get { return ignoreInsertedText; }
			set
			{
				// As with IgnoreDeletedText, assigning the current value raises no notification.
				if (value == ignoreInsertedText)
					return;
				ignoreInsertedText = value;
				OnChanged("IgnoreInsertedText", !value, value);
			}
		}
		#endregion

		protected internal override void ResetCore()
		{
			base.ResetCore();
			// Resetting through the properties raises a change notification only for a flag that
			// was true.
			IgnoreDeletedText = false;
			IgnoreInsertedText = false;
		}
		public override void CopyFrom(CYMENEX.Office.Import.IImporterOptions value)
		{
			base.CopyFrom(value);
			// Any other options type yields null here, so only the settings that the base class
			// copies are taken from it.
			OpenXmlDocumentImporterOptions openXmlValue = value as OpenXmlDocumentImporterOptions;
			if (openXmlValue != null)
			{
				this.IgnoreDeletedText = openXmlValue.IgnoreDeletedText;
				// The source's field holds the same value its IgnoreInsertedText property returns,
				// so both flags are copied alike.
				this.IgnoreInsertedText = openXmlValue.ignoreInsertedText;
			}
		}
	}

	#endregion
	#region DocmDocumentImporterOptions
	/// <summary>
	/// Contains options defining the behavior of Microsoft Office Open XML (.docm) format document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class DocmDocumentImporterOptions : OpenXmlDocumentImporterOptions
	{
		/// <summary>
		/// Only the format differs. The tracked-change flags, reset and copy are inherited from
		/// OpenXmlDocumentImporterOptions.
		/// </summary>
		protected internal override DocumentFormat Format { get { return DocumentFormat.Docm; } }
	}

	#endregion
	#region DotxDocumentImporterOptions
	/// <summary>
	/// Contains options defining the behavior of Microsoft Office Open XML (.dotx) format document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class DotxDocumentImporterOptions : OpenXmlDocumentImporterOptions
	{
		protected internal override DocumentFormat Format { get { return DocumentFormat.Dotx; } }
	}

	#endregion
	#region DotmDocumentImporterOptions
	/// <summary>
	/// Contains options defining the behavior of Microsoft Office Open XML (.dotm) format document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class DotmDocumentImporterOptions : OpenXmlDocumentImporterOptions
	{
		protected internal override DocumentFormat Format { get { return DocumentFormat.Dotm; } }
	}

	#endregion

	#region FlatOpcDocumentImporterOptions
	/// <summary>
	/// Contains options defining the behavior of the Flat OPC format document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class FlatOpcDocumentImporterOptions : OpenXmlDocumentImporterOptions
	{
		protected internal override DocumentFormat Format { get { return DocumentFormat.FlatOpc; } }
	}

	#endregion
	#region FlatOpcTemplateDocumentImporterOptions
	/// <summary>
	/// Contains options defining the behavior of the Flat OPC template format document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class FlatOpcTemplateDocumentImporterOptions : FlatOpcDocumentImporterOptions
	{
		/// <summary>
		/// Through FlatOpcDocumentImporterOptions, this type keeps the OpenXml tracked-change
		/// flags.
		/// </summary>
		protected internal override DocumentFormat Format { get { return DocumentFormat.FlatOpcTemplate; } }
	}

	#endregion
	#region FlatOpcMacroEnabledDocumentImporterOptions
	/// <summary>
	/// Contains options defining the behavior of the Flat OPC macro-enabled format document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class FlatOpcMacroEnabledDocumentImporterOptions : FlatOpcDocumentImporterOptions
	{
		protected internal override DocumentFormat Format { get { return DocumentFormat.FlatOpcMacroEnabled; } }
	}

	#endregion
	#region FlatOpcMacroEnabledTemplateDocumentImporterOptions
	/// <summary>
	/// Contains options defining the behavior of the Flat OPC macro-enabled template format document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class FlatOpcMacroEnabledTemplateDocumentImporterOptions : FlatOpcDocumentImporterOptions
	{
		protected internal override DocumentFormat Format { get { return DocumentFormat.FlatOpcMacroEnabledTemplate; } }
	}

	#endregion

	#region WordMLDocumentImporterOptions

	/// <summary>
	/// Contains options defining the behavior of the WordML document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class WordMLDocumentImporterOptions : XmlBasedDocumentImporterOptions
	{
		protected internal override DocumentFormat Format { get { return DocumentFormat.WordML; } }

		protected internal override void ResetCore()
		{
			base.ResetCore();
			// This runs after base.ResetCore, so the reset always ends with UTF-8 as the actual
			// encoding, whatever the base chose.
			ActualEncoding = Encoding.UTF8;
		}
	}

	#endregion
	#region OpenDocumentImporterOptions
	/// <summary>
	/// Contains options defining the behavior of the opendocument format document importer used by the RichEditControl.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class OpenDocumentImporterOptions : DocumentImporterOptions
	{
		/// <summary>
		/// This derives directly from DocumentImporterOptions, so it has none of the XML-based or
		/// tracked-change settings.
		/// </summary>
		protected internal override DocumentFormat Format { get { return DocumentFormat.OpenDocument; } }
	}

	#endregion
}
