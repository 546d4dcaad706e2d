/*
 * Three kinds of helper for skin drawing. A disposable scope temporarily replaces a skin element's
 * ForcedScaleFactor and puts the earlier value back on Dispose; it does nothing unless the element
 * is non-null and either per-monitor DPI awareness is on or the change is forced. A name-keyed
 * element collection answers a missing name by looking it up in the template skin of its skin's
 * container, and it sets its own skin's GetCommonSkin on whatever element it hands out. Static
 * rectangle helpers union, subtract, center, pad and align bounds.
 */
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Internal;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CYMENEX.Skins {
    /// <summary>
    /// Meant for a using block: Create returns either a shared no-op instance or one that has
    /// already replaced the element's scale factor, and disposing restores the saved value.
    /// </summary>
    [BrowsableAttribute(false)]
    public sealed class SafeForcedSkinElementDpiChange : IDisposable {
        SkinElement element;
        /// <summary>
        /// The element's value before the change, null included; Dispose writes it back as is.
        /// </summary>
        float? prevForcedScaleFactor;
        /// <summary>
        /// Shared no-op instance with a null element, built on first use by
        /// EmptySafeForcedSkinElementDpiChange.
        /// </summary>
        static SafeForcedSkinElementDpiChange emptySafeForcedSkinElementDpiChange;
        /// <summary>
        /// The old factor is saved whenever the element is non-null, even if the change is skipped,
        /// so Dispose restores exactly what was seen here.
        /// </summary>
        SafeForcedSkinElementDpiChange(SkinElement element, float? forcedScaleFactor, bool forceChangeScaleFactor = false) {
            if(element != null) {
                this.element = element;
                prevForcedScaleFactor = element.ForcedScaleFactor;
                if(forceChangeScaleFactor || DpiAwarenessHelper.Default.IsPerMonitor()) {
                    element.ForcedScaleFactor = forcedScaleFactor;
                }
            }
        }
        /// <summary>
        /// Clearing element makes a second Dispose do nothing instead of writing the saved value
        /// again.
        /// </summary>
        void IDisposable.Dispose() {
            if(element != null) {
                element.ForcedScaleFactor = prevForcedScaleFactor;
            }
            element = null;
        }
        /// <summary>
        /// Takes the cache's ScaleFactor; a null cache passes null, so ForcedScaleFactor is set to
        /// null for the scope.
        /// </summary>
        public static SafeForcedSkinElementDpiChange Create(SkinElement element, CYMENEX.Utils.Drawing.GraphicsCache cache, bool forceChangeScaleFactor = false) {
            return Create(element, cache?.ScaleFactor, forceChangeScaleFactor);
        }
        /// <summary>
        /// Only the horizontal factor of the ScaleHelper is used.
        /// </summary>
        public static SafeForcedSkinElementDpiChange Create(SkinElement element, ScaleHelper scaleDpi, bool forceChangeScaleFactor = false) {
            return Create(element, scaleDpi?.ScaleFactorHorz, forceChangeScaleFactor);
        }
        /// <summary>
        /// A null element, or no per-monitor awareness without forceChangeScaleFactor, gives the
        /// shared empty scope, so callers can dispose the result in every case.
        /// </summary>
        public static SafeForcedSkinElementDpiChange Create(SkinElement element, float? forcedScaleFactor, bool forceChangeScaleFactor = false) {
            if(element == null || (!DpiAwarenessHelper.Default.IsPerMonitor() && !forceChangeScaleFactor)) {
                return EmptySafeForcedSkinElementDpiChange;
            }
            return new SafeForcedSkinElementDpiChange(element, forcedScaleFactor, forceChangeScaleFactor);
        }
        static SafeForcedSkinElementDpiChange EmptySafeForcedSkinElementDpiChange {
            get {
                if(emptySafeForcedSkinElementDpiChange == null) {
                    emptySafeForcedSkinElementDpiChange = new SafeForcedSkinElementDpiChange(null, null);
                }
                return emptySafeForcedSkinElementDpiChange;
            }
        }
    }
    /// <summary>
    /// Elements are kept in a Hashtable created on first access; only the indexer getter falls back
    /// to the template skin, while GetElement, Values and enumeration see just this skin's own
    /// entries.
    /// </summary>
    public class SkinElements : IEnumerable {
        #region implemented
        Hashtable elements;
        public SkinElements(Skin skin) {
            Skin = skin;
        }
        public Skin Skin { get; private set; }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public Hashtable Elements {
            get {
                if(elements == null)
                    elements = new Hashtable();
                return elements;
            }
        }
        public SkinElement this[string name] {
            get { return GetElementWithCheckTemplate(name, true); }
            // The setter replaces an entry with the same name, while Add throws on one.
            set { Elements[name] = value; }
        }
        /// <summary>
        /// Lookup order: own entry first; otherwise null if the container is missing, has no
        /// template, is itself the template or is embedded; otherwise the template skin is fetched
        /// from SkinManager for the same product id.
        /// </summary>
        SkinElement GetElementWithCheckTemplate(string name, bool shouldSetCommonSkin) {
            SkinElement result = (SkinElement)Elements[name];
            if(result != null) {
                if(shouldSetCommonSkin) {
                    result.GetCommonSkinFunc = Skin.GetCommonSkin;
                }
                return result;
            }
            if(Skin.Container == null || string.IsNullOrEmpty(Skin.Container.Template))
                return result;
            // Stops a template skin from looking itself up.
            if((Skin.Container.SkinName == TemplateName)) return result;
            if(Skin.Container.IsEmbedded) return null;
            Skin template = SkinManager.Default.GetSkin(Skin.ProductId, GetSkinProvider(TemplateName));
            // Rejects a missing template, this same skin, or a skin whose container name is not
            // the template name, which prevents looping back into this collection.
            if((template == null) || (template == Skin) || (template.Container.SkinName != TemplateName))
                return result;
            // The recursive call passes false, so the template's own GetCommonSkin is not set; the
            // element stored in the template is then given this skin's GetCommonSkin instead.
            var resultFromTemplate = template.Elements.GetElementWithCheckTemplate(name, false);
            if(resultFromTemplate != null && shouldSetCommonSkin) {
                resultFromTemplate.GetCommonSkinFunc = Skin.GetCommonSkin;
            }
            return resultFromTemplate;
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public SkinElement GetElement(string elementName) { return (SkinElement)Elements[elementName]; }
        /// <summary>
        /// When reached from the lookup above, Template has already been checked as non-empty, so
        /// the DefaultSkinName fallback applies only to other callers.
        /// </summary>
        protected string TemplateName {
            get {
                if(!string.IsNullOrEmpty(Skin.Container.Template))
                    return Skin.Container.Template;
                return SkinManager.DefaultSkinName;
            }
        }
        public ICollection Values { get { return Elements.Values; } }
        #endregion
        #region addition
        /// <summary>
        /// Hashtable.Add throws on a duplicate key.
        /// </summary>
        public void Add(object key, object value) { Elements.Add(key, value); }
        /// <summary>
        /// Removing a missing key does nothing.
        /// </summary>
        public void Remove(object key) { Elements.Remove(key); }
        #endregion
        #region IEnumerable Members
        ISkinProvider GetSkinProvider(string name) {
            return SkinProviderHelper.GetSkinProvider(name);
        }
        IEnumerator IEnumerable.GetEnumerator() { return new SkinElementsEnumerator(this); }
        #endregion
        /// <summary>
        /// Wraps the Hashtable enumerator, so the items are DictionaryEntry pairs in hash order,
        /// not SkinElement values; changing the table during enumeration makes MoveNext throw.
        /// </summary>
        class SkinElementsEnumerator : IEnumerator {
            public SkinElementsEnumerator(SkinElements elements) {
                Elements = elements;
                Enumerator = Elements.Elements.GetEnumerator();
            }
            SkinElements Elements { get; set; }
            IEnumerator Enumerator { get; set; }
            object IEnumerator.Current {
                get {
                    return Enumerator.Current;
                }
            }
            bool IEnumerator.MoveNext() {
                return Enumerator.MoveNext();
            }
            void IEnumerator.Reset() {
                Enumerator.Reset();
            }
        }
    }
    public static class RectangleHelper {
        /// <summary>
        /// Only an all-zero Rectangle counts as empty and is skipped. For example, (0,0,10,10) and
        /// (20,5,5,10) give right 25 and bottom 15, so the union is (0,0,25,15).
        /// </summary>
        public static Rectangle UnionRect(Rectangle r1, Rectangle r2) {
            if(r1.IsEmpty) return r2;
            if(r2.IsEmpty) return r1;
            int left = Math.Min(r1.X, r2.X);
            int top = Math.Min(r1.Y, r2.Y);
            int right = Math.Max(r1.Right, r2.Right);
            int bottom = Math.Max(r1.Bottom, r2.Bottom);
            return new Rectangle(left, top, right - left, bottom - top);
        }
        /// <summary>
        /// Keeps the part of from to the right of rect: from (0,0,100,20) and rect (10,0,30,20)
        /// give (40,0,60,20). Nothing is clamped, so a rect ending past from.Right yields a
        /// negative width.
        /// </summary>
        public static Rectangle SubtractRectFromLeft(Rectangle from, Rectangle rect) {
            return new Rectangle(rect.Right, from.Y, from.Right - rect.Right, from.Height);
        }
        /// <summary>
        /// In right-to-left mode it keeps the left part instead; the same inputs give (0,0,10,20).
        /// </summary>
        public static Rectangle SubtractRectFromLeft(Rectangle from, Rectangle rect, bool isRightToLeft) {
            if (isRightToLeft)
                return new Rectangle(from.X, from.Y, rect.X - from.X, from.Height);
            return new Rectangle(rect.Right, from.Y, from.Right - rect.Right, from.Height);
        }
        /// <summary>
        /// Keeps the wider side, and a tie goes to the right: from (0,0,100,20) and rect
        /// (60,0,10,20) leave 60 on the left and 30 on the right, so (0,0,60,20).
        /// </summary>
        public static Rectangle SubtractRectHorizontal(Rectangle from, Rectangle rect) {
            if(rect.X - from.X > from.Right - rect.Right)
                return new Rectangle(from.X, from.Y, rect.X - from.X, from.Height);
            return new Rectangle(rect.Right, from.Y, from.Right - rect.Right, from.Height);
        }
        /// <summary>
        /// Size is first clipped to dest, then centered, and integer division rounds down: dest
        /// (0,0,11,11) with 4x4 gives (3,3,4,4).
        /// </summary>
        public static Rectangle GetCenterBounds(Rectangle dest, Size size) {
            if(dest.Width < size.Width)
                size.Width = dest.Width;
            if(dest.Height < size.Height)
                size.Height = dest.Height;
            return new Rectangle(dest.X + (dest.Width - size.Width) / 2, dest.Y + (dest.Height - size.Height) / 2, size.Width, size.Height);
        }
        /// <summary>
        /// Horizontal is Left+Right and Vertical is Top+Bottom, and a result can go negative.
        /// </summary>
        public static Size Deflate(Size source, Padding padding) {
            source.Width -= padding.Horizontal;
            source.Height -= padding.Vertical;
            return source;
        }
        public static Size Inflate(Size source, Padding padding) {
            source.Width += padding.Horizontal;
            source.Height += padding.Vertical;
            return source;
        }
        /// <summary>
        /// Moves the origin in by Left and Top and shrinks by both sides: (0,0,100,50) with 5 all
        /// round gives (5,5,90,40).
        /// </summary>
        public static Rectangle Deflate(Rectangle source, Padding padding) {
            source.X += padding.Left;
            source.Y += padding.Top;
            source.Width -= padding.Horizontal;
            source.Height -= padding.Vertical;
            return source;
        }
        /// <summary>
        /// The inverse of Deflate: (5,5,90,40) with 5 all round gives (0,0,100,50).
        /// </summary>
        public static Rectangle Inflate(Rectangle source, Padding padding) {
            source.X -= padding.Left;
            source.Y -= padding.Top;
            source.Width += padding.Horizontal;
            source.Height += padding.Vertical;
            return source;
        }
        /// <summary>
        /// A Default kind falls back to defaultOffset and size is clipped to dest. Near aligns to
        /// the left edge, Far to the right edge, anything else centers; every kind centers
        /// vertically, and then offset shifts the result. Example: dest (0,0,100,20), 16x16, Far
        /// and offset (2,0) give (86,2,16,16).
        /// </summary>
        public static Rectangle GetBounds(Rectangle dest, Size size, SkinOffset offset, SkinOffsetKind defaultOffset) {
            SkinOffsetKind offsetKind = offset.Kind;
            if(offsetKind == SkinOffsetKind.Default) 
                offsetKind = defaultOffset;
            Rectangle result = dest;
            if(dest.Width < size.Width)
                size.Width = dest.Width;
            if(dest.Height < size.Height)
                size.Height = dest.Height;
            switch(offsetKind) {
                case SkinOffsetKind.Near:
                    result.Location = new Point(dest.X, dest.Y + (dest.Height - size.Height) / 2);
                    break;
                case SkinOffsetKind.Far:
                    result.Location = new Point(dest.Right - size.Width, dest.Y + (dest.Height - size.Height) / 2);
                    break;
                default:
                    result.Location = new Point(dest.X + (dest.Width - size.Width) / 2, dest.Y + (dest.Height - size.Height) / 2);
                    break;
            }
            result.Size = size;
            result.Offset(offset.Offset.X, offset.Offset.Y);
            return result;
        }
        /// <summary>
        /// Returns true at the first sample that intersects; an empty samples array gives false.
        /// </summary>
        public static bool IntersectsWith(Rectangle rect, params Rectangle[] samples) {
            for(int i = 0; i < samples.Length; i++) {
                if(rect.IntersectsWith(samples[i])) return true;
            }
            return false;
        }
    }
}
