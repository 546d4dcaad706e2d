/*
 * Builds a ResourceManager for the base name made of ResFinder's namespace plus
 * "PropertyNamesRes", loaded from ResFinder's own assembly.
 */
using System;
using System.Resources;
using CYMENEX.Utils;
using CYMENEX.Drawing;

namespace CYMENEX.IxriVik.Internal {
	public static class ResourceManagerCreator {
		public static ResourceManager CreateDrawingResourceManager() {
			Type drawingType = typeof(CYMENEX.Drawing.ResFinder);
			string propertyNames= "PropertyNamesRes";
			return new ResourceManager(drawingType.Namespace + "." + propertyNames, drawingType.Assembly);
		}
	}
}
