/*
 * Three separator wrappers, one each for the plain, table and flow variants, reuse the behaviour
 * of the empty-space wrappers they extend and change only how they present themselves. Each
 * overrides Clone so a copy keeps its separator type, and each re-declares Padding, MinSize,
 * MaxSize and SizeConstraintsType only to attach attributes that hide them from the property grid
 * and from code completion. Every accessor forwards straight to the base class, so reading or
 * setting these values works exactly as in the base wrapper.
 */
using CYMENEX.XtraLayout.DataBind.Handler;
using CYMENEX.XtraLayout.DataBind.Handler.Internal;
using CYMENEX.XtraLayout.DataBind.Interface.Internal;
using CYMENEX.XtraLayout.Executor;
using CYMENEX.XtraLayout.Executor.Interface;
using CYMENEX.XtraLayout.Executor.Interface.Internal;
using CYMENEX.XtraLayout.HitInfo;
using CYMENEX.XtraLayout.Localization;
using CYMENEX.XtraLayout.Localization.Localization;
using CYMENEX.XtraLayout.Localization.Localization_UI.Extra;
using CYMENEX.XtraLayout.Model;
using CYMENEX.XtraLayout.Model.Interface;
using CYMENEX.XtraLayout.RootItems.Interface;
using CYMENEX.XtraLayout.RootItems.Interface.Internal;
using CYMENEX.XtraLayout.Utils;
using CYMENEX.XtraLayout.Utils.Rectangles;
using System.Drawing;

namespace CYMENEX.XtraLayout
{
    /// <summary>
    /// Separator wrapper for the plain layout; its sizing and spacing logic comes from
    /// EmptySpaceItemWrapper.
    /// </summary>
    public class SimpleSeparatorItemWrapper : EmptySpaceItemWrapper
    {

        #region ClONE

        /// <summary>
        /// Returns a new SimpleSeparatorItemWrapper from its parameterless constructor and passes
        /// along no value of this instance, so the copy starts from that constructor's defaults.
        /// Returning the derived type keeps a clone from becoming a plain empty-space wrapper.
        /// </summary>
        public override BasePropertyGridObjectWrapper Clone()
        {
            return new SimpleSeparatorItemWrapper();
        }

        #endregion

        #region HIDEN_PROPS

        /// <summary>
        /// Browsable(false) makes a PropertyGrid skip this property and EditorBrowsable(Never)
        /// keeps it out of code completion; the override exists only to carry these attributes.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override Utils.Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        /// <summary>
        /// Hidden the same way as Padding; a value set in code still reaches the base MinSize.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override Size MinSize
        {
            get
            {
                return base.MinSize;
            }
            set
            {
                base.MinSize = value;
            }
        }
        /// <summary>
        /// MaxSize is hidden from the grid but keeps the base getter and setter.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override Size MaxSize
        {
            get
            {
                return base.MaxSize;
            }
            set
            {
                base.MaxSize = value;
            }
        }
        /// <summary>
        /// Hiding SizeConstraintsType along with MinSize and MaxSize removes the whole
        /// size-constraint group from the grid.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override SizeConstraintsType SizeConstraintsType
        {
            get
            {
                return base.SizeConstraintsType;
            }
            set
            {
                base.SizeConstraintsType = value;
            }
        }


        #endregion
    }

    /// <summary>
    /// Table-layout counterpart of SimpleSeparatorItemWrapper; it hides the same four properties,
    /// but its base behaviour comes from TableEmptySpaceItemWrapper.
    /// </summary>
    public class TableSimpleSeparatorWrapper : TableEmptySpaceItemWrapper
    {

        #region Clone

        /// <summary>
        /// Produces a fresh TableSimpleSeparatorWrapper without copying this instance's state.
        /// </summary>
        public override BasePropertyGridObjectWrapper Clone()
        {
            return new TableSimpleSeparatorWrapper();
        }

        #endregion

        #region HIDEN_PROPS

        /// <summary>
        /// Same attribute pair as the plain wrapper; the hidden properties below still read and
        /// write through the table base class.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override Utils.Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override Size MinSize
        {
            get
            {
                return base.MinSize;
            }
            set
            {
                base.MinSize = value;
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override Size MaxSize
        {
            get
            {
                return base.MaxSize;
            }
            set
            {
                base.MaxSize = value;
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override SizeConstraintsType SizeConstraintsType
        {
            get
            {
                return base.SizeConstraintsType;
            }
            set
            {
                base.SizeConstraintsType = value;
            }
        }


        #endregion
    }

    /// <summary>
    /// Flow-layout counterpart built on FlowEmptySpaceItemWrapper, with the same clone and hiding
    /// pattern.
    /// </summary>
    public class FlowSimpleSeparatorWrapper : FlowEmptySpaceItemWrapper
    {

        #region CLONE

        /// <summary>
        /// The returned object keeps the flow separator type, so the copy still hides these
        /// properties.
        /// </summary>
        public override BasePropertyGridObjectWrapper Clone()
        {
            return new FlowSimpleSeparatorWrapper();
        }

        #endregion

        #region HIDEN_PROPS

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override Utils.Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override Size MinSize
        {
            get
            {
                return base.MinSize;
            }
            set
            {
                base.MinSize = value;
            }
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override Size MaxSize
        {
            get
            {
                return base.MaxSize;
            }
            set
            {
                base.MaxSize = value;
            }
        }
        /// <summary>
        /// A change to which properties are hidden has to be repeated in all three classes, since
        /// each carries its own copy of these overrides.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
        public override SizeConstraintsType SizeConstraintsType
        {
            get
            {
                return base.SizeConstraintsType;
            }
            set
            {
                base.SizeConstraintsType = value;
            }
        }

        #endregion


    }
}
