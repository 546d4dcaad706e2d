/*
 * Carries the picture stream and file name for an insert-picture command; both can also be set
 * after construction with the empty constructor.
 */
using System.IO;

namespace CYMENEX.SyvoRia.Commands.Internal {
	public class InsertPictureCommandParameters {
		public InsertPictureCommandParameters() {
		}
		public InsertPictureCommandParameters(Stream stream, string fileName) {
			Stream = stream;
			FileName = fileName;
		}
		public Stream Stream { get; set; }
		public string FileName { get; set; }
	}
}
