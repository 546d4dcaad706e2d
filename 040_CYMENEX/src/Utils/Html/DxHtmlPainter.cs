/*
 * Measures and draws HTML templates by building a root element from a template, laying it out and
 * then reporting its size or painting it. CalcRoot first tries the root element stored in the
 * context's cache under an interactivity key, and reuses it only if its stored template key
 * matches. Otherwise it parses the template and styles, or takes an already parsed node tree from
 * a painter-wide cache keyed by the template key, and builds a new root element. Both Measure and
 * Draw run CalcRoot, so Draw lays the element out again before painting it. Per-call field values,
 * images and the value provider reach the element through a client wrapper, which is copied into a
 * reused element.
 */
using System.Collections.Generic;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.Dom;
using CYMENEX.Utils.Html.ViewInfo;
using CYMENEX.Utils.Text;

namespace CYMENEX.Utils.Html {
	public class DxHtmlPainter {
		DxHtmlRootElementCache RootNodeCache;
		static DxHtmlPainter instance;
		DxHtmlPainter() {
			RootNodeCache = new DxHtmlRootElementCache(32);
		}
		/// <summary>
		/// Creates the single shared painter on first access; the constructor is private, so
		/// callers reach the painter only through this property.
		/// </summary>
		public static DxHtmlPainter Default {
			get {
				if(instance == null) instance = new DxHtmlPainter();
				return instance;
			}
		}
		public System.Drawing.Size Measure(HtmlTemplate template, DxHtmlPainterArgs args, DxHtmlPainterContext context = null) {
			var root = CalcRoot(template, args, context);
			// The root is null only when the template is null, and Size.Empty is returned in that
			// case.
			if(root != null) return root.ViewInfo.Size;
			return System.Drawing.Size.Empty;
		}
		public void Draw(HtmlTemplate template, DxHtmlPainterArgs args, DxHtmlPainterContext context = null) {
			var root = CalcRoot(template, args, context);
			// With a null template the root is null, and the private Draw only creates and
			// disposes the graphics wrapper.
			Draw(root, args.Cache, args.LookAndFeel);
		}
		DxHtmlRootElement CalcRoot(HtmlTemplate template, DxHtmlPainterArgs args, DxHtmlPainterContext context) {
			if(template == null) return null;
			int key = template.GetKey();
			var laf = args.LookAndFeel ?? CYMENEX.LookAndFeel.UserLookAndFeel.Default;
			var appearance = args.Appearance ?? AppearanceObject.ControlAppearance;
			object interactivityKey = args.InteractivityKey;
			IDxHtmlRootElementCache rootCache = context?.RootCache;
			// With no explicit key but a context that has a cache, the context itself becomes the
			// key, which matches the default key that DxHtmlPainterContext uses when it looks
			// elements up.
			if(interactivityKey == null && rootCache != null) interactivityKey = context;
			DxHtmlRootElement rootElement = null;
			var client = new DxHtmlClientWrapper(args.FieldValueProvider, args.FieldValues, args.HtmlImages);
			// A cached element built from a different template is ignored and replaced below; with
			// the context's default cache, an entry set to null by InvalidateCache also fails this
			// lookup.
			if(rootCache != null && interactivityKey != null && rootCache.TryGetValue(interactivityKey, out DxHtmlCachedRootElement cachedRootElement) && cachedRootElement.TemplateKey == key) {
				rootElement = cachedRootElement.RootElement;
			}
			if(rootElement == null) {
				// Parsed node trees are shared across root elements by template key; the cache
				// holds 32 of them, and the oldest-added one is evicted first.
				var rootNode = RootNodeCache.Get(key);
				if(rootNode == null) {
					rootNode = DxHtmlParser.Default.Parse(template.Template, CssParser.Default.Parse(template.Styles));
					RootNodeCache.Add(key, rootNode);
				}
				rootElement = new DxHtmlRootElement(rootNode, client);
				// The new element overwrites any entry for this key, so later mouse and hit-test
				// calls on the context reach this layout.
				if(rootCache != null && interactivityKey != null)
					rootCache.Add(interactivityKey, new DxHtmlCachedRootElement(rootElement, key));
			} else {
				(rootElement.Client as DxHtmlClientWrapper)?.Assign(client);
			}
			// Selection state is applied on every call, so a reused element follows the current
			// args.
			rootElement.Select((args.State & DxHtmlRootElementState.Select) != 0);
			// Layout uses args.Bounds and the appearance font and fore color; defaults are used
			// when the args leave look-and-feel or appearance null.
			using(var graphicsWrapper = new GraphicsCacheDxHtmlWrapper(args.Cache, laf))
				rootElement.Calc(graphicsWrapper, args.Bounds, appearance.GetFont(), appearance.GetForeColor());
			return rootElement;
		}
		void Draw(DxHtmlRootElement root, GraphicsCache cache, CYMENEX.LookAndFeel.UserLookAndFeel laf) {
			using(var graphicsWrapper = new GraphicsCacheDxHtmlWrapper(cache, laf)) {
				if(root == null) return;
				root.Draw(graphicsWrapper);
			}
		}
		/// <summary>
		/// Supplies field values and images to a root element: explicit values come first, then the
		/// value provider.
		/// </summary>
		class DxHtmlClientWrapper : IDxHtmlClient {
			IDxHtmlFieldValueProvider Provider;
			Dictionary<string, object> ValueMap;
			object HtmlImages;
			DxHtmlRootElement IDxHtmlClient.Element { get; }
			public DxHtmlClientWrapper(IDxHtmlFieldValueProvider fieldsProvider, Dictionary<string, object> fieldValues, object htmlImages) {
				Provider = fieldsProvider;
				ValueMap = fieldValues;
				HtmlImages = htmlImages;
			}
			public string GetDisplayValue(string fieldName, DxHtmlElementBase element) {
				object value = null;
				ValueMap?.TryGetValue(fieldName, out value);
				// A field that is missing from the map or mapped to null falls back to the
				// provider; for example, a ValueMap entry "Name"→null returns
				// Provider.GetDisplayValue("Name"), or null if there is no provider.
				if(value == null) return Provider?.GetDisplayValue(fieldName);
				return value.ToString();
			}
			public object GetImage(string imageId, bool field, DxHtmlElementBase element) {
				// Non-field images are looked up only in the HtmlImages collection; field images
				// go through the map and then the provider, like values.
				if(!field) {
					if(HtmlImages != null)
						return HtmlImageCollectionHelper.GetImageObject(HtmlImages, imageId);
					return null;
				}
				object value = null;
				ValueMap?.TryGetValue(imageId, out value);
				return value ?? Provider?.GetValue(imageId);
			}
			public object GetValue(string fieldName, DxHtmlElementBase element) {
				object value = null;
				ValueMap?.TryGetValue(fieldName, out value);
				return value ?? Provider?.GetValue(fieldName);
			}
			/// <summary>
			/// Copies references, so a cached root element sees the current call's provider, values
			/// and images without being rebuilt.
			/// </summary>
			public void Assign(DxHtmlClientWrapper src) {
				Provider = src.Provider;
				ValueMap = src.ValueMap;
				HtmlImages = src.HtmlImages;
			}
		}
	}
}
