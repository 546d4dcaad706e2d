/*
 * Opens a PDF from a path or stream and rewrites it in place toward PDF/A-1, PDF/A-2 or PDF/A-3,
 * recording problems and notable changes as localized issues. Convert sets the target level and
 * then, while a font manager scoped to that run is alive, sets the file version and compatibility
 * options, syncs metadata, collects page content once and runs a fixed series of passes over
 * color, transparency, fonts, images, forms, annotations, fields, optional content, actions and
 * embedded files. Each pass reads the shared targetCompatibility, collectedContent and fontManager
 * fields and appends to the same issue list. The report status comes from the most severe issue,
 * or is Fail when any step throws; SaveDocument writes the result without touching metadata or
 * dates.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Office.Pdf.Converter;
using CYMENEX.Pdf.ContentGeneration;
using CYMENEX.Pdf.Drawing;
using CYMENEX.Pdf.Internal;
using CYMENEX.Pdf.Native;
using CYMENEX.Pdf.Native.Encoding;
using CYMENEX.Pdf.Native.Extensions;
using CYMENEX.Pdf.Xmp;
using CYMENEX.Utils;

namespace CYMENEX.Pdf;

public class PdfDocumentConverter : IDisposable
{
	/// <summary>
	/// Parsed once in the constructor; every pass mutates it in place, so a second Convert call
	/// works on the already converted document.
	/// </summary>
	private readonly PdfDocument document;

	/// <summary>
	/// Cleared at the start of each Convert and handed to the report that Convert builds.
	/// </summary>
	private readonly List<PdfConversionIssue> issues = new List<PdfConversionIssue>();

	private readonly bool leaveOpen;

	/// <summary>
	/// Kept only so Dispose can close it; the file-path constructor opens it here, so the converter
	/// owns that stream.
	/// </summary>
	private readonly Stream documentStream;

	/// <summary>
	/// Assigned in Convert and disposed when its using block ends, so it is usable only by the
	/// passes that run inside that block, such as font embedding and appearance rebuilding.
	/// </summary>
	private PdfExportFontManager fontManager;

	/// <summary>
	/// Objects gathered from the document before the passes run; the font, image, form and
	/// transparency passes iterate this snapshot rather than walking pages again.
	/// </summary>
	private PdfContentCollectorResult collectedContent;

	private PdfCompatibility targetCompatibility;

	public PdfConversionReport ConversionReport { get; private set; }

	/// <summary>
	/// First read from the document's XMP at construction, then replaced by the target-derived
	/// value once SyncMetadataAndInfo has run.
	/// </summary>
	public PdfACompatibility PdfACompatibility { get; private set; }

	public PdfUACompatibility PdfUACompatibility { get; private set; }

	public PdfDocumentConverter(string filePath, string password = null)
		: this(OpenFileStream(filePath), password)
	{
	}

	public PdfDocumentConverter(Stream stream, string password = null, bool leaveOpen = false)
	{
		Guard.ArgumentNotNull(stream, "stream");
		documentStream = stream;
		this.leaveOpen = leaveOpen;
		// The password callback ignores its int argument and returns the same password on every
		// call; damaged documents are read with throwOnDamagedDocument set to false.
		document = PdfDocumentReader.Read(stream, throwOnDamagedDocument: false, (int _) => password);
		SetCompatibility();
	}

	/// <summary>
	/// With no metadata stream or no data in it, both levels are None; otherwise they are read from
	/// the parsed XMP packet.
	/// </summary>
	private void SetCompatibility()
	{
		if (document.Metadata == null || document.Metadata.Data == null)
		{
			PdfACompatibility = PdfACompatibility.None;
			PdfUACompatibility = PdfUACompatibility.None;
		}
		else
		{
			XmpDocument xmpDocument = XmpDocument.FromString(document.Metadata.Data);
			PdfACompatibility = xmpDocument.PdfAProperties.PdfACompatibility;
			PdfUACompatibility = xmpDocument.PdfUAProperties.PdfUACompatibility;
		}
	}

	private static Stream OpenFileStream(string filePath)
	{
		Guard.ArgumentNotNull(filePath, "filePath");
		return File.OpenRead(filePath);
	}

	/// <summary>
	/// The document is finalized before writing, and the options stop the writer from updating
	/// metadata and both dates, so the XMP and ModDate set by Convert are saved as they are.
	/// Calling this without Convert saves the document as read.
	/// </summary>
	public void SaveDocument(Stream stream)
	{
		Guard.ArgumentNotNull(stream, "stream");
		document.FinalizeDocument();
		PdfDocumentWritingHelper.Write(stream, document, new PdfSaveOptions
		{
			DisableMetadataUpdate = true,
			DisableCreationDateUpdate = true,
			DisableModDateUpdate = true
		});
	}

	public void SaveDocument(string filePath)
	{
		Guard.ArgumentNotNull(filePath, "filePath");
		using FileStream fileStream = File.Create(filePath);
		SaveDocument(fileStream);
	}

	public void Dispose()
	{
		// Only the source stream is released here; the font manager was already disposed at the
		// end of Convert.
		if (!leaveOpen)
		{
			documentStream.Dispose();
		}
	}

	/// <summary>
	/// Each helper looks up a localized format string and fills it with string.Format, so a
	/// resource with a {0} placeholder receives the first argument, for example a font name.
	/// </summary>
	private void AddInfoIssue(Localization.PdfCoreStringId stringId, params string[] args)
	{
		AddIssue(PdfConversionIssueSeverity.Info, string.Format(Localization.PdfCoreLocalizer.GetString(stringId), args));
	}

	private void AddWarningIssue(Localization.PdfCoreStringId stringId, params string[] args)
	{
		AddIssue(PdfConversionIssueSeverity.Warning, string.Format(Localization.PdfCoreLocalizer.GetString(stringId), args));
	}

	private void AddErrorIssue(Localization.PdfCoreStringId stringId, params string[] args)
	{
		AddIssue(PdfConversionIssueSeverity.Error, string.Format(Localization.PdfCoreLocalizer.GetString(stringId), args));
	}

	private void AddIssue(PdfConversionIssueSeverity severity, string text)
	{
		issues.Add(new PdfConversionIssue(severity, text));
	}

	/// <summary>
	/// Order matters: compatibility options must exist before SyncMetadataAndInfo reads them,
	/// content must be collected before the passes that use it, and annotation appearances are
	/// rebuilt before ProcessFormFields clears NeedAppearances.
	/// </summary>
	public void Convert(PdfCompatibility compatibility)
	{
		issues.Clear();
		ConversionReport = null;
		targetCompatibility = compatibility;
		// The unsupported-target exception is thrown before the try block, so it reaches the
		// caller instead of becoming a Fail report.
		if (!IsCompatibilityConversionSupported())
		{
			throw new ArgumentException(Localization.PdfCoreLocalizer.GetString(Localization.PdfCoreStringId.PdfDocumentConversionCompatibility), "compatibility");
		}
		try
		{
			// The using statement assigns both the local and the field; the field still refers to
			// the disposed manager after the block.
			using (PdfExportFontManager exportFontManager = (fontManager = new PdfExportFontManager(document.DocumentCatalog)))
			{
				document.Version = GetFileVersion();
				document.DocumentCatalog.CompatibilityOptions = new PdfCompatibilityOptionsBuilder
				{
					PdfACompatibility = targetCompatibility.ToPdfACompatibility()
				}.Build();
				SyncMetadataAndInfo();
				collectedContent = PdfContentCollector.Collect(document);
				EmbedIccProfile();
				ProcessTransparency();
				ProcessFonts();
				ProcessImages();
				ProcessForms();
				ProcessAnnotations();
				ProcessFormFields();
				ProcessOptionalContent();
				ProcessActions();
				ProcessEmbeddedFiles();
			}
			// Reached only when every pass completes; on an exception the edits made so far stay
			// in the document, and the report is Fail with the error message appended to the
			// issues already recorded.
			ConversionReport = new PdfConversionReport(GetConversionStatus(), issues);
		}
		catch (Exception ex)
		{
			AddErrorIssue(Localization.PdfCoreStringId.PdfDocumentConversionError, ex.Message);
			ConversionReport = new PdfConversionReport(PdfConversionStatus.Fail, issues);
		}
	}

	/// <summary>
	/// Only the three PDF/A targets are accepted; any other value makes Convert throw.
	/// </summary>
	private bool IsCompatibilityConversionSupported()
	{
		PdfCompatibility compatibility = targetCompatibility;
		if (compatibility != PdfCompatibility.PDFA1 && compatibility != PdfCompatibility.PDFA2)
		{
			return compatibility == PdfCompatibility.PDFA3;
		}
		return true;
	}

	/// <summary>
	/// PDF/A-1 gets file version 1.4; PDF/A-2 and PDF/A-3 get 1.7.
	/// </summary>
	private PdfFileVersion GetFileVersion()
	{
		PdfCompatibility compatibility = targetCompatibility;
		if (compatibility != PdfCompatibility.PDFA1)
		{
			return PdfFileVersion.Pdf_1_7;
		}
		return PdfFileVersion.Pdf_1_4;
	}

	/// <summary>
	/// Error outranks Warning, which outranks Info; for example one Info plus one Warning issue
	/// yields Warnings, and only Info issues yield Success.
	/// </summary>
	private PdfConversionStatus GetConversionStatus()
	{
		if (issues.Any((PdfConversionIssue i) => i.Severity == PdfConversionIssueSeverity.Error))
		{
			return PdfConversionStatus.Errors;
		}
		if (issues.Any((PdfConversionIssue i) => i.Severity == PdfConversionIssueSeverity.Warning))
		{
			return PdfConversionStatus.Warnings;
		}
		return PdfConversionStatus.Success;
	}

	private void SyncMetadataAndInfo()
	{
		// ModDate is set to the current time on every conversion.
		document.DocumentInfo.ModDate = DateTimeOffset.Now;
		if (document.DocumentCatalog.Metadata != null)
		{
			// Existing XMP is parsed and the compatibility options write their PDF/A
			// identification into it before it is stored back; without XMP the document builds its
			// metadata itself.
			XmpDocument metadata = XmpDocument.FromString(document.DocumentCatalog.Metadata.Data);
			document.DocumentCatalog.CompatibilityOptions.UpdateMetadata(metadata);
			document.SetMetadata(metadata);
		}
		else
		{
			document.UpdateMetadata();
		}
		// Picks up the level derived from the target, which SetCompatibility had read from the
		// source file.
		PdfACompatibility = document.DocumentCatalog.CompatibilityOptions.PdfACompatibility;
	}

	private void EmbedIccProfile()
	{
		// Skipped when the document already has an output intent with subtype GTS_PDFA1.
		if (document.DocumentCatalog.OutputIntents.Any((PdfOutputIntent i) => i.Subtype == "GTS_PDFA1"))
		{
			return;
		}
		// Every page is scanned for device color spaces; CMYK takes precedence over RGB, which
		// takes precedence over gray, and a document using none of them gets no output intent.
		PdfDeviceColorSpaceCollector pdfDeviceColorSpaceCollector = new PdfDeviceColorSpaceCollector();
		foreach (PdfPage page in document.Pages)
		{
			pdfDeviceColorSpaceCollector.Collect(page);
		}
		if (pdfDeviceColorSpaceCollector.DeviceCmykUsed)
		{
			document.DocumentCatalog.OutputIntents.Add(GetCmykOutputIntent());
			// The added intent carries the CMYK profile, so RGB content found alongside it is
			// reported as an error; CMYK alone is only reported as information.
			if (pdfDeviceColorSpaceCollector.DeviceRgbUsed)
			{
				AddErrorIssue(Localization.PdfCoreStringId.PdfDocumentConversionCmyk);
			}
			else
			{
				AddInfoIssue(Localization.PdfCoreStringId.PdfDocumentConversionCmykNotEmbeded);
			}
		}
		else if (pdfDeviceColorSpaceCollector.DeviceRgbUsed)
		{
			// RGB and gray both get an intent built by the parameterless constructor, each with
			// its own info message.
			document.DocumentCatalog.OutputIntents.Add(new PdfOutputIntent());
			AddInfoIssue(Localization.PdfCoreStringId.PdfDocumentConversionRgb);
		}
		else if (pdfDeviceColorSpaceCollector.DeviceGrayUsed)
		{
			document.DocumentCatalog.OutputIntents.Add(new PdfOutputIntent());
			AddInfoIssue(Localization.PdfCoreStringId.PdfDocumentConversionGray);
		}
	}

	/// <summary>
	/// Builds a four-component ICC-based intent from a profile stored as a manifest resource in
	/// this assembly.
	/// </summary>
	private static PdfOutputIntent GetCmykOutputIntent()
	{
		return new PdfOutputIntent("CGATS21_CRPC1", new PdfICCBasedColorSpace(4, ResourceStreamHelper.GetBytes("CYMENEX.Office.Pdf.Converter.CGATS21_CRPC1.icc", typeof(PdfDocumentConverter).Assembly)));
	}

	private void ProcessFonts()
	{
		// Fonts with no rendered text are skipped entirely: they are not embedded and their
		// metadata is left unchanged.
		foreach (PdfTextCollectorFont value in collectedContent.Text.UsedFonts.Values)
		{
			if (value.AnyTextRendered)
			{
				EmbedFontIfNeeded(value);
				// PDF/A-1 keeps the CharSet or CIDSet and brings it up to date, while the other
				// levels drop it; widths are then refreshed from the embedded program for the code
				// points actually used.
				if (targetCompatibility != PdfCompatibility.PDFA1)
				{
					value.Font.RemoveCharSetCidSet();
				}
				else
				{
					value.Font.UpdateCharSetCidSet();
				}
				value.Font.UpdateWidthsFromEmbeddedFont(value.GetUsedCodepoints());
			}
		}
	}

	private void EmbedFontIfNeeded(PdfTextCollectorFont collectedFont)
	{
		PdfFont font = collectedFont.Font;
		// Fonts that are already embedded are left as they are, with no issue recorded.
		if (font.IsEmbedded)
		{
			return;
		}
		// The as cast yields null both when no export font is found and when it is not a
		// full-trust font; either case is reported as font not found.
		using (PdfExportFullTrustFont exportFont = fontManager.GetExportFont(font) as PdfExportFullTrustFont)
		{
			if (exportFont == null)
			{
				AddFontNotFoundIssue(font);
				return;
			}
			// Glyphs must be registered before the subset is requested, because the subset is
			// built from the glyphs added to the export font.
			FillSubset(collectedFont, exportFont);
			PdfFontFileSubset? fontFileSubset = ((PdfExportFont)exportFont)?.GetFontFileSubset(true);
			if (!fontFileSubset.HasValue)
			{
				AddFontNotFoundIssue(font);
				return;
			}
			font.EmbedFontFileSubset(fontFileSubset.Value);
			// Matching names mean the requested font itself was embedded (info); a different name
			// means a substitute was used (warning naming both fonts).
			if (font.FontName == ((PdfExportFont)exportFont).Font.FontName)
			{
				AddInfoIssue(Localization.PdfCoreStringId.PdfDocumentFontEmbedded, font.FontName);
			}
			else
			{
				AddWarningIssue(Localization.PdfCoreStringId.PdfDocumentFontReplaced, font.FontName, ((PdfExportFont)exportFont).Font.FontName);
			}
		}
	}

	/// <summary>
	/// Only rendered items contribute. Each 16-bit code is cast to a char, so code 0x41 becomes
	/// 'A', whose glyph index in the export font is added with a one-character string and a zero
	/// width.
	/// </summary>
	private static void FillSubset(PdfTextCollectorFont collectedFont, PdfExportFullTrustFont exportFont)
	{
		foreach (PdfTextCollectorItem item in collectedFont.Items)
		{
			if (!item.IsRendered)
			{
				continue;
			}
			short[] codePoints = item.StringData.Str;
			collectedFont.Font.FontProgramFacade.UpdateCodePoints(codePoints, false);
			foreach (short codePoint in codePoints)
			{
				int glyphIndex = exportFont.GetGlyphIndex((char)codePoint);
				((PdfExportFont)exportFont).AddGlyph(glyphIndex, new PdfExportFontGlyphInfo(new string((char)codePoint, 1), 0f));
			}
		}
	}

	private void AddFontNotFoundIssue(PdfFont font)
	{
		AddErrorIssue(Localization.PdfCoreStringId.PdfDocumentFontNotFound, font.FontName);
	}

	/// <summary>
	/// Prohibited annotations and their popups are gathered per page and removed after the loop, so
	/// the collection being enumerated is never modified; one warning covers the whole document.
	/// </summary>
	private void ProcessAnnotations()
	{
		bool annotationsRemoved = false;
		foreach (PdfPage page in document.Pages)
		{
			List<PdfAnnotation> prohibitedAnnotations = new List<PdfAnnotation>();
			foreach (PdfAnnotation annotation in page.Annotations)
			{
				if (IsAnnotationProhibited(annotation))
				{
					prohibitedAnnotations.Add(annotation);
					if (annotation is PdfMarkupAnnotation { Popup: not null } pdfMarkupAnnotation)
					{
						prohibitedAnnotations.Add(pdfMarkupAnnotation.Popup);
					}
					continue;
				}
				// Kept annotations get their flags fixed and their appearance checked; removed
				// ones skip both steps.
				FixAnnotationFlags(annotation);
				EnsureAnnotationAppearance(annotation);
			}
			foreach (PdfAnnotation item in prohibitedAnnotations)
			{
				page.Annotations.Remove(item);
				annotationsRemoved = true;
			}
		}
		if (annotationsRemoved)
		{
			AddWarningIssue(Localization.PdfCoreStringId.PdfDocumentAnnotationProhibited);
		}
	}

	/// <summary>
	/// Sound, movie, screen, rich media and redaction annotations are removed at every level; file
	/// attachment, squiggly, stamp, highlight and ink annotations are removed only for PDF/A-1;
	/// every other type is kept.
	/// </summary>
	private bool IsAnnotationProhibited(PdfAnnotation annotation)
	{
		switch (annotation.AnnotationType)
		{
		case PdfAnnotationType.Sound:
		case PdfAnnotationType.Movie:
		case PdfAnnotationType.Screen:
		case PdfAnnotationType.RichMedia:
			return true;
		case PdfAnnotationType.FileAttachment:
			return targetCompatibility == PdfCompatibility.PDFA1;
		case PdfAnnotationType.Squiggly:
		case PdfAnnotationType.Stamp:
		case PdfAnnotationType.Highlight:
		case PdfAnnotationType.Ink:
			return targetCompatibility == PdfCompatibility.PDFA1;
		case PdfAnnotationType.Redact:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// A popup with no flags is left alone. Otherwise Print is set and all four
	/// visibility-suppressing flags are cleared, so Hidden alone becomes Print; text annotations
	/// also get NoZoom and NoRotate.
	/// </summary>
	private void FixAnnotationFlags(PdfAnnotation annotation)
	{
		if (annotation.AnnotationType == PdfAnnotationType.Popup && annotation.Flags == PdfAnnotationFlags.None)
		{
			return;
		}
		annotation.Flags |= PdfAnnotationFlags.Print;
		annotation.Flags &= ~(PdfAnnotationFlags.Invisible | PdfAnnotationFlags.Hidden | PdfAnnotationFlags.NoView | PdfAnnotationFlags.ToggleNoView);
		if (annotation.AnnotationType == PdfAnnotationType.Text)
		{
			annotation.Flags |= PdfAnnotationFlags.NoZoom | PdfAnnotationFlags.NoRotate;
		}
	}

	private void EnsureAnnotationAppearance(PdfAnnotation annotation)
	{
		// Popups, links and annotations whose rectangle is nearly zero in both width and height
		// keep whatever appearance they have.
		if (annotation.AnnotationType == PdfAnnotationType.Popup || annotation.AnnotationType == PdfAnnotationType.Link)
		{
			return;
		}
		if (DXMathUtils.NearlyEquals(annotation.Rect.Left, annotation.Rect.Right) && DXMathUtils.NearlyEquals(annotation.Rect.Top, annotation.Rect.Bottom))
		{
			return;
		}
		if (annotation.Appearance == null)
		{
			annotation.RebuildAppearance(fontManager);
			return;
		}
		// Down and rollover states are dropped so that only the normal appearance remains.
		annotation.Appearance.Down = null;
		annotation.Appearance.Rollover = null;
		if (annotation.Appearance.Normal == null)
		{
			annotation.RebuildAppearance(fontManager);
		}
		else if (annotation is PdfWidgetAnnotation pdfWidgetAnnotation && pdfWidgetAnnotation.InteractiveFormField is PdfButtonFormField)
		{
			if (annotation.Appearance.Normal.DefaultForm != null || annotation.Appearance.Normal.Forms?.Count == 0)
			{
				annotation.RebuildAppearance(fontManager);
			}
		}
		else if (IsFormEmpty(annotation.Appearance.Normal.DefaultForm))
		{
			annotation.RebuildAppearance(fontManager);
		}
	}

	/// <summary>
	/// A null form or null command list counts as empty, the same as a list with zero commands.
	/// </summary>
	private static bool IsFormEmpty(PdfForm form)
	{
		if (form != null && form.Commands != null)
		{
			return ((List<PdfCommand>)form.Commands).Count == 0;
		}
		return true;
	}

	private void ProcessFormFields()
	{
		// Cleared even when the document has no interactive form.
		document.DocumentCatalog.NeedsRendering = false;
		if (document.AcroForm == null)
		{
			return;
		}
		// XFA data is dropped for PDF/A-2 and PDF/A-3 only; a PDF/A-1 target keeps it.
		if (document.AcroForm.XFAForm != null && IsXfaProhibited())
		{
			document.AcroForm.XFAForm = null;
			AddWarningIssue(Localization.PdfCoreStringId.PdfDocumentFormXfa);
		}
		// Appearances were already rebuilt during the annotation pass, so viewers are told not to
		// regenerate them.
		document.AcroForm.NeedAppearances = false;
		foreach (PdfInteractiveFormField field in document.AcroForm.Fields)
		{
			ProcessField(field);
		}
	}

	private bool IsXfaProhibited()
	{
		PdfCompatibility compatibility = targetCompatibility;
		if (compatibility != PdfCompatibility.PDFA2)
		{
			return compatibility == PdfCompatibility.PDFA3;
		}
		return true;
	}

	/// <summary>
	/// Actions are stripped from the field and its widget, then from every descendant through
	/// recursion over Kids.
	/// </summary>
	private void ProcessField(PdfInteractiveFormField field)
	{
		field.RemoveActions();
		field.Widget?.RemoveActions();
		if (field.Kids == null)
		{
			return;
		}
		foreach (PdfInteractiveFormField kid in field.Kids)
		{
			ProcessField(kid);
		}
	}

	private void ProcessImages()
	{
		// Interpolation is switched off for every collected image, and each image that loses its
		// OPI entry adds its own info issue.
		foreach (PdfImage image in collectedContent.Images)
		{
			image.Interpolate = false;
			if (image.OpenPrepressInterface != null)
			{
				image.OpenPrepressInterface = null;
				AddInfoIssue(Localization.PdfCoreStringId.PdfDocumentOpiRemoved);
			}
		}
	}

	/// <summary>
	/// OPI entries are removed from plain and group forms, with one info issue per object, so the
	/// same message can appear many times.
	/// </summary>
	private void ProcessForms()
	{
		foreach (PdfForm form in collectedContent.Forms)
		{
			if (form.OpenPrepressInterface != null)
			{
				form.OpenPrepressInterface = null;
				AddInfoIssue(Localization.PdfCoreStringId.PdfDocumentOpiRemoved);
			}
		}
		foreach (PdfGroupForm groupForm in collectedContent.GroupForms)
		{
			if (groupForm.OpenPrepressInterface != null)
			{
				groupForm.OpenPrepressInterface = null;
				AddInfoIssue(Localization.PdfCoreStringId.PdfDocumentOpiRemoved);
			}
		}
	}

	/// <summary>
	/// Runs only for PDF/A-1, and all findings are folded into a single warning at the end.
	/// </summary>
	private void ProcessTransparency()
	{
		if (targetCompatibility != PdfCompatibility.PDFA1)
		{
			return;
		}
		bool transparencyRemoved = false;
		foreach (PdfImage image in collectedContent.Images)
		{
			if (image.SMask != null)
			{
				transparencyRemoved = true;
				image.SMask = null;
			}
			if (image.SMaskInData != PdfImageSMaskInDataType.None)
			{
				transparencyRemoved = true;
				image.SMaskInData = PdfImageSMaskInDataType.None;
			}
		}
		foreach (PdfGraphicsStateParameters extGState in collectedContent.ExtGStates)
		{
			// An absent alpha value is left alone; only an explicit value other than 1.0 is reset
			// to 1.0.
			if (extGState.StrokingAlphaConstant.HasValue && extGState.StrokingAlphaConstant != 1.0)
			{
				transparencyRemoved = true;
				extGState.StrokingAlphaConstant = 1.0;
			}
			if (extGState.NonStrokingAlphaConstant.HasValue && extGState.NonStrokingAlphaConstant != 1.0)
			{
				transparencyRemoved = true;
				extGState.NonStrokingAlphaConstant = 1.0;
			}
			if (extGState.SoftMask != null)
			{
				transparencyRemoved = true;
				extGState.SoftMask = null;
			}
			if (extGState.BlendMode.HasValue && IsTransparencyBlendMode(extGState.BlendMode.Value))
			{
				transparencyRemoved = true;
				extGState.BlendMode = PdfBlendMode.Normal;
			}
		}
		// Every group form counts as a removal, whatever transparency it actually had.
		foreach (PdfGroupForm groupForm in collectedContent.GroupForms)
		{
			transparencyRemoved = true;
			groupForm.RemoveTransparency();
		}
		// Page transparency groups are cleared without being counted toward the warning.
		foreach (PdfPage page in document.Pages)
		{
			page.TransparencyGroup = null;
		}
		foreach (PdfPage page2 in document.Pages)
		{
			foreach (PdfAnnotation annotation in page2.Annotations)
			{
				if (annotation is PdfMarkupAnnotation pdfMarkupAnnotation && pdfMarkupAnnotation.Opacity != 1.0)
				{
					transparencyRemoved = true;
					pdfMarkupAnnotation.Opacity = 1.0;
				}
			}
		}
		if (transparencyRemoved)
		{
			AddWarningIssue(Localization.PdfCoreStringId.PdfDocumentTransparencyRemoved);
		}
	}

	/// <summary>
	/// Normal and Compatible count as opaque; any other mode, such as Multiply, is reset to Normal
	/// by the caller.
	/// </summary>
	private static bool IsTransparencyBlendMode(PdfBlendMode blendMode)
	{
		if (blendMode != PdfBlendMode.Normal)
		{
			return blendMode != PdfBlendMode.Compatible;
		}
		return false;
	}

	/// <summary>
	/// Optional content properties are removed only for a PDF/A-1 target.
	/// </summary>
	private void ProcessOptionalContent()
	{
		if (targetCompatibility != PdfCompatibility.PDFA1)
		{
			return;
		}
		if (document.DocumentCatalog.OptionalContentProperties != null)
		{
			document.DocumentCatalog.OptionalContentProperties = null;
			AddWarningIssue(Localization.PdfCoreStringId.PdfDocumentOptionalContentRemoved);
		}
	}

	/// <summary>
	/// Catalog and page additional actions are dropped unconditionally, while the open action,
	/// outline actions and link actions are dropped only when IsActionProhibited says so; one info
	/// issue covers all of them.
	/// </summary>
	private void ProcessActions()
	{
		bool actionsRemoved = false;
		if (IsActionProhibited(document.DocumentCatalog.OpenAction))
		{
			document.DocumentCatalog.OpenAction = null;
			actionsRemoved = true;
		}
		if (document.DocumentCatalog.Actions != null)
		{
			document.DocumentCatalog.Actions = null;
			actionsRemoved = true;
		}
		if (document.DocumentCatalog.Outlines != null)
		{
			actionsRemoved |= ProcessOutlineAction(((PdfOutlineItem)document.DocumentCatalog.Outlines).First);
		}
		foreach (PdfPage page in document.Pages)
		{
			if (page.Actions != null)
			{
				page.Actions = null;
				actionsRemoved = true;
			}
			foreach (PdfAnnotation annotation in page.Annotations)
			{
				if (annotation.AnnotationType != PdfAnnotationType.Link)
				{
					continue;
				}
				PdfLinkAnnotation linkAnnotation = (PdfLinkAnnotation)annotation;
				if (IsActionProhibited(linkAnnotation.Action))
				{
					linkAnnotation.RemoveAction();
					actionsRemoved = true;
				}
			}
		}
		if (actionsRemoved)
		{
			AddInfoIssue(Localization.PdfCoreStringId.PdfDocumentActionRemoved);
		}
	}

	/// <summary>
	/// Walks the outline tree depth-first, first child then next sibling; the non-short-circuit |
	/// makes both branches run even after a removal has been found.
	/// </summary>
	private bool ProcessOutlineAction(PdfOutline outline)
	{
		if (outline == null)
		{
			return false;
		}
		bool result = false;
		if (IsActionProhibited(outline.Action))
		{
			outline.Action = null;
			result = true;
		}
		result |= ProcessOutlineAction(((PdfOutlineItem)outline).First);
		return result | ProcessOutlineAction(outline.Next);
	}

	private bool IsActionProhibited(PdfAction action)
	{
		if (action == null)
		{
			return false;
		}
		// Thread, URI and submit-form actions are always kept; embedded go-to actions are removed
		// only for PDF/A-1; go-to and remote go-to actions are kept; named actions are kept only
		// for page navigation; every other action type is removed.
		if (!(action is PdfThreadAction) && !(action is PdfUriAction) && !(action is PdfSubmitFormAction))
		{
			if (action is PdfEmbeddedGoToAction)
			{
				return targetCompatibility == PdfCompatibility.PDFA1;
			}
			if (action is PdfGoToAction || action is PdfRemoteGoToAction)
			{
				return false;
			}
			if (action is PdfNamedAction)
			{
				return IsNamedActionProhibited((PdfNamedAction)action);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the four page-navigation names are kept; any other name, including unknown ones, is
	/// prohibited.
	/// </summary>
	private bool IsNamedActionProhibited(PdfNamedAction namedAction)
	{
		return namedAction.ActionName switch
		{
			"NextPage" => false, 
			"PrevPage" => false, 
			"FirstPage" => false, 
			"LastPage" => false, 
			_ => true, 
		};
	}

	/// <summary>
	/// PDF/A-1 removes embedded data, PDF/A-2 only reports an error and leaves the files in place,
	/// and PDF/A-3 does nothing.
	/// </summary>
	private void ProcessEmbeddedFiles()
	{
		if (targetCompatibility == PdfCompatibility.PDFA1)
		{
			RemoveEmbeddedFiles();
		}
		else if (targetCompatibility == PdfCompatibility.PDFA2 && HasEmbeddedFiles())
		{
			AddErrorIssue(Localization.PdfCoreStringId.PdfDocumentEmbeddedFileProhibited);
		}
	}

	/// <summary>
	/// Looks in the same three places RemoveEmbeddedFiles clears: the name tree, associated files,
	/// and file attachment annotations, with files counted only when their size is above zero.
	/// </summary>
	private bool HasEmbeddedFiles()
	{
		if (document.DocumentCatalog.Names.EmbeddedFiles?.Count > 0)
		{
			return true;
		}
		if (document.DocumentCatalog.AssociatedFiles != null)
		{
			foreach (PdfFileSpecification associatedFile in document.DocumentCatalog.AssociatedFiles)
			{
				if (associatedFile.Size > 0)
				{
					return true;
				}
			}
		}
		foreach (PdfPage page in document.Pages)
		{
			foreach (PdfAnnotation annotation in page.Annotations)
			{
				if (annotation is PdfFileAttachmentAnnotation pdfFileAttachmentAnnotation && pdfFileAttachmentAnnotation.FileSpecification?.Size > 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// File specifications stay in place; only their embedded data is removed, and a single warning
	/// is recorded if anything was removed.
	/// </summary>
	private void RemoveEmbeddedFiles()
	{
		bool filesRemoved = false;
		if (document.DocumentCatalog.Names.EmbeddedFiles?.Count > 0)
		{
			document.DocumentCatalog.Names.RemoveEmbeddedFiles();
			filesRemoved = true;
		}
		if (document.DocumentCatalog.AssociatedFiles != null)
		{
			foreach (PdfFileSpecification associatedFile in document.DocumentCatalog.AssociatedFiles)
			{
				if (associatedFile.Size > 0)
				{
					associatedFile.RemoveEmbeddedFile();
					filesRemoved = true;
				}
			}
		}
		foreach (PdfPage page in document.Pages)
		{
			foreach (PdfAnnotation annotation in page.Annotations)
			{
				if (annotation is PdfFileAttachmentAnnotation pdfFileAttachmentAnnotation && pdfFileAttachmentAnnotation.FileSpecification?.Size > 0)
				{
					pdfFileAttachmentAnnotation.FileSpecification.RemoveEmbeddedFile();
					filesRemoved = true;
				}
			}
		}
		if (filesRemoved)
		{
			AddWarningIssue(Localization.PdfCoreStringId.PdfDocumentEmbeddedFileRemoved);
		}
	}
}
