/*
 * Holds the annotation display settings: the current author, whether annotations from every author
 * are shown, a set of visible author names, and nested comment and track-changes options. Each
 * scalar setter calls OnChanged with the old and new values, and only when the value really
 * changes. The visible-author set reports its own edits through a CollectionChanged subscription,
 * and CopyVisibleAuthors moves that subscription when it swaps in another set. IsAuthorVisible
 * combines ShowAllAuthors with the set to decide visibility for each author.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Export.Html;
using System.Collections.Specialized;

namespace CYMENEX.IxriVik {
	#region AnnotationOptions
	[ComVisible(false)]
	public class AnnotationOptions : RichEditAnnotationOptionsBase {
		const bool defaultShowAllAuthors = true;
		string author = String.Empty;
		bool showAllAuthors = defaultShowAllAuthors;
		CYMENEX.IxriVik.Utils.ObservableSet<string> visibleAuthors = new CYMENEX.IxriVik.Utils.ObservableSet<string>();

		public AnnotationOptions() {
			Comments = new CommentOptions(this);
			TrackChanges = new TrackChangesOptions();
			// Subscribing here makes edits to the set, such as adding a name, raise
			// OnChanged("VisibleAuthors").
			visibleAuthors.CollectionChanged += OnVisibleAuthorsChanged;
		}

		[Description("Provides access to the options used to display comments in a document.")]
		[NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CommentOptions Comments { get; private set; }
		[Description("Provides access to the Track Changes options.")]
		[NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TrackChangesOptions TrackChanges { get; private set; }

		#region ShowAllAuthors
		[NotifyParentProperty(true), DefaultValue(defaultShowAllAuthors)]
		[Description("Specifies whether to show annotations (comments and tracked changes) from all authors.")]
		public bool ShowAllAuthors {
			get { return showAllAuthors; }
			set {
				if(showAllAuthors == value) return;
				showAllAuthors = value;
				// The early return guarantees a real change, so negating the new value gives the
				// old one.
				OnChanged("ShowAllAuthors", !this.ShowAllAuthors, this.ShowAllAuthors);
			}
		}
		#endregion

		#region VisibleAuthors
		[Description("Provides access to the visible reviewer’s names collection.")]
		[NotifyParentProperty(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor")]
		public IList<string> VisibleAuthors { get { return visibleAuthors; } }
		internal CYMENEX.IxriVik.Utils.ObservableSet<string> InnerVisibleAuthors { get { return visibleAuthors; } }
		#endregion

		#region Author
		[NotifyParentProperty(true), DefaultValue("")]
		[Description("Specifies the annotations’ author.")]
		public string Author {
			get { return author; }
			set {
				if(this.author == value) return;
				string oldValue = this.Author;
				this.author = value;
				OnChanged("Author", oldValue, value);
			}
		}
		#endregion
		internal bool IsAuthorVisible(string author) {
			if(ShowAllAuthors)
				return true;
			// A null author and "Unknown" are treated as the same author: if either entry is in
			// the set, both are visible. For example, a set holding only "Unknown" shows a null
			// author.
			if(author == null || author == "Unknown")
				return VisibleAuthors.Contains(null) || VisibleAuthors.Contains("Unknown");
			return VisibleAuthors.Contains(author);
		}

		internal void CopyFrom(AnnotationOptions annotationOptions) {
			Author = annotationOptions.Author;
			ShowAllAuthors = annotationOptions.ShowAllAuthors;
			CopyVisibleAuthors(annotationOptions.VisibleAuthors);
			Comments.CopyFrom(annotationOptions.Comments);
			TrackChanges.CopyFrom(annotationOptions.TrackChanges);
		}
		internal void CopyVisibleAuthors(IList<string> value) {
			CYMENEX.IxriVik.Utils.ObservableSet<string> newVisibleAuthors = value as CYMENEX.IxriVik.Utils.ObservableSet<string>;
			// Only an ObservableSet is accepted; a plain List<string> casts to null here and goes
			// to the null guard.
			CYMENEX.Utils.Guard.ArgumentNotNull(newVisibleAuthors, "VisibleAuthors");
			if(this.visibleAuthors == newVisibleAuthors)
				return;
			// When both sets are empty, the current set is kept and no change is reported.
			if(this.visibleAuthors.Count == 0 && newVisibleAuthors.Count == 0)
				return;
			// The handler moves from the old set to the new one, so later edits to the old set are
			// ignored. The new set is shared by reference with the source, not copied.
			this.visibleAuthors.CollectionChanged -= OnVisibleAuthorsChanged;
			CYMENEX.IxriVik.Utils.ObservableSet<string> oldValue = this.visibleAuthors;
			this.visibleAuthors = newVisibleAuthors;
			this.visibleAuthors.CollectionChanged += OnVisibleAuthorsChanged;
			OnChanged("VisibleAuthors", oldValue, this.visibleAuthors);
		}

		protected internal override void ResetCore() {
			Author = String.Empty;
			ShowAllAuthors = defaultShowAllAuthors;
			// This clears the set in place, so the same instance and its subscription stay.
			VisibleAuthors.Clear();
		}
		private void OnVisibleAuthorsChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Forwards only the removed and added items as the old and new values, not the whole
			// set.
			OnChanged("VisibleAuthors", e.OldItems, e.NewItems);
		}
	}
	#endregion
}
