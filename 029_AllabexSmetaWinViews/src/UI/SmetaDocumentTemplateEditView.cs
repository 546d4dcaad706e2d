/*
 * Reuses the base smeta document editor for templates and changes only the initial caption, which
 * gets a template prefix.
 */
using System;
using Allabex.Core.DomainModels.Storage;
using Allabex.Core.WinViews.KSControls;
using Allabex.Smeta.Views.UI;

namespace Allabex.Smeta.WinViews.UI
{
    public class SmetaDocumentTemplateEditView : SmetaDocumentEditView, ISmetaDocumentTemplateEditView
    {
        public SmetaDocumentTemplateEditView(KSWinControlBuilder ksWinControlBuilder, IModelDepot modelDepot) : base(ksWinControlBuilder, modelDepot)
        {
        }

        protected override void SetInitialCaption()
        {
            base.SetInitialCaption();
            // Runs after the base caption is set, dropping a leading "* " before adding the
            // prefix; for example, "* Doc1" becomes "Шаблон Doc1", not "Шаблон * Doc1".
            SetCaption("Шаблон " + (Caption.StartsWith("* ") ? Caption.Substring(2) : Caption));
        }
    }
}
