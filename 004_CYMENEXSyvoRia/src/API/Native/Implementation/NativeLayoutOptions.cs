/*
 * Exposes a model chart layout through the spreadsheet LayoutOptions interface. Auto, Target and
 * ResetToAuto pass straight through to the shared modelLayout, with Target cast between the two
 * LayoutTarget enums. The four position properties return wrappers that are built on first access
 * and then cached. Every member runs CheckValid first, and SetIsValid pushes the validity flag
 * down to whichever position wrappers already exist.
 */
namespace CYMENEX.SyvoRia.API.Native.Implementation {
    #region NativeLayoutOptions
    internal class NativeLayoutOptions : NativeObjectBase, CYMENEX.Spreadsheet.Charts.LayoutOptions {
        readonly CYMENEX.SyvoRia.Model.LayoutOptions modelLayout;
        /// <summary>
        /// These stay null until their getter first runs. Each one then wraps the same modelLayout
        /// with a different NativeLayoutPositionType.
        /// </summary>
        NativeLayoutPosition left = null;
        NativeLayoutPosition top = null;
        NativeLayoutPosition width = null;
        NativeLayoutPosition height = null;

        public NativeLayoutOptions(CYMENEX.SyvoRia.Model.LayoutOptions modelLayout) {
            this.modelLayout = modelLayout;
        }

        public bool Auto {
            get {
                CheckValid();
                return this.modelLayout.Auto;
            }
        }

        public CYMENEX.Spreadsheet.Charts.LayoutPosition Left {
            get {
                CheckValid();
                // Creating the wrapper once makes repeated reads return the same instance, which
                // is the instance SetIsValid later updates.
                if (left == null)
                    left = new NativeLayoutPosition(this.modelLayout, NativeLayoutPositionType.Left);
                return left;
            }
        }

        public CYMENEX.Spreadsheet.Charts.LayoutPosition Top {
            get {
                CheckValid();
                if (top == null)
                    top = new NativeLayoutPosition(this.modelLayout, NativeLayoutPositionType.Top);
                return top;
            }
        }

        public CYMENEX.Spreadsheet.Charts.LayoutPosition Width {
            get {
                CheckValid();
                if (width == null)
                    width = new NativeLayoutPosition(this.modelLayout, NativeLayoutPositionType.Width);
                return width;
            }
        }

        public CYMENEX.Spreadsheet.Charts.LayoutPosition Height {
            get {
                CheckValid();
                if (height == null)
                    height = new NativeLayoutPosition(this.modelLayout, NativeLayoutPositionType.Height);
                return height;
            }
        }

        public CYMENEX.Spreadsheet.Charts.LayoutTarget Target {
            get {
                CheckValid();
                // The cast converts by underlying numeric value, so the model and API LayoutTarget
                // enums must keep matching values.
                return (CYMENEX.Spreadsheet.Charts.LayoutTarget)this.modelLayout.Target;
            }
            set {
                CheckValid();
                this.modelLayout.Target = (CYMENEX.SyvoRia.Model.LayoutTarget)value;
            }
        }

        /// <summary>
        /// The cached position wrappers are not replaced here. They read through modelLayout on
        /// every access, so they see whatever SetAuto leaves in the model.
        /// </summary>
        public void ResetToAuto() {
            CheckValid();
            this.modelLayout.SetAuto();
        }

        /// <summary>
        /// Wrappers that are still null are skipped, so only positions already handed out share
        /// this object's validity.
        /// </summary>
        protected override void SetIsValid(bool value) {
            base.SetIsValid(value);
            if (left != null)
                left.IsValid = value;
            if (top != null)
                top.IsValid = value;
            if (width != null)
                width.IsValid = value;
            if (height != null)
                height.IsValid = value;
        }
    }
    #endregion
}
