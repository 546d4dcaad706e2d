/*
 * Searches a popup menu tree by item Tag and hides or removes what it finds. A match is decided by
 * the tagsEqual predicate when one is given, in which case the tag argument is ignored, and
 * otherwise by Object.Equals against the tag. Find and FindAll recurse depth first through nested
 * submenus, checking an item before descending into it. Hide and Remove build on FindAll and
 * report whether anything matched.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.Utils.Menu {
    public static class DXPopupMenuHelper {
        public static DXMenuItem Find<T>(DXSubMenuItem menu, T tag, Func<object, bool> tagsEqual = null) {
            // A null menu yields null here and in FindAll; Hide and Remove turn that into false.
            if(menu == null) return null;
            foreach(DXMenuItem item in menu.Items) {
                // && binds tighter than ||, so exactly one of the two tests applies, depending on
                // whether tagsEqual is null.
                if(tagsEqual != null && tagsEqual(item.Tag) || tagsEqual == null && Object.Equals(item.Tag, tag))
                    return item;
                if(item is DXSubMenuItem) {
                    DXMenuItem res = Find(item as DXSubMenuItem, tag, tagsEqual);
                    if(res != null)
                        return res;
                }
            }
            return null;
        }

        public static List<DXMenuItem> FindAll<T>(DXSubMenuItem menu, T tag, Func<object, bool> tagsEqual = null) {
            if(menu == null) return null;
            List<DXMenuItem> res = new List<DXMenuItem>();
            foreach(DXMenuItem item in menu.Items) {
                if(tagsEqual != null && tagsEqual(item.Tag) || tagsEqual == null && Object.Equals(item.Tag, tag))
                    res.Add(item);
                else {
                    // A submenu that matches is added whole and its children are not searched;
                    // only non-matching submenus are descended into.
                    if(item is DXSubMenuItem) {
                        res.AddRange(FindAll<T>(item as DXSubMenuItem, tag, tagsEqual));
                    }
                }
            }
            return res;
        }

        public static bool Hide<T>(DXSubMenuItem menu, T tag, Func<object, bool> tagsEqual = null) {
            List<DXMenuItem> items = FindAll(menu, tag, tagsEqual);
            if(items!=null && items.Count > 0) {
                foreach(DXMenuItem item in items) {
                    item.Visible = false;
                }
                return true;
            }
            return false;
        }

        public static bool Remove<T>(DXSubMenuItem menu, T tag, Func<object, bool> tagsEqual = null) {
            List<DXMenuItem> items = FindAll(menu, tag, tagsEqual);
            if(items != null && items.Count > 0) {
                foreach(DXMenuItem item in items) {
                    // Each item leaves the collection it sits in, which may be a nested submenu's
                    // collection rather than the top menu's.
                    item.Collection.Remove(item);
                }
                return true;
            }
            return false;
        }
    }
}
