/*
 * Collection editor for an XPObjectSource's SortingCollection that shows each SortProperty as an
 * editable Entry with a property expression and a direction. EditValue records the component being
 * edited before the base editor runs, so GetItems and CreateInstance can give each Entry a
 * reference to it. SetItems clears the collection and rebuilds it from the edited entries, so the
 * edited order becomes the sort order.
 */
using CYMENEX.Utils.UI;
using CYMENEX.Xpo;
using CYMENEX.Xpo.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.XPObjectSource
{
    public class SortingCollectionEditor : CYMENEX.Utils.UI.CollectionEditor
    {
        private CYMENEX.Xpo.XPObjectSource owner;

        public SortingCollectionEditor() : base(typeof(object[]))
        {
        }
        protected override Type CreateCollectionItemType()
        {
            // Every new row the editor adds is an Entry rather than a SortProperty.
            return typeof(Entry);
        }
        protected override object CreateInstance(Type itemType)
        {
            // A new row has no expression and an ascending direction, so its Name shows "Empty".
            return new Entry(owner, null, SortingDirection.Ascending);
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The owner is stored in a field before base.EditValue, so entries created during the
            // edit can reference the component.
            owner = context.Instance as CYMENEX.Xpo.XPObjectSource;
            return base.EditValue(context, provider, value);
        }
        protected override object[] GetItems(object editValue)
        {
            base.GetItems(editValue);
            var retval = new List<object>();
            var sorting = editValue as SortingCollection;
            foreach (var sortProperty in sorting)
                retval.Add(new Entry(owner, sortProperty.PropertyName, sortProperty.Direction));
            return retval.ToArray();
        }
        protected override object SetItems(object editValue, object[] value)
        {
            var sorting = editValue as SortingCollection;
            if (editValue != null) {
                // Clearing and refilling makes the collection match the edited list exactly,
                // including its order and any removed rows.
                sorting.Clear();
                foreach (Entry item in value) {
                    // Each Entry is turned back into a SortProperty from its expression and
                    // direction; the owner reference is not carried over.
                    sorting.Add(new SortProperty(item.PropertyExpression, item.Direction));
                }
            }
            return editValue;
        }
        protected override CollectionEditorFormBase CreateCollectionForm(IServiceProvider serviceProvider)
        {
            var form = base.CreateCollectionForm(serviceProvider);
            form.Text = "Sort Editor";
            return form;
        }

        public class Entry
        {
            private readonly CYMENEX.Xpo.XPObjectSource owner;
            private string propertyExpression;
            private SortingDirection direction;

            /// <summary>
            /// The parameterless constructor leaves owner null, the expression null and the
            /// direction Ascending.
            /// </summary>
            public Entry() { }

            public Entry(CYMENEX.Xpo.XPObjectSource owner, string val, SortingDirection direction)
            {
                this.owner = owner;
                this.propertyExpression = val;
                this.direction = direction;
            }

            [Browsable(false)]
            public CYMENEX.Xpo.XPObjectSource Owner { get { return owner; } }

            [DefaultValue(SortingDirection.Ascending)]
            public SortingDirection Direction
            {
                get { return direction; }
                set { direction = value; }
            }


            /// <summary>
            /// Hidden from the grid; it gives a display label, falling back to "Empty" when the
            /// expression is null or empty.
            /// </summary>
            [Browsable(false)]
            public string Name
            {
                get
                {
                    if (!string.IsNullOrEmpty(PropertyExpression))
                        return PropertyExpression;
                    return "Empty";
                }
            }

            /// <summary>
            /// The expression is edited as a criteria string through CriteriaStringEditor.
            /// </summary>
            [Editor(typeof(CYMENEX.DataAccess.UI.XPObjectSource.CriteriaStringEditor), typeof(UITypeEditor))]
            public string PropertyExpression {
                get { 
                    return propertyExpression; }
                set { propertyExpression = value; }
            }
        }
    }
}
