/*
 * A syntax-highlighting SQL editor and its color scheme. The control raises CustomContentChanged
 * whenever the deferred document changes include the Custom flag. The color scheme takes its
 * background from the current skin, using the window color when SqlEnabled is true and the
 * disabled-control color otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.IxriVik.SyntaxEdit;
using CYMENEX.DataAccess.Sql;
using CYMENEX.IxriVik.Model;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
using CYMENEX.DataAccess.Native.Sql;
using CYMENEX.DataAccess.Native.Sql.ConnectionProviders;


namespace CYMENEX.DataAccess.UI.Native.Sql {
	[ToolboxItem(false)]
	public class SqlRichEditControl : SyntaxEditControl {
		public void SetAliasFormatter(IAliasFormatter value) {
			((SyntaxHelper)SyntaxHelper).AliasFormatter = value;
		}
		public SqlRichEditControl(SqlSyntaxColors syntaxColors) : base((ISyntaxColors)syntaxColors) { }
		public new SqlSyntaxColors SyntaxColors { get { return (SqlSyntaxColors)base.SyntaxColors; } }
		public event EventHandler CustomContentChanged;
		protected override void RaiseDeferredEvents(DocumentModelChangeActions changeActions) {
			// The Custom flag is checked and raised before the base class raises the other
			// deferred events.
			if((changeActions & DocumentModelChangeActions.Custom) != 0) {
				RaiseCustomContentChanged();
			}
			base.RaiseDeferredEvents(changeActions);
		}
		protected internal virtual void RaiseCustomContentChanged() {
			if(CustomContentChanged != null)
				CustomContentChanged(this, EventArgs.Empty);
		}
	}
	public class SqlSyntaxColors : SyntaxColors {
		public SqlSyntaxColors(CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel) : base(lookAndFeel)
		{
		}
		public override Color BackgroundColor {
			// The color is read from the skin on every get, so changing SqlEnabled or the look and
			// feel takes effect at the next repaint.
			get { return CommonSkins.GetSkin(this.LookAndFeel).Colors.GetColor(SqlEnabled ? CommonColors.Window : CommonColors.DisabledControl); }
		}
		public bool SqlEnabled { get; set; }
	}
}
