/*
 * Do-nothing SQL text part. It has no control, always reports itself disabled, keeps Text only as
 * a plain property and drops every Changed subscription, so that event never fires.
 */
using CYMENEX.DataAccess.Native.Sql.ConnectionProviders;
using System;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder
{
    public class EmptySqlTextViewPart : ISqlTextViewPart
    {
        public void BeginInit() { }

        public void EndInit() { }

        public void Initialize() { }

        public Control AsControl { get { return null; } }

        public bool Enabled { get { return false; } set { } }

        public string Text { get; set; }

        public void SetAliasFormatter(IAliasFormatter formatter) { }

        public event EventHandler Changed { add { } remove { } }
    }
}
