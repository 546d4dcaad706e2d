/*
 * Builds the static descriptions of ribbon controls for a rich text editor: the position,
 * bring-forward and send-backward menus for floating objects, and the option lists for font name,
 * font size, paragraph style and table style select boxes. Each command-bound entry gets its Name
 * from ToStr, so menu and sub-item names are numeric strings taken from RichEditClientCommand
 * values. Every getter builds new objects on each call. Font name options are read from the shared
 * FontNames list at the moment the getter runs. GetRibbonTabInfo wraps an item collection in a
 * RichEditRibbonTabInfo, which carries a tab type id alongside the base tab data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CYMENEX.AspNetCore.Office.Internal;

namespace CYMENEX.AspNetCore.RichEdit.Internal
{
    public static partial class RibbonItemsData
    {

        /// <summary>
        /// Builds the Position menu. Its nine alignment commands form a 3x3 grid read row by row
        /// (top, middle, bottom), with left, center and right in each row. BeginGroup on the
        /// MiddleLeft and BottomLeft entries starts a new group at each row boundary. The parent
        /// button reuses the top-right icon and always shows its text.
        /// </summary>
        public static RibbonMenuItemInfo GetShapeAlignmentItemInfo() {
            return new RibbonMenuItemInfo() {
                Name = ToStr(RichEditClientCommand.PositionMenu),
                LocalizationId = "ASPxRichEditStringId.GroupHeaderFooterToolsDesignPosition",
                Icon = "dxre-icon-AlignFloatingObjectTopRight",
                AlwaysShowText = true,
                Items =  new Collection<RibbonMenuSubItemInfo>
                {
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectTopLeftAlignment", Icon = "dxre-icon-AlignFloatingObjectTopLeft", Name = ToStr(RichEditClientCommand.SetFloatingObjectTopLeftAlignment) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectTopCenterAlignment", Icon = "dxre-icon-AlignFloatingObjectTopCenter", Name = ToStr(RichEditClientCommand.SetFloatingObjectTopCenterAlignment) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectTopRightAlignment", Icon = "dxre-icon-AlignFloatingObjectTopRight", Name = ToStr(RichEditClientCommand.SetFloatingObjectTopRightAlignment) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectMiddleLeftAlignment", Icon = "dxre-icon-AlignFloatingObjectMiddleLeft", Name = ToStr(RichEditClientCommand.SetFloatingObjectMiddleLeftAlignment), BeginGroup = true },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectMiddleCenterAlignment", Icon = "dxre-icon-AlignFloatingObjectMiddleCenter", Name = ToStr(RichEditClientCommand.SetFloatingObjectMiddleCenterAlignment) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectMiddleRightAlignment", Icon = "dxre-icon-AlignFloatingObjectMiddleRight", Name = ToStr(RichEditClientCommand.SetFloatingObjectMiddleRightAlignment) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectBottomLeftAlignment", Icon = "dxre-icon-AlignFloatingObjectBottomLeft", Name = ToStr(RichEditClientCommand.SetFloatingObjectBottomLeftAlignment), BeginGroup = true },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectBottomCenterAlignment", Icon = "dxre-icon-AlignFloatingObjectBottomCenter", Name = ToStr(RichEditClientCommand.SetFloatingObjectBottomCenterAlignment) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_SetFloatingObjectBottomRightAlignment", Icon = "dxre-icon-AlignFloatingObjectBottomRight", Name = ToStr(RichEditClientCommand.SetFloatingObjectBottomRightAlignment) },
                }
            };
        }

        /// <summary>
        /// Builds the bring-forward menu. The parent's LocalizationId is the same one used by the
        /// Bring to Front sub-item, but its Name is the BringForwardMenu command and its icon is
        /// the bring-forward one. The sub-items run from the smallest move to the largest: one step
        /// forward, to front, then in front of text.
        /// </summary>
        public static RibbonMenuItemInfo GetShapeBringForwardItemInfo() {
            return new RibbonMenuItemInfo() {
                Name = ToStr(RichEditClientCommand.BringForwardMenu),
                LocalizationId = "OfficeStringId.MenuCmd_FloatingObjectBringToFront",
                Icon = "dxre-icon-FloatingObjectBringForward",
                AlwaysShowText = true,
                Items = new Collection<RibbonMenuSubItemInfo>
                {
                    new RibbonMenuSubItemInfo() { LocalizationId = "OfficeStringId.MenuCmd_FloatingObjectBringForward", Icon = "dxre-icon-FloatingObjectBringForward", Name = ToStr(RichEditClientCommand.FloatingObjectBringForward) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "OfficeStringId.MenuCmd_FloatingObjectBringToFront", Icon = "dxre-icon-FloatingObjectBringToFront", Name = ToStr(RichEditClientCommand.FloatingObjectBringToFront) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_FloatingObjectBringInFrontOfText", Icon = "dxre-icon-FloatingObjectBringInFrontOfText", Name = ToStr(RichEditClientCommand.FloatingObjectBringInFrontOfText) },
                }
            };
        }

        /// <summary>
        /// Mirrors GetShapeBringForwardItemInfo for sending objects back. The parent caption uses
        /// the Send to Back localization id, and the sub-items run one step backward, to back, then
        /// behind text.
        /// </summary>
        public static RibbonMenuItemInfo GetShapeSendBackwardItemInfo() {
            return new RibbonMenuItemInfo() {
                Name = ToStr(RichEditClientCommand.SendBackwardMenu),
                LocalizationId = "OfficeStringId.MenuCmd_FloatingObjectSendToBack",
                Icon = "dxre-icon-FloatingObjectSendBackward",
                AlwaysShowText = true,
                Items = new Collection<RibbonMenuSubItemInfo>
                {
                    new RibbonMenuSubItemInfo() { LocalizationId = "OfficeStringId.MenuCmd_FloatingObjectSendBackward", Icon = "dxre-icon-FloatingObjectSendBackward", Name = ToStr(RichEditClientCommand.FloatingObjectSendBackward) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "OfficeStringId.MenuCmd_FloatingObjectSendToBack", Icon = "dxre-icon-FloatingObjectSendToBack", Name = ToStr(RichEditClientCommand.FloatingObjectSendToBack) },
                    new RibbonMenuSubItemInfo() { LocalizationId = "IxriVikStringId.MenuCmd_FloatingObjectSendBehindText", Icon = "dxre-icon-FloatingObjectSendBehindText", Name = ToStr(RichEditClientCommand.FloatingObjectSendBehindText) },
                }
            };

        }

        static Collection<RibbonSelectBoxSubItemInfo> GetFontNameSubItems()
        {
            // Each font name is passed as both constructor arguments. Because FontNames is
            // enumerated here, any change made to that list before this call shows up in the
            // result.
            return new Collection<RibbonSelectBoxSubItemInfo>(FontNames.Select((font) => { return new RibbonSelectBoxSubItemInfo(font, font); }).ToList());
        }

        static Collection<RibbonSelectBoxSubItemInfo> GetFontSizeSubItems()
        {
            // Each size is passed as its decimal text together with the int itself, so 12 becomes
            // the pair ("12", 12). The sixteen sizes are listed in ascending order from 8 to 72.
            return new Collection<RibbonSelectBoxSubItemInfo>(new List<int> { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 }.Select((int value) => { return new RibbonSelectBoxSubItemInfo(value.ToString(), value); }).ToList());
        }

        static Collection<RibbonSelectBoxSubItemInfo> GetStylesSubItems()
        {
            // The pilcrow is used in two places: as the first constructor argument of every style
            // item, and as a prefix on every key. So "Normal" is stored as "¶Normal", with the
            // displayed name coming from the paired localization id.
            char paragraphMarkChar = '¶';
            return new Collection<RibbonSelectBoxSubItemInfo>(new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>(paragraphMarkChar + "Normal","IxriVikStringId.LocalizedStyleName_Normal"),
                new KeyValuePair<string, string>(paragraphMarkChar + "heading 1","IxriVikStringId.DefaultStyleName_heading1"),
                new KeyValuePair<string, string>(paragraphMarkChar + "heading 2","IxriVikStringId.DefaultStyleName_heading2"),
                new KeyValuePair<string, string>(paragraphMarkChar + "Subtitle","IxriVikStringId.DefaultStyleName_Subtitle"),
                new KeyValuePair<string, string>(paragraphMarkChar + "Title","IxriVikStringId.DefaultStyleName_Title"),
                new KeyValuePair<string, string>(paragraphMarkChar + "Quote","IxriVikStringId.DefaultStyleName_Quote"),
                new KeyValuePair<string, string>(paragraphMarkChar + "Intense Quote","IxriVikStringId.DefaultStyleName_IntenseQuote"),
                new KeyValuePair<string, string>(paragraphMarkChar + "No Spacing","IxriVikStringId.DefaultStyleName_NoSpacing"),
                new KeyValuePair<string, string>(paragraphMarkChar + "List Paragraph","IxriVikStringId.DefaultStyleName_ListParagraph"),
            }.Select((KeyValuePair<string, string> style) => {
                // The first argument is always the bare pilcrow and the second is the prefixed
                // key. For example, the heading 1 entry is built as ("¶", "¶heading 1"), and its
                // LocalizationId is then set to IxriVikStringId.DefaultStyleName_heading1.
                var item = new RibbonSelectBoxSubItemInfo(paragraphMarkChar.ToString(), style.Key);
                item.LocalizationId = style.Value;
                return item;
            }).ToList());
        }

        static Collection<RibbonSelectBoxSubItemInfo> GetTableStylesSubItems() {
            // The built-in table style names are each passed as both constructor arguments, the
            // same way GetFontNameSubItems builds its items.
            var fonts = new List<RibbonSelectBoxSubItemInfo>(new List<string> {
                "Grid Table Light", "Plain Table 1", "Plain Table 2", "Plain Table 3", "Plain Table 4", "Plain Table 5", "Grid Table 1 Light", "Grid Table 2", "Grid Table 3", "Grid Table 4", "Grid Table 5 Dark", "Grid Table 6 Colorful",
                "Grid Table 7 Colorful", "Grid Table 1 Light Accent 1", "Grid Table 2 Accent 1", "Grid Table 3 Accent 1", "Grid Table 4 Accent 1", "Grid Table 5 Dark Accent 1", "Grid Table 6 Colorful Accent 1", "Grid Table 7 Colorful Accent 1",
                "Grid Table 1 Light Accent 2", "Grid Table 2 Accent 2", "Grid Table 3 Accent 2", "Grid Table 4 Accent 2", "Grid Table 5 Dark Accent 2", "Grid Table 6 Colorful Accent 2", "Grid Table 7 Colorful Accent 2", "Grid Table 1 Light Accent 3",
                "Grid Table 2 Accent 3", "Grid Table 3 Accent 3", "Grid Table 4 Accent 3", "Grid Table 5 Dark Accent 3", "Grid Table 6 Colorful Accent 3", "Grid Table 7 Colorful Accent 3", "Grid Table 1 Light Accent 4", "Grid Table 2 Accent 4",
                "Grid Table 3 Accent 4", "Grid Table 4 Accent 4", "Grid Table 5 Dark Accent 4", "Grid Table 6 Colorful Accent 4", "Grid Table 7 Colorful Accent 4", "Grid Table 1 Light Accent 5", "Grid Table 2 Accent 5", "Grid Table 3 Accent 5",
                "Grid Table 4 Accent 5", "Grid Table 5 Dark Accent 5", "Grid Table 6 Colorful Accent 5", "Grid Table 7 Colorful Accent 5", "Grid Table 1 Light Accent 6", "Grid Table 2 Accent 6", "Grid Table 3 Accent 6", "Grid Table 4 Accent 6",
                "Grid Table 5 Dark Accent 6", "Grid Table 6 Colorful Accent 6", "Grid Table 7 Colorful Accent 6"
            }.Select((font) => { return new RibbonSelectBoxSubItemInfo(font, font); }).ToList());
            // Normal Table is added after the named styles. Unlike them, its first argument is
            // empty and it carries a LocalizationId, so its caption comes from localization rather
            // than from a literal name.
            fonts.Add(new RibbonSelectBoxSubItemInfo("", "Normal Table") { LocalizationId = "IxriVikStringId.DefaultStyleName_NormalTable" });
            fonts.OrderBy((RibbonSelectBoxSubItemInfo s) => s.Value);
            return new Collection<RibbonSelectBoxSubItemInfo>(fonts);
        }

        /// <summary>
        /// Converts a command to the decimal string of its underlying integer. For example, a
        /// member whose value is 42 becomes "42". This string is the Name given to every menu and
        /// sub-item in this class.
        /// </summary>
        static string ToStr(RichEditClientCommand value)
        {
            return ((int)value).ToString();
        }

        /// <summary>
        /// A public, mutable, shared list. Code anywhere can add or remove entries, and that
        /// changes every font-name option list built afterwards.
        /// </summary>
        public static IList<string> FontNames = new List<string>
        {
            "Angsana New", "Arial", "Arial Black", "Batang", "Book Antiqua", "Bookman Old Style", "Calibri", "Calibri Light", "Cambria", "Candara", "Century",
            "Century Gothic", "Century Schoolbook", "Comic Sans MS", "Consolas", "Constantia", "Corbel", "Cordia New", "Courier New", "DaunPenh", "Dotum", "FangSong",
            "Franklin Gothic Book", "Franklin Gothic Medium", "Garamond", "Gautami", "Georgia", "Gill Sans MT", "Gulim", "GungSuh", "Impact", "Iskoola Pota", "KaiTi",
            "Kalinga", "Kartika", "Latha", "Lucida Console", "Lucida Sans", "Lucida Sans Unicode", "Malgun Gothic", "Mangal", "Meiryo", "Microsoft JhengHei",
            "Microsoft YaHei", "MingLiU", "MingLiU_HKSCS", "MS Gothic", "MS Mincho", "MS PGothic", "MS PMincho", "Nyala", "Palatino Linotype", "PMingLiU", "PMingLiU-ExtB",
            "Raavi", "Rockwell", "Segoe UI", "Segoe UI Light", "Shruti", "SimHei", "SimSun", "SimSun-ExtB", "Sylfaen", "Symbol", "Tahoma", "Times", "Times New Roman",
            "Trebuchet MS", "Tunga", "TW Cen MT", "Verdana", "Vrinda"
        };

        /// <summary>
        /// Builds the tab as a RichEditRibbonTabInfo with a null title, passing name and items
        /// through to the base class, and then sets LocalizationId. The return type is
        /// RibbonTabInfo, so a caller needs a cast to read Id.
        /// </summary>
        static RibbonTabInfo GetRibbonTabInfo(RibbonTabType id, string name, string localizationId, Collection<RibbonItemInfo> items)
        {
            var rri = new RichEditRibbonTabInfo(id, null, name, items);
            rri.LocalizationId = localizationId;
            return rri;
        }
    }

    /// <summary>
    /// A ribbon tab that also records which RibbonTabType it represents. Everything else is handled
    /// by RibbonTabInfo.
    /// </summary>
    public class RichEditRibbonTabInfo : RibbonTabInfo {
        public RibbonTabType Id { get; set; }

        public RichEditRibbonTabInfo(RibbonTabType id, string title, string name, Collection<RibbonItemInfo> items)
            :base(title, name, items)
        {
            Id = id;
        }

        /// <summary>
        /// Uses title for both the title and the name by chaining to the four-argument constructor.
        /// </summary>
        public RichEditRibbonTabInfo(RibbonTabType id, string title, Collection<RibbonItemInfo> items)
            :this(id, title, title, items)
        {
            
        }
    }
}
