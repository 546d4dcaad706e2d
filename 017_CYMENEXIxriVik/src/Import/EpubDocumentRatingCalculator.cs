/*
 * Scores a zipped stream by adding up points per entry. Each name containing META-INF or OEBPS,
 * matched by case, adds 1. A name containing mimetype in any case adds 32767 when its ASCII
 * content mentions application/epub. A stream with no zip entries scores 0, while
 * META-INF/container.xml, OEBPS/content.opf and mimetype together give 32769.
 */
using System;
using System.Linq;
using System.Text;
using CYMENEX.Office.Internal;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import {
	public class EPubDocumentRatingCalculator : IFormatRatingCalculator {
		public int Calculate(PreprocessedStream preprocessedStream) {
			int result = 0;
			Func<InternalZipFile, int> calculateForEntry = (entry) => {
				string fileName = entry.FileName;
				if (fileName.Contains("META-INF")) {
					return 1;
				} else if (fileName.Contains("OEBPS")) {
					return 1;
				} else if (fileName.Contains("mimetype", System.StringComparison.InvariantCultureIgnoreCase)) {
					string content = preprocessedStream.ReadEntryContent(entry, System.Text.Encoding.ASCII);
					if (!string.IsNullOrEmpty(content)) {
						if (content.Contains("application/epub"))
							return 32767;
					}
				}
				return 0;
			};
			if (preprocessedStream.ZipFiles != null)
				foreach (InternalZipFile zip in preprocessedStream.ZipFiles) {
					result += calculateForEntry(zip);
				}
			return result;
		}
	}
}
