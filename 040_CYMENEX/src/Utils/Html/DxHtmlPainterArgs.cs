/*
 * Holds the inputs around painting: an event-args base that hands out a copy of its template, a
 * cache entry pairing a root element with its template key, and the per-call painter arguments.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.Dom;
using CYMENEX.Utils.Html.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CYMENEX.Utils.Html {
	public class BaseHtmlTemplateEventArgs : EventArgs {
		HtmlTemplate htmlTemplate;
		protected internal HtmlTemplate OriginalTemplate { get; set; }
		public virtual HtmlTemplate Template {
			get {
				// The first read clones OriginalTemplate, so handlers edit a copy; GetTemplate
				// keeps returning the original until that happens or until a template is assigned.
				if(htmlTemplate == null && OriginalTemplate != null) htmlTemplate = OriginalTemplate.Clone();
				return htmlTemplate;
			}
			set { htmlTemplate = value; }
		}
		protected void ResetTemplate() {htmlTemplate = null; }
		protected internal HtmlTemplate GetTemplate() {
			return htmlTemplate == null? OriginalTemplate: htmlTemplate;
		}
	}
	
	/// <summary>
	/// CalcRoot compares TemplateKey with template.GetKey() and reuses RootElement only when they
	/// are equal.
	/// </summary>
	public class DxHtmlCachedRootElement {
		public DxHtmlCachedRootElement(DxHtmlRootElement root, int templateHash) {
			RootElement = root;
			TemplateKey = templateHash;
		}
		public DxHtmlRootElement RootElement { get; }
		public int TemplateKey { get; }
	}		
	public class DxHtmlPainterArgs {
		internal Dictionary<string, object> FieldValues;
		public GraphicsCache Cache { get; set; }
		public Rectangle Bounds { get; set; }
		public CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; set; }
		public AppearanceObject Appearance { get; set; }
		public object HtmlImages { get; set; }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public DxHtmlRootElementState State { get; set; }
		public object InteractivityKey { get; set; }
		public IDxHtmlFieldValueProvider FieldValueProvider { get; set; }
		/// <summary>
		/// Null names are ignored; the map is created on first use, and setting the same name again
		/// overwrites the value.
		/// </summary>
		public void SetFieldValue(string fieldName, object value) {
			if(fieldName == null) return;
			if(FieldValues == null) FieldValues = new Dictionary<string, object>();
			FieldValues[fieldName] = value;
		}
	}	
}
