/*
 * Rates how likely a stream is to be a binary doc file, which helps choose an importer. A stream
 * without the compound-file signature, or without the main stream, scores 0, and one holding
 * either table stream scores 32767 at once. Otherwise the file information block is read. For
 * versions 0x65 to 0x68 the score is 32767 when the template flag matches IsTemplate and -16384
 * when it does not. The stream is rewound to its start before and after.
 */
using System;
using CYMENEX.Office.Internal;
using CYMENEX.Utils.Zip;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import {
	using IO = System.IO;
	using Text = System.Text;
	using Doc = Import.Doc;
 
	public class DocDocumentRatingCalculator : IFormatRatingCalculator {
		protected virtual bool IsTemplate { get { return false; } }  
		public int Calculate(PreprocessedStream preprocessedStream) {
			if (!preprocessedStream.CheckSignature(Doc.DocConstants.CompaundFileSignature))
				return 0; 
			preprocessedStream.Stream.Seek(0, IO.SeekOrigin.Begin);
			try {
				PackageFileReader reader = new PackageFileReader(preprocessedStream.Stream, false);
				IO.BinaryReader mainReader = reader.GetCachedPackageFileReader(Doc.DocumentStreams.MainStreamName);
				if (mainReader == null)
					return 0;
				bool isEncrypted = 
						reader.GetCachedPackageFileReader(Doc.DocumentStreams.Stream0TableName) != null ||
						reader.GetCachedPackageFileReader(Doc.DocumentStreams.Stream1TableName) != null;
				if (isEncrypted)
					return 32767; 
				Doc.FileInformationBlock fileInfoBlock = new Doc.FileInformationBlock();
				fileInfoBlock.ReadFilePropertiesCore(mainReader);
				if (fileInfoBlock.Version >= 0x65 && fileInfoBlock.Version < 0x69) {
					bool isTemplateDocument = (fileInfoBlock.Flags & Doc.FileInformationFlags.TemplateDocument) != 0;
					if (isTemplateDocument == IsTemplate)
						return 32767;
					else
						return -16384; 
				}
			} finally {
				preprocessedStream.Stream.Seek(0, IO.SeekOrigin.Begin);
			}
			return 0;
		}
	}
}
