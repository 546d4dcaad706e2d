/*
 * Builds the condition popup menu and supplies localized captions and images for auto-filter
 * conditions. The explicit CreateMenu adds an optional Clear item, then one check item per
 * condition that has a caption. It checks the current condition and starts a new group at the
 * first condition after Clear. A menu that ends up empty is disposed and null is returned.
 * Captions come from a fixed condition-to-string map localized through Localizer.Active. Images
 * come from FilterControl by the condition's enum name, and Default never gets one. Derived
 * classes supply the clear text, the clear tag and the skin provider.
 */
using CYMENEX.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Menu;
using CYMENEX.Utils.Svg;
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Mask;

namespace CYMENEX.XtraEditors.Filtering.Internal
{
    public abstract class AutoFilterConditionMenuProvider : IAutoFilterConditionMenuProvider
    {
        /// <summary>
        /// Example: hasFilter true, conditions [Default, Contains, Equals], current Contains gives
        /// Clear, then Contains checked and starting a group, then Equals; Default is skipped
        /// because it has no caption. hasFilter is reused as a one-shot flag, so only the first
        /// added condition begins a group.
        /// </summary>
        DXPopupMenu? IAutoFilterConditionMenuProvider.CreateMenu(IEnumerable<ColumnAutoFilterCondition> conditions, ColumnAutoFilterCondition currentCondition, bool hasFilter)
        {
            DXPopupMenu menu = CreateMenu();
            if (hasFilter)
            {
                menu.Items.Add(CreateMenuItemClear());
            }

            foreach (ColumnAutoFilterCondition condition in conditions)
            {
                DXMenuCheckItem? menuItem = CreateMenuItem(condition);
                if (menuItem != null)
                {
                    if (condition == currentCondition)
                        menuItem.Checked = true;
                    if (hasFilter)
                    {
                        menuItem.BeginGroup = true;
                        hasFilter = false;
                    }
                    menu.Items.Add(menuItem);
                }
            }

            // Clear is added only when hasFilter is set, so an empty menu means no filter and no
            // condition with a caption.
            if (menu.Items.Count == 0)
            {
                menu.Dispose();
                menu = null!;
            }
            return menu;
        }
        string? IAutoFilterConditionMenuProvider.GetMenuCaption(ColumnAutoFilterCondition condition)
        {
            return GetMenuCaption(condition);
        }

        Image? IAutoFilterConditionMenuProvider.GetMenuImage(ColumnAutoFilterCondition condition, float? scaleFactor)
        {
            return GetMenuImage(condition, GetSkinProvider(), scaleFactor);
        }

        Image? IAutoFilterConditionMenuProvider.GetContextImage(ColumnAutoFilterCondition condition, ObjectState state, float? scaleFactor)
        {
            return GetContextImage(condition, GetSkinProvider(), state, scaleFactor);
        }

        Image? IAutoFilterConditionMenuProvider.GetContextImage(ColumnAutoFilterCondition condition, ISvgPaletteProvider? provider, float? scaleFactor)
        {
            return GetContextImage(condition, provider, scaleFactor);
        }

        ISvgPaletteProvider? IAutoFilterConditionMenuProvider.GetContextImageSvgPalette(SkinProductId productId, string elementName, ObjectState state)
        {
            // The state's name is passed as a string when the palette is looked up for the skin
            // element.
            return SvgPaletteHelper.GetElementSvgPalette(GetSkinProvider(), state.ToString(), productId, elementName);
        }

        protected abstract string GetClearFilterText();
        protected abstract Enum GetClearFilterTag();
        protected abstract ISkinProvider GetSkinProvider();

        protected virtual DXPopupMenu CreateMenu()
        {
            return new DXPopupMenu(null);
        }

        /// <summary>
        /// The activator compares a clicked item's Tag with its own GetClearFilterTag using Equals,
        /// so both tags must compare equal.
        /// </summary>
        protected virtual DXMenuCheckItem CreateMenuItemClear()
        {
            return new DXMenuCheckItem(GetClearFilterText()) { Tag=GetClearFilterTag() };
        }

        /// <summary>
        /// Returns null for a condition without a caption, which drops it from the menu; an SVG
        /// image is preferred, with a raster image from the skin as the fallback.
        /// </summary>
        protected virtual DXMenuCheckItem? CreateMenuItem(ColumnAutoFilterCondition condition)
        {
            string? caption = GetMenuCaption(condition);
            if (caption == null)
                return null;
            // The condition is stored as Tag and read back when the item is clicked.
            DXMenuCheckItem menuItem = new DXMenuCheckItem(caption, false) { Tag = condition };
            SvgImage? image = GetSvgMenuImage(condition);
            if (image is not null)
            {
                menuItem.ImageOptions.SvgImage = image;
            }
            else
            {
                menuItem.ImageOptions.Image = GetMenuImage(condition, GetSkinProvider());
            }
            return menuItem;
        }

        /// <summary>
        /// Returns null for conditions outside the map in GetStringID, such as Default.
        /// </summary>
        protected virtual string? GetMenuCaption(ColumnAutoFilterCondition condition)
        {
            StringId? stringId = GetStringID(condition);
            if (!stringId.HasValue)
                return null;
            return Localizer.Active.GetLocalizedString(stringId.Value);
        }

        /// <summary>
        /// Images are looked up by the enum name, for example "BeginsWith".
        /// </summary>
        protected virtual Image? GetMenuImage(ColumnAutoFilterCondition condition, ISkinProvider skinProvider, float? scaleFactor = null)
        {
            if (condition == ColumnAutoFilterCondition.Default)
                return null;
            return FilterControl.GetClauseImageByType(skinProvider, condition.ToString(), scaleFactor);
        }

        protected virtual SvgImage? GetSvgMenuImage(ColumnAutoFilterCondition condition)
        {
            if (condition == ColumnAutoFilterCondition.Default)
                return null;
            return FilterControl.GetClauseSvgImageByType(condition.ToString());
        }

        protected virtual Image? GetContextImage(ColumnAutoFilterCondition condition, ISvgPaletteProvider? provider, float? scaleFactor = null)
        {
            if (condition == ColumnAutoFilterCondition.Default)
                return null;
            return FilterControl.GetClauseImageByType(condition.ToString(), provider, scaleFactor);
        }
        
        /// <summary>
        /// Same lookup as the palette-based overload, but coloured from the skin for the given
        /// object state.
        /// </summary>
        protected virtual Image? GetContextImage(ColumnAutoFilterCondition condition, ISkinProvider skinProvider, ObjectState state, float? scaleFactor = null)
        {
            if (condition == ColumnAutoFilterCondition.Default)
                return null;
            return FilterControl.GetClauseImageByType(skinProvider, condition.ToString(), state, scaleFactor);
        }

        /// <summary>
        /// Twelve conditions have captions; any other value, Default included, returns null.
        /// </summary>
        private static StringId? GetStringID(ColumnAutoFilterCondition condition)
        {
            switch (condition)
            {
                case ColumnAutoFilterCondition.BeginsWith:
                    return Controls.StringId.FilterClauseBeginsWith;
                case ColumnAutoFilterCondition.Contains:
                    return Controls.StringId.FilterClauseContains;
                case ColumnAutoFilterCondition.DoesNotContain:
                    return Controls.StringId.FilterClauseDoesNotContain;
                case ColumnAutoFilterCondition.DoesNotEqual:
                    return Controls.StringId.FilterClauseDoesNotEqual;
                case ColumnAutoFilterCondition.EndsWith:
                    return Controls.StringId.FilterClauseEndsWith;
                case ColumnAutoFilterCondition.Equals:
                    return Controls.StringId.FilterClauseEquals;
                case ColumnAutoFilterCondition.Greater:
                    return Controls.StringId.FilterClauseGreater;
                case ColumnAutoFilterCondition.GreaterOrEqual:
                    return Controls.StringId.FilterClauseGreaterOrEqual;
                case ColumnAutoFilterCondition.Less:
                    return Controls.StringId.FilterClauseLess;
                case ColumnAutoFilterCondition.LessOrEqual:
                    return Controls.StringId.FilterClauseLessOrEqual;
                case ColumnAutoFilterCondition.Like:
                    return Controls.StringId.FilterClauseLike;
                case ColumnAutoFilterCondition.NotLike:
                    return Controls.StringId.FilterClauseNotLike;
                default:
                    return null;
            }
        }
    }
}
