/*
 * Rewrites a loaded SVG image so that each use element whose target can be found becomes a group
 * holding a deep copy of that target. The group keeps the use element's presentation settings and
 * offset. Ids inside the copies are stripped. Each one is recorded, keyed by the group and the
 * copied element, with the original id as the suggested new id. When the control has a
 * QueryUniqueItemId subscriber, each recorded entry is offered to it, and accepted ids are written
 * back onto the copies. CheckIdUniqueness is a separate lookup that reports whether an id is still
 * unused anywhere in the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils.Svg;

namespace CYMENEX.XtraEditors {
	internal static class SvgImagePreprocessingHelper {
		public static void DoImagePreprocessing(SvgImage image, SvgImageBox control) {
			var elementsWithUnuniqueIds = UnwrapSvgUseElements(image);
			if (control.HasQueryUniqueItemIdSubscription)
				ProcessUnuniqueItemIds(image, control, elementsWithUnuniqueIds);
		}
		static void ProcessUnuniqueItemIds(SvgImage image, SvgImageBox control, Dictionary<Tuple<SvgElement, SvgElement>, string> elementsWithUnuniqueIds) {
			var ids = GetIds(image);
			// The loop walks backwards because accepted entries are removed during it, and
			// removing entry i leaves only lower indexes still to visit.
			for (int i = elementsWithUnuniqueIds.Count - 1; i >= 0; i--) {
				var pair = elementsWithUnuniqueIds.Keys.ElementAt(i);
				SvgElement wrapper = pair.Item1;
				SvgElement el = pair.Item2;
				string suggestedId = elementsWithUnuniqueIds[pair];
				// The used-id list is rebuilt on every pass. It joins ids already in the tree,
				// including ones accepted earlier in this loop, with all still-pending
				// suggestions, without duplicates.
				var usedIds = ids.Concat(elementsWithUnuniqueIds.Select(x => x.Value)).Distinct().ToList();
				// The handler may change suggestedId by ref. On true that value becomes the copy's
				// id. On false the copy stays without an id and its entry stays in the dictionary.
				if (control.RaiseQueryUniqueItemId(ref suggestedId, wrapper.Id, usedIds)) {
					SvgElementCreator.SetPropertyValue(el, "id", suggestedId);
					elementsWithUnuniqueIds.Remove(pair);
					ids.Add(suggestedId);
				}
			}
		}
		static List<string> GetIds(SvgImage image) {
			var ids = new List<string>();
			// Collects every non-empty id in document order, keeping duplicates. Returning the
			// element unchanged lets the walk go on into its children.
			ForeEach<SvgElement>(image.Root, el => {
				if (!string.IsNullOrEmpty(el.Id))
					ids.Add(el.Id);
				return el;
			});
			return ids;
		}
		public static bool CheckIdUniqueness(SvgImage image, string id) {
			var foundElement = FindElementBy(id, image.Root);
			return foundElement == null;
		}
		static Dictionary<Tuple<SvgElement, SvgElement>, string> UnwrapSvgUseElements(SvgImage image) {
			var elementsWithUnuniqueIds = new Dictionary<Tuple<SvgElement, SvgElement>, string>();
			ForeEach<SvgUse>(image.Root, svgUse => {
				// A use element whose reference is missing or cannot be found is left in place
				// untouched.
				var refElement = GetReferencedElement(image.Root, svgUse); 
				if (refElement == null)
					return svgUse;
				var properties = GetElementProperties(svgUse);
				var group = SvgGroup.Create(properties);
				// The group takes the use element's slot in its parent, so drawing order is kept,
				// and it carries the use element's id through the copied properties.
				ReplaceElement(svgUse, group);
				// The callback runs for each copied element. Removing "Id" keeps the copy from
				// repeating ids of the referenced content. When an id was present, the element is
				// first recorded with its group so it can be renamed later.
				var copy = refElement.DeepCopy(delegate (SvgElement el, System.Collections.Hashtable props) {
					if (props.ContainsKey("Id"))
						elementsWithUnuniqueIds.Add(new Tuple<SvgElement, SvgElement>(group, el), el.Id);
					props.Remove("Id");
				});
				group.AddElement(copy);
				// Returning the group makes ForeEach walk the group's children next, so use
				// elements inside the copied content are unwrapped as well.
				return group;
			});
			return elementsWithUnuniqueIds;
		}
		static void ReplaceElement(SvgElement element, SvgElement newElement) {
			var parent = element.Parent;
			// The index is taken before removal so the new element is inserted at the same
			// position.
			var index = parent.Elements.IndexOf(element);
			parent.Elements.Remove(element);
			element.SetParent(null);
			parent.Elements.Insert(index, newElement);
			newElement.SetParent(parent);
		}
		static SvgElementProperties GetElementProperties(SvgUse element) {
			var properties = new SvgElementProperties();
			properties.Fill = element.Fill;
			properties.Opacity = element.Opacity;
			properties.FillOpacity = element.FillOpacity;
			properties.Id = element.Id;
			properties.StyleName = element.StyleName;
			properties.Style = element.Style;
			properties.Stroke = element.Stroke;
			properties.StrokeWidth = element.StrokeWidth;
			properties.StrokeLineCap = element.StrokeLineCap;
			properties.StrokeLineJoin = element.StrokeLineJoin;
			properties.StrokeMiterLimit = element.StrokeMiterLimit;
			properties.StrokeDashArray = element.StrokeDashArray;
			properties.StrokeDashOffset = element.StrokeDashOffset;
			properties.StrokeOpacity = element.StrokeOpacity;
			properties.Display = element.Display;
			properties.FillRule = element.FillRule;
			properties.Brightness = element.Brightness;
			properties.UsePalette = element.UsePalette;
			foreach (var transform in element.Transformations)
				properties.Transformations.Add(transform);
			// The x/y offset is appended after the copied transforms, and a missing coordinate
			// counts as 0. For example, x=10 with no y adds translate(10, 0).
			if (element.X != null || element.Y != null) {
				double x = element.X?.Value ?? 0;
				double y = element.Y?.Value ?? 0;
				properties.Transformations.Add(new SvgTranslate(x, y));
			}
			return properties;
		}
		static SvgElement GetReferencedElement(SvgElement rootElement, SvgUse svgUse) {
			var referencedElementId = GetReferencedElementId(svgUse);
			if (string.IsNullOrEmpty(referencedElementId))
				return null;
			return FindElementBy(referencedElementId, rootElement);
		}
		static string GetReferencedElementId(SvgUse svgUse) {
			// Accepts "url(#a)", "#a" or "a". "url(#a)" loses "url(" and the trailing ")", giving
			// "#a", and then the leading "#", giving "a".
			string referencedElementId = svgUse.ReferencedElement?.ToString();
			if (string.IsNullOrEmpty(referencedElementId))
				return null;
			if (referencedElementId.StartsWith("url(")) {
				referencedElementId = referencedElementId.Substring(4);
				referencedElementId = referencedElementId.TrimEnd(')');
			}
			if (referencedElementId.StartsWith("#", StringComparison.Ordinal))
				referencedElementId = referencedElementId.Substring(1);
			return referencedElementId;
		}
		static SvgElement FindElementBy(string id, SvgElement root) {
			// Searches depth-first, checking a node before its children, and returns the first
			// match, so a duplicated id resolves to its earliest occurrence in document order.
			if (root.Id == id)
				return root;
			for (int i = 0; i < root.Elements.Count; i++) {
				var item = root.Elements[i];
				var el = FindElementBy(id, item);
				if (el != null)
					return el;
			}
			return null;
		}
		static void ForeEach<T>(SvgElement root, Func<T, SvgElement> action) where T : SvgElement {
			// The callback's return value replaces the node whose children are then walked, so a
			// callback that swaps the node continues into the replacement's children.
			if (root is T)
				root = action((T)root);
			for (int i = 0; i < root.Elements.Count; i++)
				ForeEach<T>(root.Elements[i], action);
		}
	}
}
