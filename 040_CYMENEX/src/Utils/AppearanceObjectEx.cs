/*
 * Extends the base appearance object so that its options are the extended type carrying a
 * HighPriority flag. CreateOptions builds that options type, and the Options property re-exposes
 * it with designer and serialization attributes. Clone and Assign from an AppearanceDefault carry
 * settings across, and Assign also sets the flag.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using System.ComponentModel;
using CYMENEX.Utils.Serializing;
namespace CYMENEX.Utils
{
    public class AppearanceObjectEx : AppearanceObject
    {
            public AppearanceObjectEx(IAppearanceOwner owner)
                : this(owner, null, string.Empty)
            {
            }

            public AppearanceObjectEx() : this(null, null, string.Empty)
            {
            }
            public AppearanceObjectEx(IAppearanceOwner owner, AppearanceObject parentAppearance, string name)
                : base(owner, parentAppearance, name)
            {
            }
            public override object Clone()
            {
                // The copy has no owner and an empty name and keeps only the parent appearance;
                // Assign then copies the settings.
                AppearanceObjectEx cloned = new AppearanceObjectEx((IAppearanceOwner)null, this.ParentAppearance, string.Empty);
                cloned.Assign((AppearanceObject)this);
                return (object)cloned;
            }

            protected override AppearanceOptions CreateOptions()
            {
                return (AppearanceOptions)new AppearanceOptionsEx();
            }

            /// <summary>
            /// Private Reset and ShouldSerialize methods named after Options follow the
            /// component-model pattern that designers use to reset a property and decide whether to
            /// serialize it.
            /// </summary>
            private void ResetOptions()
            {
                this.Options.Reset();
            }

            private bool ShouldSerializeOptions()
            {
                return this.Options.ShouldSerialize();
            }

            [DXDisplayName(typeof(ResFinder), "PropertyNamesRes", "CYMENEX.Utils.AppearanceObjectEx.Options")]
            [Description("Provides access to the appearance object’s options.")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
            [XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.SingleObject)]
            public AppearanceOptionsEx Options
            {
                get
                {
                    // The as-cast returns null instead of throwing when base.Options is some other
                    // options type.
                    return base.Options as AppearanceOptionsEx;
                }
            }

            public override void Assign(AppearanceDefault appearanceDefault)
            {
                if (appearanceDefault == null)
                    return;
                // BeginUpdate and EndUpdate group the base copy and the flag change into one
                // update, and finally makes sure EndUpdate runs even if either step throws.
                this.BeginUpdate();
                try
                {
                    base.Assign(appearanceDefault);
                    // Only DefaultBoolean.True sets the flag; False and Default both clear it.
                    this.Options.HighPriority = appearanceDefault.HighPriority == DefaultBoolean.True;
                }
                finally
                {
                    this.EndUpdate();
                }
            }
    }
}
