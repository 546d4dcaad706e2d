/*
 * Holds the fill and effect settings of a background, and the outline and effect settings of a
 * whole E2O object, each tied to one PieceTable and its DocumentModel. Both types subscribe to the
 * change events of their parts and re-raise them through their own PropertyChanged event, tagged
 * with a PropertyKey that the matching change-type calculator maps to a DrawingObjectChangeType. A
 * new background fill is passed to HistoryHelper, which gets SetFillCore as the callback that
 * applies it. Clone builds a fresh instance on the same piece table and fills it through CopyFrom,
 * which wraps the whole copy in one BeginUpdate/EndUpdate pair.
 */
#region Using Directives
using System;

using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;
#endregion

namespace CYMENEX.IxriVik.Model
{
	#region BackgroundFormatting
	public  class BackgroundFormatting : ISupportsCopyFrom<BackgroundFormatting>, ICloneable<BackgroundFormatting>, IOfficeNotifyPropertyChanged {
		#region Fields
		/// <summary>
		/// Keys 0 and 1 tell listeners which part changed; BackgroundFormattingChangeTypeCalculator
		/// maps them to View and Decoration.
		/// </summary>
		public static readonly PropertyKey FillPropertyKey = new PropertyKey(0);
		public static readonly PropertyKey EffectPropertiesPropertyKey = new PropertyKey(1);
		readonly PieceTable pieceTable;
		readonly ContainerEffect effectProperties;
		readonly PropertyChangedNotifier notifier;
		/// <summary>
		/// Starts as DrawingFill.None; after construction it is replaced only through SetFillCore,
		/// which may store null.
		/// </summary>
		IDrawingFill fill;
		#endregion
		public BackgroundFormatting(PieceTable pieceTable)
		{
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.notifier = new PropertyChangedNotifier(this);
			this.effectProperties = new ContainerEffect(pieceTable.DocumentModel);
			// Effect changes are forwarded as EffectPropertiesPropertyKey notifications.
			this.effectProperties.PropertyChanged += OnEffectPropertiesChanged;
			this.fill = DrawingFill.None;
		}
		#region Events
		public event EventHandler<OfficePropertyChangedEventArgs> PropertyChanged { add { notifier.Handler += value; } remove { notifier.Handler -= value; } }
		#endregion
		DocumentModel DocumentModel { get { return pieceTable.DocumentModel; } }
		public ContainerEffect EffectProperties { get { return effectProperties; } }
		public IDrawingFill Fill {
			get { return fill; }
			set {
				// Two null fills, or a fill equal to the current one, count as no change, so
				// HistoryHelper is not called and no notification is raised.
				if (Fill == null && value == null)
					return;
				if (Fill != null && Fill.Equals(value))
					return;
				// HistoryHelper receives the old fill, the new fill and SetFillCore as the
				// callback that writes a value to the field.
				HistoryHelper.SetProperty(pieceTable, SetFillCore, Fill, value);
			}
		}
		/// <summary>
		/// Moves the change subscription from the old fill to the new one, so edits inside a
		/// replaced fill no longer raise FillPropertyKey; null on either side is skipped. The
		/// notification comes after the field is updated, so handlers read the new fill.
		/// </summary>
		private void SetFillCore(IDrawingFill v) {
			if (fill != null)
				fill.PropertyChanged -= OnFillChanged;
			fill = v;
			if (fill != null)
				fill.PropertyChanged += OnFillChanged;
			notifier.OnPropertyChanged(FillPropertyKey);
		}
		#region ICloneable<BackgroundFormatting>
		public BackgroundFormatting Clone() {
			BackgroundFormatting result = new BackgroundFormatting(pieceTable);
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<BackgroundFormatting>
		public void CopyFrom(BackgroundFormatting value) {
			DocumentModel.BeginUpdate();
			// EndUpdate sits in finally, so the update bracket stays balanced even if copying the
			// effects or cloning the fill throws.
			try {
				EffectProperties.CopyFrom(value.EffectProperties);
				// Uses the result of CloneTo with this instance's DocumentModel rather than
				// assigning the source's fill object; a null source fill sets null. Going through
				// the Fill setter means an equal fill is skipped.
				Fill = value.Fill != null ? value.Fill.CloneTo(DocumentModel) : null;
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		#endregion
		#region Event handlers
		void OnEffectPropertiesChanged(object sender, OfficePropertyChangedEventArgs e) {
			notifier.OnPropertyChanged(EffectPropertiesPropertyKey, sender, e);
		}
		/// <summary>
		/// Unlike effect changes, inner fill changes are reported by key only, without the original
		/// sender and arguments.
		/// </summary>
		void OnFillChanged(object sender, OfficePropertyChangedEventArgs e) {
			notifier.OnPropertyChanged(FillPropertyKey);
		}
		#endregion
	}
	#endregion
	#region WholeE2OFormatting
	/// <summary>
	/// Same pattern as BackgroundFormatting, but with an Outline in place of a fill; both parts are
	/// readonly and created in the constructor, so they are changed in place by CopyFrom rather
	/// than replaced.
	/// </summary>
	public class WholeE2OFormatting : ISupportsCopyFrom<WholeE2OFormatting>, ICloneable<WholeE2OFormatting>, IOfficeNotifyPropertyChanged {
		#region Fields
		public static readonly PropertyKey OutlinePropertyKey = new PropertyKey(0);
		public static readonly PropertyKey EffectPropertiesPropertyKey = new PropertyKey(1);
		readonly Outline outline;
		readonly ContainerEffect effectProperties;
		readonly PieceTable pieceTable;
		readonly PropertyChangedNotifier notifier;
		#endregion
		public WholeE2OFormatting(PieceTable pieceTable) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.notifier = new PropertyChangedNotifier(this);
			this.outline = new Outline(DocumentModel);
			this.outline.PropertyChanged += OnOutlineChanged;
			this.effectProperties = new ContainerEffect(this.DocumentModel);
			this.effectProperties.PropertyChanged += OnEffectPropertiesChanged;
		}
		#region Events
		public event EventHandler<OfficePropertyChangedEventArgs> PropertyChanged { add { notifier.Handler += value; } remove { notifier.Handler -= value; } }
		#endregion
		DocumentModel DocumentModel { get { return pieceTable.DocumentModel; } }
		public Outline Outline { get { return outline; } }
		public ContainerEffect EffectProperties { get { return effectProperties; } }
		#region ICloneable<WholeE2OFormatting>
		public WholeE2OFormatting Clone() {
			WholeE2OFormatting result = new WholeE2OFormatting(pieceTable);
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<WholeE2OFormatting>
		public void CopyFrom(WholeE2OFormatting value) {
			DocumentModel.BeginUpdate();
			try {
				Outline.CopyFrom(value.Outline);
				EffectProperties.CopyFrom(value.EffectProperties);
			}
			finally {
				DocumentModel.EndUpdate();
			}
		}
		#endregion
		#region Event handlers
		void OnEffectPropertiesChanged(object sender, OfficePropertyChangedEventArgs e) {
			notifier.OnPropertyChanged(EffectPropertiesPropertyKey, sender, e);
		}
		void OnOutlineChanged(object sender, OfficePropertyChangedEventArgs e) {
			notifier.OnPropertyChanged(OutlinePropertyKey, sender, e);
		}
		#endregion
	}
	#endregion
} 
