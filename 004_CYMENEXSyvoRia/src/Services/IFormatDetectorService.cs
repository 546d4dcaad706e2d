/*
 * Declares a service that detects a document format from a stream.
 */
using System.IO;
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.Services {
	public interface IFormatDetectorService {
		DocumentFormat DetectFormat(Stream stream);
	}
}
