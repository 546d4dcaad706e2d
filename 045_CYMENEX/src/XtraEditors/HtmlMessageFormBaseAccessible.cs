using CYMENEX.Accessibility;
using System.Windows.Forms;
using System;
using CYMENEX.Utils.Html;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Implementation of AccessibleObject class for HtmlMessageFormBase. Enables your custom controls to provide information about itself to accessibility client apps.
    /// </summary>
    public class HtmlMessageFormBaseAccessible : ContainerBaseAccessible
    {
        /// <summary>
        /// Gets control for which this accessibility instance is created.
        /// </summary>
        HtmlMessageFormBase HtmlMessageForm { get { return Control as HtmlMessageFormBase; } }

        /// <summary>
        /// Initializes a new instance of the HtmlMessageFormBaseAccessible class.
        /// </summary>
        /// <param name="htmlMessageFormBase">Control for which an instance of this accessibility class should be created.</param>
        public HtmlMessageFormBaseAccessible(HtmlMessageFormBase htmlMessageFormBase)
            : base(htmlMessageFormBase)
        {

        }

        ///<summary>
        /// Gets accessible role.
        /// Role represents information which role in the user interface can be interpreted specifically for this control.
        /// This is the same as the UI Automation IsControlType property.
        /// </summary>
        protected override AccessibleRole GetRole()
        {
            // Reported as a window so screen readers announce the dialog as a top-level window
            // rather than as a plain container.
            return AccessibleRole.Window;
        }

        /// <summary>
        /// Gets info about real number and type of accessible object's child elements.
        /// </summary>
        /// <returns>Object with info about amount of child elements of each type, such as WINDOW, TOOLTIP, SYSMENU, GRIP etc.</returns>
        protected override ChildrenInfo GetChildrenInfo()
        {
            ChildrenInfo info = base.GetChildrenInfo();
            // The HTML slot is counted only when the form has a non-empty template, so the child
            // count reported here stays in step with the child added in OnChildrenCountChanged.
            if (HtmlMessageForm?.HtmlTemplate != null && !HtmlMessageForm.HtmlTemplate.IsEmpty)
                info["HTML"] = 1;
            return info;
        }

        /// <summary>
        /// Fills accessible object with child elements, which real number is defined in GetChildrenInfo() method.
        /// </summary>
        protected override void OnChildrenCountChanged()
        {
            base.OnChildrenCountChanged();
            // Same condition as in GetChildrenInfo; the two checks must change together or the
            // declared and actual child counts disagree.
            if (HtmlMessageForm?.HtmlTemplate != null && !HtmlMessageForm.HtmlTemplate.IsEmpty)
            {
                // The form painter serves as the HTML client, so the markup content is exposed
                // through it; with no painter, no HTML child is added.
                IDxHtmlClient content = HtmlMessageForm.FormPainter;
                if (content != null)
                    AddChild(DxHtmlBaseAccessible.CreateDxHtmlAccessible(content, null));
            }
        }
    }
}
