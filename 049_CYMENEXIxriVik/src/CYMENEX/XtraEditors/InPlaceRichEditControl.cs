/*
 * A RichEditControl for in-place editing. It registers no tooltip client and turns theme fonts off
 * after initialization. Whenever a document is loaded or opened, it caches the
 * character-properties index of the first character style.
 */
using System;
using CYMENEX.IxriVik;
namespace CYMENEX.XtraEditors {
	[DXToolboxItem(false)] // do not show in designer toolbox
	internal class InplaceRichEditControl : RichEditControl {
		int defaultStyleCharacterPropertiesIndex;
		internal InplaceRichEditControl(bool useGdiPlus) : base(useGdiPlus) { }
		internal int DefaultStyleCharacterPropertiesIndex { get { return defaultStyleCharacterPropertiesIndex; } }
		protected override void RegisterToolTipClient() {			
		}
		protected internal override void EndInitialize() {
			base.EndInitialize();
			DocumentModel.UseThemeFonts = false;
		}
		protected internal override void RaiseDeferredEvents(CYMENEX.IxriVik.Model.DocumentModelChangeActions changeActions) {            
            // Either flag alone triggers the refresh before the base raises events.
            if ((changeActions & CYMENEX.IxriVik.Model.DocumentModelChangeActions.OnDocumentLoad) != 0 || (changeActions & CYMENEX.IxriVik.Model.DocumentModelChangeActions.OnDocumentOpen) != 0)
				defaultStyleCharacterPropertiesIndex = GetDefaultStyleCharacterPropertiesIndex();
			base.RaiseDeferredEvents(changeActions);
		}
		/// <summary>
		/// Returns -1 when there is no model or no character styles.
		/// </summary>
		protected internal int GetDefaultStyleCharacterPropertiesIndex() { 
			if (DocumentModel == null)
				return -1;
			if (DocumentModel.CharacterStyles.Count <= 0)
                return -1;
            return DocumentModel.CharacterStyles[0].CharacterProperties.Index;
		}
		/// <summary>
		/// Returns -1 and changes nothing for a negative value, a missing model or no styles.
		/// Otherwise it sets the first style's index through SetIndexInitial and returns the
		/// replaced index.
		/// </summary>
		protected internal int SetDefaultStyleCharacterPropertiesIndexSilently(int value) {
			if (value < 0)
				return -1;
			if (DocumentModel == null)
				return -1;
			if (DocumentModel.CharacterStyles.Count <= 0)
                return -1;
            int oldValue = DocumentModel.CharacterStyles[0].CharacterProperties.Index;			
			DocumentModel.CharacterStyles[0].CharacterProperties.SetIndexInitial(value);
			return oldValue;
		}
	}
}
