/*
 * Builds the accessibility tree for an InnerColorPickControl: a root list whose children mirror
 * the picker's sections. In GetChildrenInfo and OnChildrenCountChanged, each optional section is
 * gated by the same flag, so the reported counts match the objects that get created. A palette
 * section adds two children: a GroupCaptionAccessible for its caption and a list node whose
 * children are ColorItemAccessible objects built from the view info's matching item collection.
 * Each node keeps the control, reads its bounds from the view info's Rects table keyed by
 * InnerColorPickControlRect, and clears that reference in Dispose.
 */
using CYMENEX.Accessibility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Accessibility
{
    public class ColorPickAccessible : BaseControlAccessible
    {
        InnerColorPickControl ColorPickControl;
        public ColorPickAccessible(InnerColorPickControl innerColorPickControl)
            : base(innerColorPickControl)
        {
            this.ColorPickControl = innerColorPickControl;
        }

        public override Rectangle ClientBounds
        {
            get
            {
                return ColorPickControl?.ViewInfo.Bounds ?? Rectangle.Empty;
            }
        }

        protected override string GetName()
        {
            return "Color Pick";
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.List;
        }

        protected override ChildrenInfo GetChildrenInfo()
        {
            // Starts from the base counts and adds one entry per section, with each palette
            // counting 2 for its caption plus its list. E.g. with the automatic button, theme
            // palette and more-colors button shown but no recent palette, the added total is 1 + 2
            // + 2 + 1 = 6.
            var info = base.GetChildrenInfo();
            if (ColorPickControl == null)
                return info;
            if (ColorPickControl.ShowAutomaticButton)
                info["AutomaticButton"] = 1;
            if (ColorPickControl.ShowThemePalette)
                info["ThemeColors"] = 2;
            // The standard palette has no flag and is always counted, matching the unconditional
            // caption and list pair added in OnChildrenCountChanged.
            info["StandardColors"] = 2;
            // Recent palette visibility is read from the view info rather than the control, and
            // the same source is checked when the children are built.
            if (ColorPickControl.ViewInfo.ShowRecentPalette)
                info["RecentColors"] = 2;
            if (ColorPickControl.ShowMoreColors)
                info["ShowMore"] = 1;
            return info;
        }

        protected override void OnChildrenCountChanged()
        {
            if (ColorPickControl == null)
                return;
            // The base call comes after the null check, so a disposed node neither calls it nor
            // adds any children.
            base.OnChildrenCountChanged();
            // Children are added in the same order as the entries in GetChildrenInfo: automatic
            // button, theme pair, standard pair, recent pair, then the more-colors entry.
            if (ColorPickControl.ShowAutomaticButton)
                AddChild(new AutomaticColorButtonAccessible(ColorPickControl));
            if (ColorPickControl.ShowThemePalette)
            {
                AddChild(new GroupCaptionAccessible(ColorPickControl, InnerColorPickControlRect.ThemeGroupCaptionBounds));
                AddChild(new ThemeColorsAccessible(ColorPickControl));
            }
            AddChild(new GroupCaptionAccessible(ColorPickControl, InnerColorPickControlRect.StandardGroupCaptionBounds));
            AddChild(new StandardColorsAccessible(ColorPickControl));
            if (ColorPickControl.ViewInfo.ShowRecentPalette)
            {
                AddChild(new GroupCaptionAccessible(ColorPickControl, InnerColorPickControlRect.RecentGroupCaptionBounds));
                AddChild(new RecentColorsAccessible(ColorPickControl));
            }
            if(ColorPickControl.ShowMoreColors)
                AddChild(new MoreColorsAccessible(ColorPickControl));
        }

        public override void Dispose()
        {
            base.Dispose();
            ColorPickControl = null;
        }
    }

    public class AutomaticColorButtonAccessible : BaseAccessible
    {
        private InnerColorPickControl ColorPickControl;
        public AutomaticColorButtonAccessible(InnerColorPickControl colorPickControl)
        {
            ColorPickControl = colorPickControl;
        }

        public override Rectangle ClientBounds
        {
            get
            {
                // Bounds are looked up in the view info's Rects table by the automatic-button key,
                // and each section class below uses its own key in the same way.
                return ColorPickControl?.ViewInfo.Rects[InnerColorPickControlRect.AutomaticButtonBounds] ?? Rectangle.Empty;
            }
        }

        protected override string GetName()
        {
            // Returns null after disposal, because unlike GroupCaptionAccessible there is no
            // fallback to the base name here.
            return ColorPickControl?.ViewInfo.GetAutomaticColorButtonCaption();
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.OutlineButton;
        }

        protected override string GetDefaultAction()
        {
            return "Click";
        }

        protected override void DoDefaultAction()
        {
            if (ColorPickControl != null)
            {
                // The automatic color is applied before OnAutomaticButtonClick is called, so
                // whatever that call triggers sees the color already applied.
                ColorPickControl.ApplyAutomaticColor();
                ColorPickControl.OnAutomaticButtonClick(EventArgs.Empty);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            ColorPickControl = null;
        }
    }

    public class RecentColorsAccessible : BaseAccessible
    {
        private InnerColorPickControl ColorPickControl;
        public RecentColorsAccessible(InnerColorPickControl colorPickControl)
        {
            ColorPickControl = colorPickControl;
        }

        public override Rectangle ClientBounds
        {
            get
            {
                return ColorPickControl?.ViewInfo.Rects[InnerColorPickControlRect.RecentGroupContentBounds] ?? Rectangle.Empty;
            }
        }

        protected override string GetName()
        {
            return ColorPickControl?.ViewInfo.GetRecentPaletteCaption();
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.List;
        }

        protected override ChildrenInfo GetChildrenInfo()
        {
            // Reports one child for each recent color held by the control at the time of the call,
            // or the base counts once disposed.
            if (ColorPickControl != null)
                return new ChildrenInfo()
                {
                    ["Colors"] = ColorPickControl.RecentColors.Count
                };
            return base.GetChildrenInfo();
        }

        protected override void OnChildrenCountChanged()
        {
            if (ColorPickControl == null)
                return;
            // Each view-info item becomes a child that carries its own bounds and color, so these
            // children need the control only for the default action.
            foreach(ColorItemInfo info in ColorPickControl.ViewInfo.RecentItems)
                AddChild(new ColorItemAccessible(ColorPickControl, info));
        }

        public override void Dispose()
        {
            base.Dispose();
            ColorPickControl = null;
        }
    }

    public class ThemeColorsAccessible : BaseAccessible
    {
        InnerColorPickControl ColorPickControl;
        public ThemeColorsAccessible(InnerColorPickControl colorPickControl)
        {
            ColorPickControl = colorPickControl;
        }

        public override Rectangle ClientBounds
        {
            get
            {
                return ColorPickControl?.ViewInfo.Rects[InnerColorPickControlRect.ThemeGroupContentBounds] ?? Rectangle.Empty;
            }
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.List;
        }

        protected override string GetName()
        {
            return ColorPickControl?.ViewInfo.GetThemePaletteCaption();
        }

        protected override ChildrenInfo GetChildrenInfo()
        {
            // Same pattern as the recent palette, counting the control's theme colors.
            if (ColorPickControl != null)
                return new ChildrenInfo()
                {
                    ["Colors"] = ColorPickControl.ThemeColors.Count
                };
            return base.GetChildrenInfo();
        }

        protected override void OnChildrenCountChanged()
        {
            if (ColorPickControl == null)
                return;
            foreach (ColorItemInfo info in ColorPickControl.ViewInfo.ThemeItems)
                AddChild(new ColorItemAccessible(ColorPickControl, info));
        }

        public override void Dispose()
        {
            base.Dispose();
            ColorPickControl = null;
        }
    }

    public class StandardColorsAccessible : BaseAccessible
    {
        InnerColorPickControl ColorPickControl;
        public StandardColorsAccessible(InnerColorPickControl colorPickControl)
        {
            ColorPickControl = colorPickControl;
        }

        public override Rectangle ClientBounds
        {
            get
            {
                return ColorPickControl?.ViewInfo.Rects[InnerColorPickControlRect.StandardGroupContentBounds] ?? Rectangle.Empty;
            }
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.List;
        }

        protected override string GetName()
        {
            return ColorPickControl?.ViewInfo.GetStandardPaletteCaption();
        }

        protected override ChildrenInfo GetChildrenInfo()
        {
            // Same pattern again for the standard colors, whose pair of children is always present
            // under the root.
            if (ColorPickControl != null)
                return new ChildrenInfo()
                {
                    ["Colors"] = ColorPickControl.StandardColors.Count
                };
            return base.GetChildrenInfo();
        }

        protected override void OnChildrenCountChanged()
        {
            if (ColorPickControl == null)
                return;
            foreach (ColorItemInfo info in ColorPickControl.ViewInfo.StandardItems)
                AddChild(new ColorItemAccessible(ColorPickControl, info));
        }

        public override void Dispose()
        {
            base.Dispose();
            ColorPickControl = null;
        }
    }

    public class ColorItemAccessible : BaseAccessible
    {
        /// <summary>
        /// The item info supplies the bounds and color. The control is kept only so the default
        /// action can set its SelectedColor.
        /// </summary>
        private ColorItemInfo ItemInfo;
        private InnerColorPickControlBase ColorPickControl;
        /// <summary>
        /// Takes InnerColorPickControlBase because both the picker's palette lists and
        /// ColorMatrixAccessible create these items.
        /// </summary>
        public ColorItemAccessible(InnerColorPickControlBase colorPickControl, ColorItemInfo color)
        {
            ColorPickControl = colorPickControl;
            ItemInfo = color;
        }

        public override Rectangle ClientBounds
        {
            get
            {
                return ItemInfo?.Bounds ?? Rectangle.Empty;
            }
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.ListItem;
        }

        protected override string GetName()
        {
            if (ItemInfo == null)
                return base.GetName();
            return KnownColorsUtil.GetColorName(ItemInfo.Color);
        }

        protected override string GetDefaultAction()
        {
            return "Click";
        }

        protected override void DoDefaultAction()
        {
            // Selects the item's color on the control; this does nothing once Dispose has cleared
            // the control reference.
            if (ColorPickControl != null)
                ColorPickControl.SelectedColor = ItemInfo.Color;
        }

        public override void Dispose()
        {
            base.Dispose();
            ColorPickControl = null;
            ItemInfo = null;
        }
    }

    public class GroupCaptionAccessible : BaseAccessible
    {
        private InnerColorPickControl ColorPickControl;
        /// <summary>
        /// One enum value decides both which caption text GetName returns and which rectangle
        /// ClientBounds reads.
        /// </summary>
        InnerColorPickControlRect controlRect;
        public GroupCaptionAccessible(InnerColorPickControl colorPickControl, InnerColorPickControlRect captionBounds)
        {
            ColorPickControl = colorPickControl;
            controlRect = captionBounds;
        }

        protected override string GetName()
        {
            if(ColorPickControl == null)
                return base.GetName();
            // Only the three caption keys map to text; any other key falls back to the base name.
            switch (controlRect)
            {
                case InnerColorPickControlRect.StandardGroupCaptionBounds:
                   return  ColorPickControl?.ViewInfo.GetStandardPaletteCaption();
                case InnerColorPickControlRect.ThemeGroupCaptionBounds:
                   return  ColorPickControl?.ViewInfo.GetThemePaletteCaption();
                case InnerColorPickControlRect.RecentGroupCaptionBounds:
                   return  ColorPickControl?.ViewInfo.GetRecentPaletteCaption();
            }
            return base.GetName();
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.StaticText;
        }

        public override Rectangle ClientBounds
        {
            get
            {
                return ColorPickControl?.ViewInfo.Rects[controlRect] ?? Rectangle.Empty;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Only the control is cleared. controlRect remains, but with no control the bounds
            // become empty and the name comes from the base.
            ColorPickControl = null;
        }
    }
}
