/*
 * Declares enums for editor alignment, animation, appearance state and background skinning.
 */
using System;

namespace CYMENEX.XtraEditors {
    public enum Alignment { Default, Near, Center, Far };
    public enum AnimationMode { Default, EnableAll, EnableLimited, DisableAll };

	/// <summary>
	/// Each state is its own bit, so states combine; All equals 31.
	/// </summary>
	[Flags]
	public enum AppearanceTypes {
		None = 0,
		Normal = 1,
		Selected = 2,
		Hovered = 4,
		Disabled = 8,
		Pressed = 16,
		All = Normal | Selected | Hovered | Disabled | Pressed
	}
    public enum BackgroundSkinningMode {
        Default,
        Legacy,
        DXSkinColors,
        AllColors
    }
}
