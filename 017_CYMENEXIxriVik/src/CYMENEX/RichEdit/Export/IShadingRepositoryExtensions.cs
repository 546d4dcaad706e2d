/*
 * Adds a GetShadingIndex overload that passes Color.Empty as the middle color and uses
 * ShadingPattern.Clear unless another pattern is given.
 */
using System.Drawing;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export  {
	public static class IShadingRepositoryExtensions {
		public static int GetShadingIndex(this IShadingRepository repository, Color backColor, ShadingPattern shadingPattern = ShadingPattern.Clear) {
			return repository.GetShadingIndex(backColor, Color.Empty, shadingPattern);
		}

	}
}
