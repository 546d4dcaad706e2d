/*
 * Supplies the appearance set for the agenda view. Three appearance properties are hidden from the
 * designer, the code editor and serialization, and they always return null. A frozen variant
 * builds FrozenAppearance objects instead of ordinary ones.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.Skins.Info;
using System.ComponentModel;
namespace CYMENEX.XtraScheduler {
    public class AgendaViewAppearance : BaseViewAppearance {
        [ Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public AppearanceObject ResourceHeaderCaption { get { return null; } }
        [ Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public AppearanceObject ResourceHeaderCaptionLine { get { return null; } }
        [ Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public AppearanceObject Selection { get { return null; } }
        /// <summary>
        /// Only the base set is created, so this view adds no appearance objects of its own.
        /// </summary>
        protected override void CreateAppearances() {
            base.CreateAppearances();
        }
    }
    internal class AgendaViewFrozenAppearance : AgendaViewAppearance {
        /// <summary>
        /// Every appearance the base asks for becomes a FrozenAppearance tagged with the requested
        /// name. The parent argument is ignored.
        /// </summary>
        protected override AppearanceObject CreateAppearanceInstance(AppearanceObject parent, string name) {
            return new FrozenAppearance() { Name = name };
        }
    }
}
