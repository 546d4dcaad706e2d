/*
 * Determines a DocumentFormat by examining a stream.
 */
using System.IO;
namespace CYMENEX.IxriVik.Services {
	public interface IFormatDetectorService {
		DocumentFormat DetectFormat(Stream stream);
	}
}
