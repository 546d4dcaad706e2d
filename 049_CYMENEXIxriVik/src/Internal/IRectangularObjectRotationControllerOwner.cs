/*
 * Contract for an owner that is told to finish a rectangular object rotation.
 */
#pragma warning disable 1591
#pragma warning disable 1591

namespace CYMENEX.IxriVik.Internal {
	public interface IRectangularObjectRotationControllerOwner {
		void CompleteRectangularObjectRotation();
	}
}

#pragma warning restore 1591
