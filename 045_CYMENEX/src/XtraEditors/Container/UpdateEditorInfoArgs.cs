/*
 * Carries what an in-place editor needs to update its view info for one cell: bounds, appearance,
 * value, look and feel, read-only flag, error text and icon, right-to-left, selection and an
 * optional in-place type. Each shorter constructor chains to the full one and fills defaults for
 * the values it leaves out. Except for RightToLeft, every value is fixed at construction.
 * Annotation attributes are handled separately by two EnsureAnnotationAttributes overloads, called
 * in order: the public one stores a fallback and the internal one applies it.
 */
using CYMENEX.Data.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraEditors.Container
{
    public class UpdateEditorInfoArgs
    {
        private Rectangle bounds;
        private AppearanceObject appearance;
        private object editValue;
        private UserLookAndFeel lookAndFeel;
        private bool makeReadOnly;
        private string errorText;
        private Image errorIcon;
        private bool rightToLeft;
        private bool isCellSelected;
        /// <summary>
        /// Null means no in-place type was given for this update.
        /// </summary>
        private InplaceType? inplaceType;
        /// <summary>
        /// Set only by the public EnsureAnnotationAttributes and never by a constructor, so it
        /// stays null until that call.
        /// </summary>
        private AnnotationAttributes annotationAttributesCore;

        /// <summary>
        /// Chains with empty error text. Each following overload adds one default in turn: a null
        /// icon, false right-to-left, false selection, then a null in-place type.
        /// </summary>
        public UpdateEditorInfoArgs(bool makeReadOnly, Rectangle bounds, AppearanceObject appearance, object editValue, UserLookAndFeel lookAndFeel)
            : this(makeReadOnly, bounds, appearance, editValue, lookAndFeel, "")
        {
        }

        public UpdateEditorInfoArgs(bool makeReadOnly, Rectangle bounds, AppearanceObject appearance, object editValue, UserLookAndFeel lookAndFeel, string errorText)
            : this(makeReadOnly, bounds, appearance, editValue, lookAndFeel, errorText, null)
        {
        }

        public UpdateEditorInfoArgs(bool makeReadOnly, Rectangle bounds, AppearanceObject appearance, object editValue, UserLookAndFeel lookAndFeel, string errorText, Image errorIcon)
            : this(makeReadOnly, bounds, appearance, editValue, lookAndFeel, errorText, errorIcon, false)
        {
        }

        public UpdateEditorInfoArgs(bool makeReadOnly, Rectangle bounds, AppearanceObject appearance, object editValue, UserLookAndFeel lookAndFeel, string errorText, Image errorIcon, bool rightToLeft)
            : this(makeReadOnly, bounds, appearance, editValue, lookAndFeel, errorText, errorIcon, rightToLeft, false)
        {
        }

        public UpdateEditorInfoArgs(bool makeReadOnly, Rectangle bounds, AppearanceObject appearance, object editValue, UserLookAndFeel lookAndFeel, string errorText, Image errorIcon, bool rightToLeft, bool isCellSelected)
            : this(makeReadOnly, bounds, appearance, editValue, lookAndFeel, errorText, errorIcon, rightToLeft, isCellSelected, null)
        {
        }

        public UpdateEditorInfoArgs(
            bool makeReadOnly,
            Rectangle bounds,
            AppearanceObject appearance,
            object editValue,
            UserLookAndFeel lookAndFeel,
            string errorText,
            Image errorIcon,
            bool rightToLeft,
            bool isCellSelected,
            InplaceType? inplaceType
        )
        {
            this.rightToLeft = rightToLeft;
            this.makeReadOnly = makeReadOnly;
            this.lookAndFeel = lookAndFeel;
            this.bounds = bounds;
            this.appearance = appearance;
            this.editValue = editValue;
            this.errorText = errorText;
            this.errorIcon = errorIcon;
            this.isCellSelected = isCellSelected;
            this.inplaceType = inplaceType;
        }

        /// <summary>
        /// This is the only value that can change after construction.
        /// </summary>
        public bool RightToLeft { get => rightToLeft; set => rightToLeft = value; }

        public bool IsCellSelected => isCellSelected;

        public string ErrorText => errorText;

        public Image ErrorIcon => errorIcon;

        public bool MakeReadOnly => makeReadOnly;

        public UserLookAndFeel LookAndFeel => lookAndFeel;

        public Rectangle Bounds => bounds;

        public AppearanceObject Appearance => appearance;

        public object EditValue => editValue;

        public InplaceType? InplaceType => inplaceType;
        /// <summary>
        /// Прикрепляет к репозиторий айтему аннотации, в случае если у предыдущего их не было.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void EnsureAnnotationAttributes(RepositoryItem sourceItem, AnnotationAttributes annotationAttributes)
        {
            // Stores the given attributes only when sourceItem has none. If it already has some,
            // nothing is stored, and the internal overload later falls back to sourceItem's own
            // attributes. A repeat call while sourceItem still has none replaces the stored value.
            if (sourceItem.AnnotationAttributes == null)
            {
                annotationAttributesCore = annotationAttributes;
            }
        }
        internal void EnsureAnnotationAttributes(RepositoryItem editorProperties, RepositoryItem sourceItem)
        {
            // Prefers the attributes stored by the public overload and otherwise copies
            // sourceItem's. Calling this before that overload therefore ignores the fallback. A
            // null sourceItem with nothing stored throws NullReferenceException.
            editorProperties.AnnotationAttributes = annotationAttributesCore ?? sourceItem.AnnotationAttributes;
        }
    }
}
