/*
 * Wraps a model line-number box as a public layout element. Row finds the layout row in the parent
 * column whose ModelRow is the same object as the box's model row and caches it, and Text asks the
 * model box for its text with a null argument.
 */
using System.Drawing;
namespace CYMENEX.IxriVik.API.Layout
{
    public class LineNumberBox : LayoutElementBase
    {
        readonly CYMENEX.IxriVik.Layout.LineNumberBox modelBox;
        LayoutRow row;
        internal LineNumberBox(CYMENEX.IxriVik.Layout.LineNumberBox modelBox, LayoutElement parent) : base(parent)
        {
            this.modelBox = modelBox;
        }
        internal CYMENEX.IxriVik.Layout.LineNumberBox ModelBox { get { return modelBox; } }
        public LayoutRow Row
        {
            get 
            {
                if(row == null)
                {
                    // Parent must be a LayoutColumn or the cast throws; if no row matches, row
                    // stays null and the search runs again on the next read.
                    LayoutColumn column = (LayoutColumn)Parent;
                    for(int i = 0; i <column.Rows.Count; i++)
                        if(column.Rows[i].ModelRow == modelBox.Row)
                        {
                            row = column.Rows[i];
                            break;
                        }
                }
                return row; 
            }
        }
        public string Text { get { return modelBox.GetText(null); } }
        public override LayoutType Type { get { return LayoutType.LineNumberBox; } }
        protected override Rectangle GetBounds()
        {
            return ModelBox.Bounds;
        }
        public override void Accept(LayoutVisitor visitor)
        {
            visitor.VisitLineNumberBox(this);
        }
    }
}
