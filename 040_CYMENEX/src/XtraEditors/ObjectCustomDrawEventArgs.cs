using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html;
using System;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Event data for custom drawing of a painter-drawn object. Handlers get the cache, painter and
	/// info, and can draw themselves, call DefaultDraw to run the callback set through
	/// SetDefaultDraw, or render an HTML template into the same cache.
	/// </summary>
	public class ObjectCustomDrawEventArgs : EventArgs {
		GraphicsCache cache;
		ObjectPainter painter;
		ObjectInfoArgs info;

		public ObjectCustomDrawEventArgs(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs info) {
			this.cache = cache;
			this.painter = painter;
			this.info = info;
			handled = false;
		}
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
		bool handled;
		public GraphicsCache Cache { get { return cache; } }
		public ObjectPainter Painter { get { return painter; } }
		public ObjectInfoArgs Info { get { return info; } }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Graphics Graphics { get { return Cache.Graphics; } }

		bool isDefaultDrawInProgressCore;
		Action<ObjectCustomDrawEventArgs> defaultDraw;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool IsDefaultDrawInProgress {
			get { return isDefaultDrawInProgressCore; }
		}
		public void DefaultDraw() {
			// Handled is set before the callback runs, so a second call, including one made from
			// inside the default drawing, does nothing. IsDefaultDrawInProgress is true only while
			// the callback runs.
			if(defaultDraw != null && !Handled) {
				Handled = true;
				isDefaultDrawInProgressCore = true;
				defaultDraw(this);
				isDefaultDrawInProgressCore = false;
			}
		}
		protected internal void SetDefaultDraw(Action<ObjectCustomDrawEventArgs> defaultDraw) {
			this.defaultDraw = defaultDraw;
		}
		/// <summary>
		/// Copies the default drawing callback from another event's arguments.
		/// </summary>
		protected virtual void SetDefaultDraw(ObjectCustomDrawEventArgs args) {
			this.defaultDraw = args.defaultDraw;
		}

		public void DrawHtml(HtmlTemplate template, Action<DxHtmlPainterArgs> setupArgs = null) {
			DrawHtml(template, null, setupArgs);
		}

		public void DrawHtml(HtmlTemplate template, DxHtmlPainterContext context, Action<DxHtmlPainterArgs> setupArgs = null) {
			// The painter arguments start with only the cache; setupArgs may adjust them before
			// drawing with the given context, which the first overload passes as null.
			var args = ToHtmlPainterArgs();
			if(setupArgs != null) {
				setupArgs(args);
			}

			DxHtmlPainter.Default.Draw(template, args, context);
		}

		protected virtual DxHtmlPainterArgs ToHtmlPainterArgs() {
			return new DxHtmlPainterArgs() {
				Cache = Cache
			};
		}
	}
}
