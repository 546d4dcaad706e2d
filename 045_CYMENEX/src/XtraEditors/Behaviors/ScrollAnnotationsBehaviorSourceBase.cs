using System;
using System.ComponentModel;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Base;
using CYMENEX.Utils.Behaviors;
using CYMENEX.Utils.Helpers;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Behaviors {
	/// <summary>
	/// Represents a base class for any IScrollAnnotationsBehaviorSource implementations. Inherit from this class to simplify IScrollAnnotationsBehaviorSource object
	/// implementation.
	/// </summary>
	/// <typeparam name="TContainer">A source type, which implements the IScrollAnnotationsBehaviorSource interface. This type should be a descendant of System.Windows.Forms.Control.</typeparam>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public abstract partial class ScrollAnnotationsBehaviorSourceBase<TContainer> : IScrollAnnotationsBehaviorSource where TContainer : System.Windows.Forms.Control {
		/// <summary>
		/// Identifies the DataChanged event.
		/// </summary>
		internal static readonly object dataChanged = new object();
		/// <summary>
		/// Identifies the QueryVisual event.
		/// </summary>
		internal static readonly object queryVisual = new object();
		/// <summary>
		/// The source for the current behavior. This is the object, which owns the behavior. For instance, for the ScrollAnnotationsBehaviorSourceForListBox instance,
		/// the Source is the ListBoxControl object, which owns this behavior.
		/// </summary>
		protected TContainer source;
		/// <summary>
		/// This is set by Initialize and cleared by Release and Dispose. While it is null, no data
		/// is raised and no highlights are drawn.
		/// </summary>
		IScrollAnnotationsBehaviorProperties properties;
		/// <summary>
		/// When implemented in the derived class, gets the scroll bar, associated with the current behavior.
		/// </summary>
		/// <returns>For edit controls, return the control's PopupEditForm.ScrollBar instance. For list controls, return the Source.VertScrollBar instance.</returns>
		protected abstract ScrollBarBase GetScroll();
		/// <summary>
		/// When implemented in the derived class, ensures scroll annotations are available.
		/// </summary>
		/// <returns>true if data is available; otherwise false.</returns>
		protected abstract bool EnsureScrollAnnotations();
		/// <summary>
		/// When implemented in the derived class, returns whether there is data for the specified annotation type.
		/// </summary>
		/// <param name="type">The ScrollAnnotationType value.</param>
		/// <returns>true if data for the specified type is available; otherwise false.</returns>
		protected abstract bool HasData(ScrollAnnotationType type);
		/// <summary>
		/// When implemented in the derived class, gets data values for the specified annotations type.
		/// </summary>
		/// <param name="type">The ScrollAnnotationType value.</param>
		/// <returns>A System.Collections.Generic.IEnumerable of type System.Int32.</returns>
		protected abstract System.Collections.Generic.IEnumerable<int> GetData(ScrollAnnotationType type);
		/// <summary>
		/// A protected ScrollAnnotationsBehaviorSourceBase class' constructor. Initializes a new instance of the ScrollAnnotationsBehaviorSourceBase{T} class.
		/// </summary>
		/// <param name="source">A source type, associated with the behavior.</param>
		protected ScrollAnnotationsBehaviorSourceBase(TContainer source) {
			// The behaviour subscribes to the control's Disposed event so that it tears itself
			// down together with the control that owns it. The handler is removed again in
			// Dispose.
			this.source = source;
			this.source.Disposed += source_Disposed;
		}
		/// <summary>
		/// The source null check lets a second call skip the teardown. A second call only clears
		/// properties again.
		/// </summary>
		void IDisposable.Dispose() {
			if(source != null) {
				source.Disposed -= source_Disposed;
				// OnDisposing must run before source is cleared. GetScroll and the event lookups
				// reach the scroll bar and the event list through source.
				OnDisposing();
				source = null;
			}
			this.properties = null;
			System.GC.SuppressFinalize(this);
		}
		/// <summary>
		/// When overridden in the derived class, performs a behavior dispose
		/// </summary>
		protected virtual void OnDisposing() {
			UnsubscribeProperties(properties);
			UnsubscribeScrollEvents(GetScroll());
			UnsubscribeSourceEvents();
		}
		/// <summary>
		/// The handler is removed here and again inside Dispose. Removing a handler that is no
		/// longer attached has no effect, so the double removal is harmless.
		/// </summary>
		void source_Disposed(object sender, EventArgs e) {
			((TContainer)sender).Disposed -= source_Disposed;
			((IDisposable)this).Dispose();
		}
		/// <summary>
		/// properties is stored before anything else because the CustomDraw handler and
		/// InitializeData both read it. The scroll bar is subscribed before the first DataChanged
		/// so that repaints caused by the initial data are already highlighted.
		/// </summary>
		void IScrollAnnotationsBehaviorSource.Initialize(IScrollAnnotationsBehaviorProperties properties) {
			this.properties = properties;
			SubscribeProperties(properties);
			SubscribeSourceEvents();
			SubscribeScrollEvents(GetScroll());
			InitializeData(properties);
		}
		/// <summary>
		/// Subscribes to events annotation properties events.
		/// </summary>
		/// <param name="properties">The IScrollAnnotationsBehaviorProperties interface.</param>
		protected virtual void SubscribeProperties(IScrollAnnotationsBehaviorProperties properties) {
			var props = properties as IBaseProperties;
			if(props != null) props.Changed += OnPropertiesChanged;
		}
		/// <summary>
		/// Unsubscribes from annotation properties events.
		/// </summary>
		/// <param name="properties">The IScrollAnnotationsBehaviorProperties interface.</param>
		protected virtual void UnsubscribeProperties(IScrollAnnotationsBehaviorProperties properties) {
			var props = properties as IBaseProperties;
			if(props != null) props.Changed -= OnPropertiesChanged;
		}
		void IScrollAnnotationsBehaviorSource.Release() {
			// Data is reset while the scroll bar and properties are still attached, so listeners
			// get empty values and clear their markers. Only after that is the behaviour detached.
			ResetData(properties);
			UnsubscribeScrollEvents(GetScroll());
			UnsubscribeSourceEvents();
			UnsubscribeProperties(properties);
			this.properties = null;
		}
		void IScrollAnnotationsBehaviorSource.Invalidate() {
			if(source != null) Invalidate(GetScroll());
		}
		/// <summary>
		/// Triggers when properties are changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e"></param>
		protected virtual void OnPropertiesChanged(object sender, EventArgs e) {
			if(source != null) Invalidate(GetScroll());
		}
		/// <summary>
		/// Initializes data.
		/// </summary>
		/// <param name="properties">The IScrollAnnotationsBehaviorProperties interface.</param>
		protected virtual void InitializeData(IScrollAnnotationsBehaviorProperties properties) {
			// Nothing is raised when there are no properties or the annotations are not available.
			// Only types that report data raise DataChanged, and their values are pulled through
			// GetData.
			if(properties == null || !EnsureScrollAnnotations()) return;
			foreach(var type in properties.GetTypes()) {
				if(HasData(type))
					RaiseDataChanged(type);
			}
		}
		/// <summary>
		/// Resets scroll annotations data.
		/// </summary>
		/// <param name="properties">The IScrollAnnotationsBehaviorProperties interface.</param>
		protected virtual void ResetData(IScrollAnnotationsBehaviorProperties properties) {
			if(properties == null || !EnsureScrollAnnotations()) return;
			foreach(var type in properties.GetTypes()) {
				if(HasData(type))
					RaiseDataChanged(type, System.Linq.Enumerable.Empty<int>());
			}
		}
		/// <summary>
		/// Calculates the scroll annotation bounds, based on a current style.
		/// </summary>
		/// <param name="args">The ScrollBarInfoArgs class' instance.</param>
		/// <param name="type">The ScrollAnnotationType value.</param>
		/// <param name="alignment">The ScrollAnnotationAlignment value.</param>
		/// <returns>The rectangle to draw an annotation.</returns>
		protected virtual System.Drawing.Rectangle GetBounds(ScrollBarInfoArgs args, ScrollAnnotationType type, ScrollAnnotationAlignment alignment) {
			var scroll = args.ScrollBar;
			var info = args.ViewInfo;
			var isVertical = scroll.ScrollBarType == ScrollBarType.Vertical;
			var isRTL = info.IsRightToLeft;
			// The style fixes the thickness and the offset across the bar inside the painter's
			// annotation area.
			var area = scroll.Painter.GetAnnotationsBounds(args, args.Bounds);
			var style = CYMENEX.Utils.ScrollAnnotations.Style.GetStyle(type, scroll.LookAndFeel, args.Cache.ScaleDPI.ScaleFactorHorz);
			var bounds = ApplyStyle(isVertical, isRTL, area, style, alignment);
			// Without arrow buttons, the styled bounds are used as they are.
			if(info.IncButtonBounds.IsEmpty)
				return bounds;
			// When buttons are present, the length along the bar is replaced by the gap between
			// the two buttons. The cross-axis position and size still come from the style. For
			// example, a vertical bar with DecButton bottom 17 and IncButton top 183 gives Top 17
			// and Height 166. In a right-to-left horizontal bar the increment button sits on the
			// left, so the span runs from its right edge.
			return isVertical
				? new System.Drawing.Rectangle(bounds.Left, info.DecButtonBounds.Bottom, bounds.Width, info.IncButtonBounds.Top - info.DecButtonBounds.Bottom)
				: isRTL
					? new System.Drawing.Rectangle(info.IncButtonBounds.Right, bounds.Top, info.DecButtonBounds.Left - info.IncButtonBounds.Right, bounds.Height)
					: new System.Drawing.Rectangle(info.DecButtonBounds.Right, bounds.Top, info.IncButtonBounds.Left - info.DecButtonBounds.Right, bounds.Height);
		}
		static System.Drawing.Rectangle ApplyPosition(bool isVertical, bool isRTL, System.Drawing.Rectangle bounds, int position) {
			if(isVertical) bounds.Offset(isRTL ? -position : position, 0);
			else bounds.Offset(0, position);
			return bounds;
		}
		/// <summary>
		/// Invalidates a scroll bar. Override this method, to provide specific invalidation.
		/// </summary>
		/// <param name="scroll">The current scroll bar instance.</param>
		protected virtual void Invalidate(ScrollBarBase scroll) {
			if(scroll != null) scroll.Invalidate();
		}
		/// <summary>
		/// Subscribes to scroll events.
		/// </summary>
		/// <param name="scroll">The current scroll bar instance.</param>
		protected virtual void SubscribeScrollEvents(ScrollBarBase scroll) {
			if(scroll != null) scroll.CustomDraw += OnCustomDrawScroll;
		}
		/// <summary>
		/// Unsubscribes from scroll events.
		/// </summary>
		/// <param name="scroll">The current scroll bar instance.</param>
		protected virtual void UnsubscribeScrollEvents(ScrollBarBase scroll) {
			if(scroll != null) scroll.CustomDraw -= OnCustomDrawScroll;
		}
		/// <summary>
		/// Subscribes to behavior source events. Override this method, to provide specific subscription, if needed.
		/// </summary>
		protected virtual void SubscribeSourceEvents() { }
		/// <summary>
		/// Unsubscribes from behavior source events. Override this method, to provide specific unsubscription, if needed.
		/// </summary>
		protected virtual void UnsubscribeSourceEvents() { }
		/// <summary>
		/// Triggers when a scroll bar is drawn to perform a custom highlighting.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">A ScrollBarCustomDrawEventArgs class' instance, containing drawing information.</param>
		protected virtual void OnCustomDrawScroll(object sender, ScrollBarCustomDrawEventArgs e) {
			// This uses the same guard as InitializeData. Without properties or data, the scroll
			// bar draws with no highlights.
			if(properties == null || !EnsureScrollAnnotations()) return;
			var skinProvider = e.ScrollBar.LookAndFeel;
			foreach(var type in properties.GetTypes()) {
				// visuals is reset for each type. It stays null when no QueryVisual handler is
				// attached, and RaiseQueryVisual then returns false.
				ScrollAnnotationsQueryVisualEventArgs visuals = null;
				if(RaiseQueryVisual(type, e.Info, ref visuals))
					e.SetHighlight(visuals.Visuals, EnsureHighlightColor(skinProvider, type, properties.GetColor(type)));
			}
		}
		/// <summary>
		/// Ensures highlight color.
		/// </summary>
		/// <param name="skinProvider">The ISkinProvider descendant instance.</param>
		/// <param name="type">The ScrollAnnotationType value.</param>
		/// <param name="color">The System.Drawing.Color value.</param>
		/// <returns>The System.Drawing.Color value.</returns>
		protected virtual System.Drawing.Color EnsureHighlightColor(CYMENEX.Skins.ISkinProvider skinProvider, ScrollAnnotationType type, System.Drawing.Color color) {
			// An empty configured colour falls back to the skin's style colour for the type.
			// System colours are resolved through the skin provider so they follow the current
			// skin.
			if(color.IsEmpty) return CYMENEX.Utils.ScrollAnnotations.Style.GetStyle(type, skinProvider, null).Color;
			if(color.IsSystemColor) return LookAndFeelHelper.GetSystemColorEx(skinProvider, color);
			return color;
		}
		event EventHandler<ScrollAnnotationsDataChangedEventArgs> IScrollAnnotationsBehaviorSource.DataChanged {
			// Handlers are stored in the source control's component event list under the static
			// keys. They therefore live with the control, not with this object.
			add { GetSourceEvents().AddHandler(dataChanged, value); }
			remove { GetSourceEvents().RemoveHandler(dataChanged, value); }
		}
		event EventHandler<ScrollAnnotationsQueryVisualEventArgs> IScrollAnnotationsBehaviorSource.QueryVisual {
			add { GetSourceEvents().AddHandler(queryVisual, value); }
			remove { GetSourceEvents().RemoveHandler(queryVisual, value); }
		}
		/// <summary>
		/// Raises the IScrollAnnotationsBehaviorSource.DataChanged event.
		/// </summary>
		/// <param name="type">The ScrollAnnotationType value, indicating the source of the annotations being changed.</param>
		/// <param name="values">An System.Collections.Generic.IEnumerable{T} data, containing values of the T type to set the scroll annotations.</param>
		protected internal void RaiseDataChanged(ScrollAnnotationType type, System.Collections.Generic.IEnumerable<int> values = null) {
			// DataChanged is raised with the control as the sender. Leaving values as null means
			// the current data is taken from GetData.
			if(GetSourceEvents()[dataChanged] is EventHandler<ScrollAnnotationsDataChangedEventArgs> eh) eh(source, CreateDataChangedArgs(GetScroll(), type, values));
		}
		/// <summary>
		/// Raises the IScrollAnnotationsBehaviorSource.QueryVisual event.
		/// </summary>
		/// <param name="type">The ScrollAnnotationType value, indicating the source of the custom highlighting.</param>
		/// <param name="info">The ScrollBarInfoArgs class' instance.</param>
		/// <param name="args">A ScrollAnnotationsQueryVisualEventArgs class' instance.</param>
		/// <returns>The System.Boolean value.</returns>
		protected bool RaiseQueryVisual(ScrollAnnotationType type, ScrollBarInfoArgs info, ref ScrollAnnotationsQueryVisualEventArgs args) {
			// args is assigned only when a handler exists. Without a handler it keeps its incoming
			// value, and the result depends on that.
			if(GetSourceEvents()[queryVisual] is EventHandler<ScrollAnnotationsQueryVisualEventArgs> eh) eh(source, args = CreateQueryVisualArgs(GetScroll(), type, info));
			return args != null && args.HasVisuals;
		}
		/// <summary>
		/// Creates data changed args.
		/// </summary>
		/// <param name="scroll">The current scroll bar instance.</param>
		/// <param name="type">The ScrollAnnotationType value.</param>
		/// <param name="values">An System.Collections.Generic.IEnumerable{T} data, containing values of the T type to set the scroll annotations.</param>
		/// <returns></returns>
		protected virtual ScrollAnnotationsDataChangedEventArgs CreateDataChangedArgs(ScrollBarBase scroll, ScrollAnnotationType type, System.Collections.Generic.IEnumerable<int> values) {
			return new ScrollAnnotationsDataChangedEventArgs(scroll, type, values ?? GetData(type));
		}
		/// <summary>
		/// Creates a query visual args.
		/// </summary>
		/// <param name="scroll">The current scroll bar instance.</param>
		/// <param name="type">The ScrollAnnotationType value.</param>
		/// <param name="info">The ScrollBarInfoArgs class' instance.</param>
		/// <returns></returns>
		protected virtual ScrollAnnotationsQueryVisualEventArgs CreateQueryVisualArgs(ScrollBarBase scroll, ScrollAnnotationType type, ScrollBarInfoArgs info) {
			// The bounds are computed lazily, only if a handler asks for them. The lambda reads
			// properties at call time, so it sees the alignment current then.
			return new ScrollAnnotationsQueryVisualEventArgs(scroll, type, () => GetBounds(info, type, properties.GetAlignment(type)));
		}
		/// <summary>
		/// Gets a component events.
		/// </summary>
		/// <returns>The EventHandlerList object.</returns>
		protected virtual EventHandlerList GetSourceEvents() {
			return ComponentEventsHelper.Events(source);
		}
	}
}
