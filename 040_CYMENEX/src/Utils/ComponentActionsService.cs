/*
 * Runs designer smart-tag commands against components and decides which properties and methods
 * those menus show. The action classes form one inheritance chain: ComponentActions finds a
 * component's designer, ControlActions sets docking, and the panel, group and split-container
 * actions open a property editor by passing a property name to EditorContextHelper.EditValue. The
 * filter classes form a second chain, and every override first asks its base and returns false
 * whenever the base rejects, so each level can only hide more entries, never restore them.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using CYMENEX.Utils.Design;

namespace CYMENEX.Utils
{
    public class ComponentActions
    {
        /// <summary>
        /// Returns null for a null component; otherwise it asks the component's Site for the
        /// IDesignerHost service and lets that host return the designer, so a non-null component
        /// must be sited in a host, since neither Site nor the service result is checked.
        /// </summary>
        protected virtual IDesigner GetDesigner(IComponent component)
        {
            if (component == null)
                return null;
            IDesignerHost service = (IDesignerHost)component.Site.GetService(typeof(IDesignerHost));
            return service.GetDesigner(component);
        }
    }
    public class ControlActions : ComponentActions
    {
        /// <summary>
        /// Components that are not Controls are ignored.
        /// </summary>
        public virtual void DockInParentContainer(IComponent component)
        {
            Control control = component as Control;
            if (control != null)
                control.Dock = DockStyle.Fill;
        }
        public virtual void UndockFromParentContainer(IComponent component)
        {
            Control control = component as Control;
            if (control != null)
                control.Dock = DockStyle.None;
        }
    }
    /// <summary>
    /// Reports AllowDock as true for this filter and every filter derived from it.
    /// </summary>
    public class XtraScrollableControlFilter : ControlFilter
    {
        protected override bool AllowDock { get { return true; } }
    }
    public class XtraScrollableControlActions : ControlActions
    {
    }
    public class PanelControlFilter : XtraScrollableControlFilter
    {
        /// <summary>
        /// Hides three scroll-related properties by exact, case-sensitive name, in addition to
        /// whatever the base filter hides.
        /// </summary>
        public override bool FilterProperty(MemberDescriptor descriptor)
        {
            if (!base.FilterProperty(descriptor))
                return false;
            if (descriptor.Name == "AllowTouchScroll")
                return false;
            if (descriptor.Name == "AlwaysScrollActiveControlIntoView")
                return false;
            if (descriptor.Name == "ScrollBarSmallChange")
                return false;
            return true;
        }
    }
    public class PanelControlActions : XtraScrollableControlActions
    {
        /// <summary>
        /// Opens the editor for the ContentImage property; when no designer is found nothing
        /// happens.
        /// </summary>
        public void ContentImage(IComponent component)
        {
            IDesigner designer = GetDesigner(component);
            if (designer != null)
                EditorContextHelper.EditValue(designer, component, "ContentImage");
        }
    }
    public class GroupControlActions : PanelControlActions
    {
        public void CaptionImage(IComponent component)
        {
            IDesigner designer = GetDesigner(component);
            if (designer != null)
                EditorContextHelper.EditValue(designer, component, "CaptionImage");
        }
        public void CaptionImageUri(IComponent component)
        {
            IDesigner designer = GetDesigner(component);
            if (designer != null)
                EditorContextHelper.EditValue(designer, component, "CaptionImageUri");
        }
        /// <summary>
        /// Virtual so the split container can follow the edit with its own adjustments.
        /// </summary>
        public virtual void AddCustomHeaderButtons(IComponent component)
        {
            IDesigner designer = GetDesigner(component);
            if (designer != null)
                EditorContextHelper.EditValue(designer, component, "CustomHeaderButtons");
        }
    }
    public class SplitContainerControlActions : GroupControlActions
    {
        /// <summary>
        /// Records the header button count before the editor runs and compares it afterwards; for
        /// example 2 before and 3 after turns a NoBorder border into Default and sets ShowCaption,
        /// while 2 after or fewer changes nothing. A component that is not a SplitContainerControl
        /// gets the editor only.
        /// </summary>
        public override void AddCustomHeaderButtons(IComponent component)
        {
            IDesigner designer = GetDesigner(component);
            XtraEditors.SplitContainerControl control = component as XtraEditors.SplitContainerControl;
            // The count must be read before EditValue so that added buttons can be detected.
            int count = control != null ? control.CustomHeaderButtons.Count : 0;
            if (designer != null)
                EditorContextHelper.EditValue(designer, component, "CustomHeaderButtons");
            if (control == null || control.CustomHeaderButtons.Count <= count)
                return;
            if (control.BorderStyle == XtraEditors.Controls.BorderStyles.NoBorder)
                control.BorderStyle = XtraEditors.Controls.BorderStyles.Default;
            control.ShowCaption = true;
        }
    }
    public class SplitContainerControlFilter : PanelControlFilter
    {
        public override bool FilterProperty(MemberDescriptor descriptor)
        {
            if (!base.FilterProperty(descriptor))
                return false;
            if (descriptor.Name == "ShowCaption")
                return false;
            if (descriptor.Name == "Text")
                return false;
            if (descriptor.Name == "CaptionLocation")
                return false;
            return true;
        }
        /// <summary>
        /// Hides CaptionImage outright. AddCustomHeaderButtons stays only for plain items or smart
        /// items whose TargetType is exactly SplitContainerControlActions, which drops the entry
        /// inherited from GroupControlActions and keeps the override that also shows the caption.
        /// </summary>
        public override bool FilterMethod(string MethodName, object actionMethodItem)
        {
            if (!base.FilterMethod(MethodName, actionMethodItem))
                return false;
            if (MethodName == "CaptionImage")
                return false;
            if (MethodName == "AddCustomHeaderButtons")
                return !(actionMethodItem is ISmartDesignerActionMethodItem)
                    || (actionMethodItem as ISmartDesignerActionMethodItem).TargetType == typeof(SplitContainerControlActions);
            return true;
        }
    }
}
