/*
 * Holds six named text appearances for one content block: caption and description, each with
 * active and inactive variants. Combine merges, name by name, the matching entries of four source
 * blocks into this block, pairing each specific appearance with its main one. GetMainAppearance
 * supplies that pairing. CreateAppearanceInstance makes each entry a
 * StepProgressBarContentBlockElementAppearance.
 */
using System;
using System.Drawing.Drawing2D;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using Diagnostics = CYMENEX.Utils.Diagnostics;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Serializing;
using System.ComponentModel;
using CYMENEX.XtraEditors.Design;
using CYMENEX.LookAndFeel.Helpers;
using System.Runtime.CompilerServices;
namespace CYMENEX.XtraEditors {
        public class StepProgressBarContentBlockAppearance : BaseAppearanceCollection {
        AppearanceObject caption;
        AppearanceObject captionActive;
        AppearanceObject captionInactive;
        AppearanceObject description;
        AppearanceObject descriptionActive;
        AppearanceObject descriptionInactive;
        /// <summary>
        /// These names are the keys that GetAppearance later resolves. Combine looks entries up by
        /// the names taken from its default info array.
        /// </summary>
        protected override void CreateAppearances() {
            base.CreateAppearances();
            caption = CreateAppearance("Caption");
            captionActive = CreateAppearance("CaptionActive");
            captionInactive = CreateAppearance("CaptionInactive");
            description = CreateAppearance("Description");
            descriptionActive = CreateAppearance("DescriptionActive");
            descriptionInactive = CreateAppearance("DescriptionInactive");
        }
        public void Combine(StepProgressBarContentBlockAppearance blockAppearance, StepProgressBarContentBlockAppearance itemBlockAppearance,
            StepProgressBarContentBlockAppearance alignmentBlockAppearance, StepProgressBarContentBlockAppearance controlBlockAppearance, 
            AppearanceDefaultInfo[] appearanceDefaultInfo) {
            // Only names present in the default info array are combined; an empty array leaves
            // every appearance unchanged.
            foreach(AppearanceDefaultInfo info in appearanceDefaultInfo) {
                string name = info.Name;
                // Sources are listed in this order: the block, the item's block, the alignment
                // block and the control block. Each contributes its exact entry followed by its
                // main caption or description entry, and the default appearance from the info
                // comes last.
                AppearanceHelper.Combine(GetAppearance(name), new AppearanceObject[] {
                    blockAppearance.GetAppearance(name), blockAppearance.GetMainAppearance(name),
                    itemBlockAppearance.GetAppearance(name), itemBlockAppearance.GetMainAppearance(name),
                    alignmentBlockAppearance.GetAppearance(name), alignmentBlockAppearance.GetMainAppearance(name),
                    controlBlockAppearance.GetAppearance(name), controlBlockAppearance.GetMainAppearance(name)}, 
                    info.DefaultAppearance, true);
            }
        }
        protected override AppearanceObject CreateAppearanceInstance(AppearanceObject parent, string name) {
            return new StepProgressBarContentBlockElementAppearance(this, parent, name);
        }
        /// <summary>
        /// CaptionActive and CaptionInactive fall back to Caption, and DescriptionActive and
        /// DescriptionInactive fall back to Description. Any name that is not a caption variant
        /// gets Description.
        /// </summary>
        AppearanceObject GetMainAppearance(string name) {
            if(CaptionActive.Name == name || CaptionInactive.Name == name) return Caption;
            return Description; 
        }
        /// <summary>
        /// Runs the action once for each appearance held in the base collection's Names map.
        /// </summary>
        public void Apply(Action<AppearanceObject> action) {
            foreach(AppearanceObject app in Names.Values) {
                action(app);
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Caption { get { return caption; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject CaptionActive { get { return captionActive; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject CaptionInactive { get { return captionInactive; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject Description { get { return description; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject DescriptionActive { get { return descriptionActive; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject DescriptionInactive { get { return descriptionInactive; } }
        public override string ToString() {
            return "Appearance";
        }
    }
}
