/*
 * Keeps focus on the HTML message form's elements unless focus moves to an element whose id is a
 * dialog-result key.
 */
using System;
using CYMENEX.Utils.DirectXForm.Html;
using CYMENEX.Utils.Html;

namespace CYMENEX.XtraEditors
{
    class HtmlMessageFormHtmlContext : DirectXFormHtmlContext
    {
        HtmlMessageFormBase form;

        public HtmlMessageFormHtmlContext(HtmlMessageFormBase form) : base(form) 
        {
            this.form = form;
        }

        protected override void OnBlurCallback(DxHtmlElement newFocus, DxHtmlElement oldFocus)
        {
            base.OnBlurCallback(newFocus, oldFocus);
            // Deferred through BeginInvoke so the check runs after the current blur handling
            // finishes; a null new focus is looked up as an empty id.
            form.BeginInvoke(new Action(() => {
                if (!form.DialogResults.ContainsKey(newFocus?.Id ?? string.Empty))
                    oldFocus.Focus(true);
            }));
        }
    }
}
