/*
 * Base for the step progress bar option classes. It keeps the owner and a flag, chosen at
 * construction, that decides whether property changes call the owner's OnOptionsChanged. Dispose
 * clears the owner, after which the null-conditional call makes change notifications do nothing.
 */
using System;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Serializing.Helpers;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class StepProgressBarOptionsBase : IDisposable {
        IStepProgressBarItemOptionsOwner owner;
        readonly bool isNeedCallChanged;

        public StepProgressBarOptionsBase(IStepProgressBarItemOptionsOwner owner, bool isNeedCallChanged) : base() {
            this.isNeedCallChanged = isNeedCallChanged;
            this.owner = owner;
        }

        protected void OnPropertiesChanged() {
            if(isNeedCallChanged) owner?.OnOptionsChanged();
        }
        public void Dispose() {
            this.Dispose(true);
        }
        protected virtual void Dispose(bool disposing) {
            if(disposing) {
                this.owner = null;
            }
        }
        /// <summary>
        /// ExpandableObjectConverter shows this as the collapsed row text in the property grid.
        /// </summary>
        public override string ToString() {
            return "Options";
        }
        protected IStepProgressBarItemOptionsOwner Owner { get { return owner; } }
    }
}
