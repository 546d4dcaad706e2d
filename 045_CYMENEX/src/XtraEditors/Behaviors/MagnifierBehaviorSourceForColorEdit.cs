/*
 * Connects ColorEdit editors to MagnifierBehavior: Register supplies the behavior manager with a
 * factory that wraps each editor in this source, and Suppress turns it off for a component type.
 * Handling of the magnifier button lives in the base class.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Behaviors;
    using System;
    using System.ComponentModel;

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class MagnifierBehaviorSourceForColorEdit : MagnifierBehaviorSourceForColorEditBase {
        public static void Register() {
            BehaviorManager.Register<ColorEdit, MagnifierBehavior, MagnifierBehaviorSourceForColorEdit>((ColorEdit source) => {
                return new MagnifierBehaviorSourceForColorEdit(source);
            });
        }
        public static void Suppress(Type componentType) {
            BehaviorManager.Suppress(componentType, typeof(MagnifierBehaviorSourceForColorEdit));
        }
        public MagnifierBehaviorSourceForColorEdit(ColorEdit source) : base(source) { }
    }
}
