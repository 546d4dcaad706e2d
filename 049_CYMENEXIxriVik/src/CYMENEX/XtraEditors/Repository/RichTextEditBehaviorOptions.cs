/*
 * Redefines the defaults for the editor's behavior options: Save, SaveAs, Printing, Open,
 * CreateNew and Zooming default to Disabled, and UseThemeFonts defaults to false. Each
 * ShouldSerialize method returns true only when the value differs from what its matching Reset
 * method sets.
 */
using CYMENEX.IxriVik;

namespace CYMENEX.XtraEditors.Repository
{
	#region RichTextEditBehaviorOptions
	public class RichTextEditBehaviorOptions : CYMENEX.IxriVik.RichEditBehaviorOptions
	{
		/// <summary>
		/// To change a default, edit both methods of a pair, or a reset value would be serialized
		/// as if it were a change.
		/// </summary>
		protected internal override bool ShouldSerializeSave()
		{
			return this.Save != CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override bool ShouldSerializeSaveAs()
		{
			return this.SaveAs != CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override bool ShouldSerializePrinting()
		{
			return this.Printing != CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override bool ShouldSerializeOpen()
		{
			return this.Open != CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override bool ShouldSerializeCreateNew()
		{
			return this.CreateNew != CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override bool ShouldSerializeZooming()
		{
			return this.Zooming != CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override void ResetSave()
		{
			this.Save = CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override void ResetSaveAs()
		{
			this.SaveAs = CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override void ResetPrinting()
		{
			this.Printing = CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override void ResetOpen()
		{
			this.Open = CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override void ResetCreateNew()
		{
			this.CreateNew = CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		protected internal override void ResetZooming()
		{
			this.Zooming = CYMENEX.IxriVik.DocumentCapability.Disabled;
		}
		/// <summary>
		/// Only a true value is written, because false is what reset restores.
		/// </summary>
		protected internal override void ResetUseThemeFonts()
		{
			this.UseThemeFonts = false;
		}
		protected internal override bool ShouldSerializeUseThemeFonts()
		{
			return this.UseThemeFonts;
		}
	}
	#endregion
}
