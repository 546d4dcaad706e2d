/*
 * Makes Hidden the default scrollbar visibility, so visibility is serialized only when it is not
 * Hidden, and a reset sets Hidden.
 */
using CYMENEX.IxriVik;

namespace CYMENEX.XtraEditors.Repository
{
	#region RichTextEditHorizontalScrollbarOptions
	public class RichTextEditHorizontalScrollbarOptions : HorizontalScrollbarOptions
	{
		protected internal override bool ShouldSerializeVisibility()
		{
			return Visibility != RichEditScrollbarVisibility.Hidden;
		}
		protected internal override void ResetVisibility()
		{
			Visibility = RichEditScrollbarVisibility.Hidden;
		}
	}
	#endregion
}
