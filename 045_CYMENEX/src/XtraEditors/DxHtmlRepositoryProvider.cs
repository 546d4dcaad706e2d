/*
 * Resolves, caches and paints in-place editors for HTML input elements, and passes showing,
 * closing and repositioning of the active editor to the owner. CreateRepositoryItem picks a
 * repository item for an element and returns an integer id. Draw, CalcMinSize, ShowEditor and
 * OnMouseMove later use that id to look up the item and its cached view info. OnMouseMove records
 * the hot point, the buttons and the previously hovered id, and the next Draw repaints that
 * previous editor first. activeInput holds the element whose editor is open between ShowEditor and
 * CloseEditor.
 */
using CYMENEX.Accessibility;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.ViewInfo;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraEditors {
	public class DxHtmlRepositoryProvider: IDxHtmlEditorContainerHelper {
		private IDxHtmlRepositoryOwner owner;
		/// <summary>
		/// Ids for elements with no field type count down from -1, while bound ones count up from 0
		/// through bindedRepositoryIndex, so the two ranges cannot overlap.
		/// </summary>
		private int releasedRepositoryIndex = -1;
		/// <summary>
		/// int.MinValue means no id for both dirty fields; Draw consumes prevDirtyRepositoryId and
		/// resets it.
		/// </summary>
		private int prevDirtyRepositoryId = int.MinValue;
		private int dirtyRepositoryId = int.MinValue;
		private System.Drawing.Point actualHotPoint = new System.Drawing.Point(-1, -1);
		private int bindedRepositoryIndex;
		private System.Windows.Forms.MouseButtons actualMouseButtons;
		private EditorContainerHelper containerHelper;

		/// <summary>
		/// One id per distinct item instance; every element that resolves to the same instance
		/// shares that id.
		/// </summary>
		internal Dictionary<int, RepositoryItem> cacheRepository = new Dictionary<int, RepositoryItem>();
		/// <summary>
		/// View info per id, created lazily by GetOrCreateViewInfo.
		/// </summary>
		internal Dictionary<int, BaseEditViewInfo> cacheRepositoryInfo = new Dictionary<int, BaseEditViewInfo>();
		public DxHtmlRepositoryProvider(IDxHtmlRepositoryOwner owner, EditorContainerHelper containerHelper) {
			this.owner = owner;
			this.containerHelper = containerHelper;
		}

		/// <summary>
		/// Resolution order: the named entry in owner.RepositoryItems, then the column repository,
		/// then the default item for the field type (string if the type is unknown), then any
		/// custom override from the owner.
		/// </summary>
		int IDxHtmlEditorContainerHelper.CreateRepositoryItem(DxHtmlInputElement element) {
			RepositoryItem repository = owner.RepositoryItems[element.Name];
			if(repository == null) {
				repository = owner.GetColumnRepository(element);
			}
			Type fieldType = owner.GetFieldType(element.FieldName);
			if(repository == null) {
				repository = containerHelper.DefaultRepository.GetRepositoryItem(fieldType ?? typeof(string));
			}
			RepositoryItem custom = owner.GetCustomRepository(element, repository);
			if(custom != null) repository = custom;

			int result;
			// An instance that is already cached keeps its existing id; the lookup scans all
			// entries linearly.
			if(cacheRepository.ContainsValue(repository)) {
				var res = cacheRepository.First(x => x.Value == repository);
				return res.Key;
			}
			// Example: the first bound element gets 0 and the next gets 1; the first unbound
			// element gets -1 and the next gets -2.
			result = fieldType != null ? bindedRepositoryIndex++ : releasedRepositoryIndex--;
			cacheRepository.Add(result, repository);
			return result;
		}
		/// <summary>
		/// With a null Graphics, as ShowEditor passes, the view info is cached without being
		/// calculated; Draw recalculates it before painting anyway.
		/// </summary>
		BaseEditViewInfo GetOrCreateViewInfo(System.Drawing.Graphics g, RepositoryItem repository, int id, System.Drawing.Rectangle bounds) {
			BaseEditViewInfo info;
			if(!cacheRepositoryInfo.TryGetValue(id, out info)) {
				info = repository.CreateViewInfo();
				cacheRepositoryInfo.Add(id, info);
				if(g != null) info.CalcViewInfo(g, System.Windows.Forms.MouseButtons.None, new System.Drawing.Point(-1, -1), bounds);
			}
			return info;
		}

		RepositoryItem GetRepositoryItem(int id) {
			RepositoryItem result;
			if(!cacheRepository.TryGetValue(id, out result)) return null;
			return result;
		}

		/// <summary>
		/// Unbound elements supply their own Value; bound fields are read through the root
		/// element's client.
		/// </summary>
		object GetValue(DxHtmlInputElement element, string fieldName) {
			Type fieldType = owner.GetFieldType(fieldName);
			if(fieldType == null) return element.Value;
			return element.RootElement.Client.GetValue(fieldName, element);
		}

		/// <summary>
		/// Measures with a fresh view info instead of the cached one, so the cached bounds and
		/// state stay untouched.
		/// </summary>
		System.Drawing.Size IDxHtmlEditorContainerHelper.CalcMinSize(IGraphicsCache cache, DxHtmlInputElement element, string fieldName) {
			RepositoryItem ri = GetRepositoryItem(element.RepositoryId);
			if(ri == null) return System.Drawing.Size.Empty;
			BaseEditViewInfo info = ri.CreateViewInfo();
			GraphicsCacheDxHtmlWrapper wrapper = cache as GraphicsCacheDxHtmlWrapper;
			if(wrapper != null) {
				info.GInfo.EnsureGraphicsCacheDPI(wrapper.GraphicsCache.ScaleDPI);
			}
			info.EditValue = GetValue(element, fieldName);
			// An exact type match, so subclasses of TextEditViewInfo are not switched to
			// first-line best fit.
			var textInfo = info.GetType() == typeof(TextEditViewInfo) ? info as TextEditViewInfo : null;
			if(textInfo != null) textInfo.UseFirstLineForCalcBestFit = true;
			info.PaintAppearance = GetAppearance(element.ViewInfo);
			System.Drawing.Size result = info.CalcBestFit(cache.Graphics);
			if(textInfo != null) textInfo.UseFirstLineForCalcBestFit = false;
			return result;
		}

		void IDxHtmlEditorContainerHelper.Draw(IGraphicsCache cache, DxHtmlInputElement element, System.Drawing.Rectangle bounds, string fieldName) {
			// The cache must be a GraphicsCache, because this cast throws for any other
			// IGraphicsCache.
			GraphicsCache devx = (GraphicsCache)cache;
			RepositoryItem item = GetRepositoryItem(element.RepositoryId);
			BaseEditViewInfo info = GetOrCreateViewInfo(cache.Graphics, item, element.RepositoryId, bounds);
			info.EditValue = GetValue(element, fieldName);
			ScaleHelper scaleDPI = cache is GraphicsCache ? ((GraphicsCache)cache).ScaleDPI : ScaleHelper.NoScale;
			// The previously hovered editor is recalculated with the current mouse state at its
			// last bounds and painted again, so its hot state is updated before the id is cleared.
			if(prevDirtyRepositoryId != int.MinValue) {
				RepositoryItem prevItem = GetRepositoryItem(prevDirtyRepositoryId);
				BaseEditViewInfo prevInfo = GetOrCreateViewInfo(cache.Graphics, prevItem, prevDirtyRepositoryId, System.Drawing.Rectangle.Empty);
				prevInfo.GInfo.EnsureGraphicsCacheDPI(scaleDPI);
				prevInfo.PaintAppearance = GetAppearance(element.ViewInfo);
				prevInfo.CalcViewInfo(cache.Graphics, actualMouseButtons, actualHotPoint, prevInfo.Bounds);
				containerHelper.DrawCellEdit(
					new GraphicsInfoArgs(devx, prevInfo.Bounds), prevItem, prevInfo);
				prevDirtyRepositoryId = int.MinValue;
			}
			info.GInfo.EnsureGraphicsCacheDPI(scaleDPI);
			info.PaintAppearance = GetAppearance(element.ViewInfo);
			info.CalcViewInfo(cache.Graphics, actualMouseButtons, actualHotPoint, bounds);
			// After a content change, the open editor's element is looked up again; if it no
			// longer exists the editor is closed, and if it is the element being drawn the editor
			// control follows the new bounds.
			if(activeInput != null) {
				activeInput = CheckUpdateInputInfo(activeInput);
				if(activeInput == null) owner.CloseEditor(false);
				if(containerHelper.ActiveEditor != null && activeInput == element) UpdateActiveEditorBounds(bounds, containerHelper.ActiveEditor.Bounds);

			}
			if(info is PictureEditViewInfo) (info as PictureEditViewInfo).UseIntersectingClipping = true; 
			containerHelper.DrawCellEdit(new GraphicsInfoArgs(devx, bounds), item, info);
		}

		AppearanceObject GetAppearance(DxHtmlInputElementInfo info) {
			var res = new FrozenAppearance(owner.GetAppearance(info));
			var app = new FrozenAppearance();
			app.BackColor = info.OriginalBackColor;
			app.Font = info.OriginalFont;
			app.ForeColor = info.OriginalForeColor;
			app.TextOptions.HAlignment = info.GetHAlignment();
			app.TextOptions.VAlignment = info.GetVAlignment();
			res.Combine(app);
			return res;
		}

		DxHtmlInputElement activeInput;

		/// <summary>
		/// If the owner returns the same element, it is kept; if it returns a new root, the new
		/// tree is searched for an element equal to the old one; anything else yields null.
		/// </summary>
		DxHtmlInputElement CheckUpdateInputInfo(DxHtmlInputElement oldElement) {
			DxHtmlElement res = owner.CheckUpdateInput(activeInput);
			if(oldElement == res) return (DxHtmlInputElement)res;
			DxHtmlRootElement root = res as DxHtmlRootElement;
			if(root == null)return null;
			return FindInputElement(root, info => CheckEqualInput(info, oldElement));
		}
		/// <summary>
		/// Depth-first search without recursion: the stack keeps the child index at each level, so
		/// climbing back to a parent resumes at the next sibling. Only leaf elements are tested,
		/// and a root without children returns null untested. Example: root [A, B]: visit A (push
		/// 0), test, pop to index 1, visit B (push 1), test, pop to index 2, and the loop ends.
		/// </summary>
		internal static DxHtmlInputElement FindInputElement(DxHtmlRootElement root, Func<DxHtmlInputElement, bool> predicate) {
			var stack = new Stack<int>();
			DxHtmlElement elem = root;
			int index = 0;
			while(stack.Count > 0 || index < elem.Children.Length) {
				if(elem.Children.Length == 0) {
					if(elem is DxHtmlInputElement && predicate((DxHtmlInputElement)elem)) return (DxHtmlInputElement)elem;
					index = stack.Pop();
					index++;
					elem = elem.ParentElement;
				} else {
					if(elem.Children.Length == index) {
						index = stack.Pop();
						index++;
						elem = elem.ParentElement;
					} else {
						elem = elem.Children[index];
						stack.Push(index);
						index = 0;
					}
				}
			}
			return null;
		}
		bool CheckEqualInput(DxHtmlElement left, DxHtmlElement right) {
			return left == right;
		}

		/// <summary>
		/// The editor moves only while its bounds still equal oldBounds; an open popup is shifted
		/// by the same offset. Example: editor at (10,10) and new bounds at (15,10) give dif (5,0),
		/// so the popup moves 5 pixels right.
		/// </summary>
		private void UpdateActiveEditorBounds(System.Drawing.Rectangle bounds, System.Drawing.Rectangle oldBounds) {
			BaseEdit edit = containerHelper.ActiveEditor;
			if(edit != null && edit.Bounds == oldBounds) {
				System.Windows.Forms.BoundsSpecified specified = System.Windows.Forms.BoundsSpecified.None;
				System.Drawing.Point dif = new System.Drawing.Point(bounds.X - edit.Location.X, bounds.Y - edit.Location.Y);
				if(!dif.IsEmpty) {
					specified |= System.Windows.Forms.BoundsSpecified.X | System.Windows.Forms.BoundsSpecified.Y;
					PopupBaseEdit pbe = edit as PopupBaseEdit;
					if(pbe != null && pbe.IsPopupOpen) {
						pbe.PopupForm.Location = new System.Drawing.Point(pbe.PopupForm.Location.X + dif.X, pbe.PopupForm.Location.Y + dif.Y);
					}
				}
				if(bounds.Size != oldBounds.Size) {
					specified |= System.Windows.Forms.BoundsSpecified.Width | System.Windows.Forms.BoundsSpecified.Height;
				}
				edit.SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height, specified);
			} 
		}
		/// <summary>
		/// Does nothing until some repository item is cached. Hovering from id 3 to id 5 makes 3
		/// the previous dirty id, which the next Draw repaints.
		/// </summary>
		void IDxHtmlEditorContainerHelper.OnMouseMove(int repositoryId, System.Drawing.Point actualHotPoint, System.Windows.Forms.MouseButtons actualMouseButtons, bool forceInvalidate) {
			if(cacheRepository.Count == 0) return;
			if(dirtyRepositoryId != int.MinValue) prevDirtyRepositoryId = dirtyRepositoryId;
			dirtyRepositoryId = repositoryId;
			this.actualHotPoint = actualHotPoint;
			this.actualMouseButtons = actualMouseButtons;
			BaseEditViewInfo info;
			// Only the newly hovered id's last calculated bounds are invalidated.
			if(forceInvalidate && cacheRepositoryInfo.TryGetValue(repositoryId, out info)) {
				owner.Invalidate(info.Bounds);
			}
		}

		void IDxHtmlEditorContainerHelper.ShowEditor(DxHtmlInputElement element, string fieldName, bool shouldSendMouseEvent) {
			RepositoryItem ri;
			if(cacheRepository.TryGetValue(element.RepositoryId, out ri)) {
				// A null Graphics means the view info is only created or fetched here, not
				// calculated.
				BaseEditViewInfo info = GetOrCreateViewInfo(null, ri, element.RepositoryId, System.Drawing.Rectangle.Empty);
				if(info == null) return;
				activeInput = element;
				owner.ShowEditor(ri, info, fieldName, GetValue(element, fieldName), new System.Drawing.Rectangle(CalcOffset(element.ViewInfo), element.Size), GetAppearance(element.ViewInfo), shouldSendMouseEvent);

			}
		}
		/// <summary>
		/// Sums the element's location with each ancestor's location. Example: (5,5) inside a
		/// parent at (10,20) inside a root at (0,0) gives (15,25).
		/// </summary>
		System.Drawing.Point CalcOffset(DxHtmlElementInfoBase info) {
			var res = info.Location;
			while(info.ParentElementInfo != null) {
				info = info.ParentElementInfo;
				res.Offset(info.Location);
			}
			return res;
		}

		bool IDxHtmlEditorContainerHelper.CloseEditor(bool focusLeave) {
			// Cleared first, so Draw stops tracking the element whatever the owner returns.
			activeInput = null;
			return owner.CloseEditor(focusLeave);
		}

		/// <summary>
		/// Ignores elements other than the active one and compares against the last calculated view
		/// info bounds.
		/// </summary>
		void IDxHtmlEditorContainerHelper.UpdateActiveEditorBounds(System.Drawing.Rectangle bounds, DxHtmlInputElement element) {
			if(element != activeInput) return;
			BaseEditViewInfo info;
			if(cacheRepositoryInfo.TryGetValue(element.RepositoryId, out info)) {
				var infoBounds = info.Bounds;
				if(bounds != infoBounds) UpdateActiveEditorBounds(bounds, infoBounds);
			}
		}

	}
}
