/*
 * Holds four capability settings for drawing objects in a spreadsheet document: move, resize,
 * z-order change and rotate. Each setter ignores an unchanged value; otherwise it stores the new
 * value and passes the property name, old value and new value to the inherited OnChanged. The
 * read-only *Allowed properties turn each setting into a bool through the inherited IsAllowed.
 * ResetCore and Assign write through the setters and so notify, while CopyFrom writes the fields
 * directly and does not.
 */
using CYMENEX.Utils.Controls;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace CYMENEX.SyvoRia
{
    // Summary: Contains drawing behavior settings of a spreadsheet document.
    [ComVisible(true)]
    public class SpreadsheetDrawingBehaviorOptions : SpreadsheetNotificationOptions
    {
        /// <summary>
        /// Backing fields for the four capability properties; only CopyFrom writes them directly,
        /// bypassing the change notification in the setters.
        /// </summary>
        DocumentCapability allowMove;
        DocumentCapability allowResize;
        DocumentCapability allowChangeZOrder;
        DocumentCapability allowRotate;

        // Summary: Gets or sets the document’s capability to change the position of the drawings
        //  objects (such as pictures or charts).
        [Description("Gets or sets the document’s capability to change the position of the drawings objects (such as pictures or charts).")]
        [NotifyParentProperty(true)]
        [DefaultValue(DocumentCapability.Default)]
        public DocumentCapability Move
        {
            get { return allowMove; }
            set
            {
                // Returns early when the value is unchanged, so assigning the current value raises
                // no OnChanged call.
                if (Move == value) return;

                // The old value must be read before the field is overwritten, because OnChanged
                // receives both the old and the new value.
                DocumentCapability prevValue = Move;
                allowMove = value;
                // The name string must match the property name exactly, since it is the only thing
                // in the call that identifies which setting changed.
                OnChanged("Move", prevValue, value);
            }
        }
        /// <summary>
        /// Derived from Move, so it is hidden from the property grid and from designer
        /// serialization; it has no state of its own to save.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MoveAllowed { get { return IsAllowed(Move); } }

        // Summary: Gets or sets the document’s capability to alter the size of the drawing
        //  objects (such as pictures or charts).
        [Description("Gets or sets the document’s capability to alter the size of the drawing objects (such as pictures or charts).")]
        [NotifyParentProperty(true)]
        [DefaultValue(DocumentCapability.Default)]
        public DocumentCapability Resize
        {
            get { return allowResize; }
            set
            {
                if (Resize == value) return;

                DocumentCapability prevValue = Resize;
                allowResize = value;
                OnChanged("Resize", prevValue, value);
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ResizeAllowed { get { return IsAllowed(Resize); } }

        // Summary: Gets or sets the document’s capability to change the order of the drawing
        //  objects (such as pictures or charts).
        [Description("Gets or sets the document’s capability to change the order of the drawing objects (such as pictures or charts).")]
        [NotifyParentProperty(true)]
        [DefaultValue(DocumentCapability.Default)]
        public DocumentCapability ChangeZOrder
        {
            get { return allowChangeZOrder; }
            set
            {
                if (ChangeZOrder == value) return;

                DocumentCapability prevValue = ChangeZOrder;
                allowChangeZOrder = value;
                OnChanged("ChangeZOrder", prevValue, value);
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ChangeZOrderAllowed { get { return IsAllowed(ChangeZOrder); } }

        // Summary: Gets or sets the document’s capability to rotate the drawing objects
        //  (such as pictures or charts).
        [Description("Gets or sets the document’s capability to rotate the drawing objects (such as pictures or charts).")]
        [NotifyParentProperty(true)]
        [DefaultValue(DocumentCapability.Default)]
        public DocumentCapability Rotate
        {
            get { return allowRotate; }
            set
            {
                if (Rotate == value) return;

                DocumentCapability prevValue = Rotate;
                allowRotate = value;
                OnChanged("Rotate", prevValue, value);
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RotateAllowed { get { return IsAllowed(Rotate); } }

        /// <summary>
        /// Goes through the setters, so each property that is not already Default raises one
        /// OnChanged call, and those already at Default raise none.
        /// </summary>
        protected internal override void ResetCore()
        {
            Move = DocumentCapability.Default;
            Resize = DocumentCapability.Default;
            ChangeZOrder = DocumentCapability.Default;
            Rotate = DocumentCapability.Default;
        }

        /// <summary>
        /// Copies the raw fields without calling OnChanged, so listeners are not told about these
        /// changes; a null argument throws at the first member access.
        /// </summary>
        protected internal void CopyFrom(SpreadsheetDrawingBehaviorOptions value)
        {
            this.allowMove = value.Move;
            this.allowResize = value.Resize;
            this.allowChangeZOrder = value.ChangeZOrder;
            this.allowRotate = value.Rotate;
        }

        /// <summary>
        /// base.Assign runs first, so the base-class state is copied even when options is not a
        /// SpreadsheetDrawingBehaviorOptions; in that case the method returns after the base copy.
        /// </summary>
        public override void Assign(BaseOptions options)
        {
            base.Assign(options);
            SpreadsheetDrawingBehaviorOptions temp = options as SpreadsheetDrawingBehaviorOptions;
            if (temp == null)
                return;

            // Assigned through the setters, so only the values that differ from the current ones
            // raise OnChanged.
            Move = temp.Move;
            Resize = temp.Resize;
            ChangeZOrder = temp.ChangeZOrder;
            Rotate = temp.Rotate;
        }
    }
}
