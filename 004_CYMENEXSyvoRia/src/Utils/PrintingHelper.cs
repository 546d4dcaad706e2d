/*
 * Validates printer settings and builds print event handlers that apply them to the document being
 * printed. Both Validate overloads report a UsingInvalidObject error through the given handler and
 * return false for null settings. For standard PrinterSettings, the handler clamps the page range
 * at print time and then assigns the settings object itself. For DXPrinterSettings, it calls
 * Assign on the event's own settings.
 */
using CYMENEX.XtraPrinting;
using CYMENEX.SyvoRia.Model;
using System.Diagnostics;
using System.Drawing.Printing;
using CYMENEX.Drawing.Printing;

namespace CYMENEX.SyvoRia.Utils
{
	public static class PrintingHelper
	{
		public static bool Validate(PrinterSettings printerSettings, IErrorHandler errorHandler)
		{
			if (printerSettings == null)
			{
				errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.UsingInvalidObject));
				return false;
			}
			return true;
		}
		public static bool Validate(DXPrinterSettings printerSettings, IErrorHandler errorHandler)
		{
			if (printerSettings == null)
			{
				errorHandler.HandleError(new ModelErrorInfo(ModelErrorType.UsingInvalidObject));
				return false;
			}
			return true;
		}
		public static PrintDocumentEventHandler GetPrintEventHandler(PrintingSystemBase printingSystem, PrinterSettings printerSettings)
		{
			// The page count is read when the event fires, not when the handler is built.
			return (sender, e) =>
			{
				CorrectPages(printerSettings, printingSystem.PageCount);
				e.PrintDocument.PrinterSettings = printerSettings;
				Debug.Assert(ReferenceEquals(e.PrintDocument.PrinterSettings, printerSettings));
			};
		}
		public static PrintDocumentEventHandler GetPrintEventHandler(PrintingSystemBase printingSystem, DXPrinterSettings printerSettings)
		{
			return (sender, e) => e.PrinterSettings.Assign(printerSettings);
		}
		/// <summary>
		/// Pulls FromPage down to ToPage, then down to the page count, and leaves ToPage unchanged:
		/// From 5, To 3 and 2 pages give 3 and then 2.
		/// </summary>
		static void CorrectPages(PrinterSettings printerSettings, int pagesCount)
		{
			int toPage = printerSettings.ToPage;
			if (printerSettings.FromPage > toPage)
				printerSettings.FromPage = toPage;
			if (printerSettings.FromPage > pagesCount)
				printerSettings.FromPage = pagesCount;
		}
	}
}
