/*
 * Names images and stylesheets image1, image2, css1 and so on, and registers each with the
 * exporter as a part under that name. The root and relative URIs passed in are ignored.
 */
using System;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Services;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Export.Mht {
	#region MhtUriProvider
	public class MhtUriProvider : IUriProvider {
		readonly MhtExporter exporter;
		/// <summary>
		/// The two counters are separate, so image and CSS numbering each start at 1 on their first
		/// call.
		/// </summary>
		int imageCounter;
		int cssCounter;
		public MhtUriProvider(MhtExporter exporter) {
			Guard.ArgumentNotNull(exporter, "exporter");
			this.exporter = exporter;
		}
		public string CreateImageUri(string rootUri, OfficeImage image, string relativeUri) {
			this.imageCounter++;
			string uriName = String.Format("image{0}", this.imageCounter);
			exporter.AddImagePart(image, uriName);
			return uriName;
		}
		public string CreateCssUri(string rootUri, string styleText, string relativeUri) {
			this.cssCounter++;
			string uriName = String.Format("css{0}", this.cssCounter);
			exporter.AddCssPart(styleText, uriName);
			return uriName;
		}
	}
	#endregion
}
