using CYMENEX.Utils;

namespace CYMENEX.XtraTab {
	/// <summary>
	/// TabPageImagePosition
	/// </summary>
	public enum TabPageImagePosition {
		/// <summary>
		/// Near (image on left side)
		/// </summary>
		Near,
		/// <summary>
		/// Far
		/// </summary>
		Far,
		/// <summary>
		/// Image located in center vertical
		/// </summary>
		Center,
		/// <summary>
		/// No image displayed
		/// </summary>
		None
	}
}
