/*
 * Draws group separators as headers framed on all four sides. The abstract base supplies the
 * hit-test type and raises the provider's group-separator custom-draw event, with the cache
 * attached only while the event runs. The horizontal and vertical subclasses differ only in the
 * skin element they name and in cloning as their own type with the same appearance.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    using CYMENEX.Data.DataFilter;
    using CYMENEX.Drawing;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Serializing;
    using CYMENEX.XtraEditors.Repository;
    using CYMENEX.XtraGrid;
    using CYMENEX.XtraScheduler.Serializing;
    using System;

    public abstract class GroupSeparator : SchedulerHeader {

        /// <summary>
        /// Every separator gets all four borders, whatever its orientation.
        /// </summary>
        protected GroupSeparator(BaseHeaderAppearance appearance)
            : base(appearance)
        {
            HasLeftBorder = true;
            HasRightBorder = true;
            HasTopBorder = true;
            HasBottomBorder = true;
        }

        public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.GroupSeparator; } }

        /// <summary>
        /// The provider is dereferenced without a check, so it must be non-null. Appearance values
        /// are null when it is not a SchedulerControl. Handled is returned to the caller, and Cache
        /// is cleared in finally.
        /// </summary>
        protected internal override Boolean RaiseCustomDrawEvent(GraphicsCache cache, ISupportCustomDraw customDrawProvider, DefaultDrawDelegate defaultDrawDelegate)
        {
            this.Cache = cache;
            try {
                SchedulerControl control = customDrawProvider as SchedulerControl;
                CustomDrawObjectEventArgs e = new CustomDrawObjectEventArgs(this, Bounds, defaultDrawDelegate, null, control?.Appearance?.HeaderCaption, control?.LookAndFeel, control?.HtmlImages);
                customDrawProvider.RaiseCustomDrawGroupSeparator(e);

                
                
                return e.Handled;

            }
            finally {
                this.Cache = null;
            }
        }
    }


    public class GroupSeparatorHorizontal : GroupSeparator
    {
        public GroupSeparatorHorizontal(BaseHeaderAppearance appearance) : base(appearance) {
        }

        /// <summary>
        /// Ignores hideSelection, so the same skin element is used whether or not the separator is
        /// selected.
        /// </summary>
        protected internal override string CalcActualSkinElementName(bool hideSelection)
        {
            return SchedulerSkins.SkinGroupSeparatorHorizontal;
        }
        protected override SchedulerHeader CreateCloneInstance()
        {
            return new GroupSeparatorHorizontal(Appearance);
        }
    }

    public class GroupSeparatorVertical : GroupSeparator {
        public GroupSeparatorVertical(BaseHeaderAppearance appearance) : base(appearance) {
        }

        protected internal override string CalcActualSkinElementName(bool hideSelection) { return SchedulerSkins.SkinGroupSeparatorVertical; }
        protected override SchedulerHeader CreateCloneInstance() { return new GroupSeparatorVertical(Appearance); }

    }

}
