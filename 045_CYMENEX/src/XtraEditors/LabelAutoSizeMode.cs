
namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Label auto-size modes: default, none, horizontal or vertical.
	/// </summary>
	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical}
}
