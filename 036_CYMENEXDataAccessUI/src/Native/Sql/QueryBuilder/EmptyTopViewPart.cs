/*
 * Do-nothing top part with no control. AllowEditSql always reads false; setting it to true raises
 * Changed with a new CancelEventArgs whose Cancel result is never read, while setting it to false
 * does nothing.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder
{
    public class EmptyTopViewPart : ITopViewPart
    {
        public void BeginInit() { }

        public void EndInit() { }

        public void Initialize() { }

        public Control AsControl { get { return null; } }

        public bool AllowEditSql
        {
            get { return false; }
            set 
            {
                if (value && Changed != null)
                    Changed(this, new CancelEventArgs());
            }
        }

        public event CancelEventHandler Changed;
    }
}
