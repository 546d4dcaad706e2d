/*
 * Turns a text run into an image wrapper for the public API. Inline picture runs and
 * drawing-object runs holding a picture each get their own wrapper type, and every other run
 * yields null. CanCreateImage repeats the same two tests without building anything, so a new kind
 * of image run has to be added to both TryCreate and CanCreateImage.
 */
using System;
using System.Drawing.Imaging;
using CYMENEX.Office.History;
using CYMENEX.Office.Services;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Localization;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	internal class DocumentImageFactory {
		public static DocumentImage TryCreate(NativeSubDocument document, TextRunBase run, RunIndex runIndex) {
			if (run is InlinePictureRun)
				return NativeDocumentImage.CreateUnsafe(document, runIndex);
			DrawingObjectRun drawing = run as DrawingObjectRun;
			if (drawing != null && drawing.DrawingObject.Type == DrawingObjectType.Picture)
				return new NativeShape(document, runIndex);
			return null;
		}
		/// <summary>
		/// Use this where the caller already knows the run is an image: a run that is not an image
		/// raises an internal exception instead of returning null.
		/// </summary>
		public static DocumentImage Create(NativeSubDocument document, TextRunBase run, RunIndex runIndex) {
			DocumentImage docImage = TryCreate(document, run, runIndex);
			if (docImage == null)
				Exceptions.ThrowInternalException();
			return docImage;
		}
		public static bool CanCreateImage(NativeSubDocument document, TextRunBase run) {
			if (run is InlinePictureRun)
				return true;
			DrawingObjectRun drawing = run as DrawingObjectRun;
			if (drawing != null && drawing.DrawingObject.Type == DrawingObjectType.Picture)
				return true;
			return false;
		}
	}
}
