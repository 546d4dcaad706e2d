/*
 * Stores OLAP connection settings: seven on/off options packed into one byte of flags, plus a
 * drillthrough row count and the LocalConnection string. Each bool property reads or sets one bit,
 * and Flags exposes the whole byte, which CopyFrom uses to copy all options at once.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class ConnectionOlapProperties {
		enum OlapPropertiesFlags : byte {
			IsLocalConnection = 0x01,
			NoRefreshCube = 0x02,
			UseOlapBackgroundColor = 0x04,
			UseOlapFontFaceColor = 0x08,
			UseOlapFontFamily = 0x10,
			UseOlapFormatString = 0x20,
			UseOfficeLCID = 0x40,
		}

		OlapPropertiesFlags flags;

		/// <summary>
		/// Setting Flags replaces every option at once; the cast does not mask the byte, so bit
		/// 0x80, which has no named property, is kept if it is set here.
		/// </summary>
		public byte Flags { get => (byte)flags; set => flags = (OlapPropertiesFlags)value; }
		/// <summary>
		/// Each setter sets its own bit for true and clears it with the complement for false,
		/// leaving the other bits unchanged; each getter is true when its bit is set.
		/// </summary>
		public bool IsLocalConnection { get => (flags & OlapPropertiesFlags.IsLocalConnection) > 0; set { if (value) flags |= OlapPropertiesFlags.IsLocalConnection; else flags &= ~OlapPropertiesFlags.IsLocalConnection; } }
		public bool NoRefreshCube { get => (flags & OlapPropertiesFlags.NoRefreshCube) > 0; set { if (value) flags |= OlapPropertiesFlags.NoRefreshCube; else flags &= ~OlapPropertiesFlags.NoRefreshCube; } }
		public bool UseOlapBackgroundColor { get => (flags & OlapPropertiesFlags.UseOlapBackgroundColor) > 0; set { if (value) flags |= OlapPropertiesFlags.UseOlapBackgroundColor; else flags &= ~OlapPropertiesFlags.UseOlapBackgroundColor; } }
		public bool UseOlapFontFaceColor { get => (flags & OlapPropertiesFlags.UseOlapFontFaceColor) > 0; set { if (value) flags |= OlapPropertiesFlags.UseOlapFontFaceColor; else flags &= ~OlapPropertiesFlags.UseOlapFontFaceColor; } }
		public bool UseOlapFontFamily { get => (flags & OlapPropertiesFlags.UseOlapFontFamily) > 0; set { if (value) flags |= OlapPropertiesFlags.UseOlapFontFamily; else flags &= ~OlapPropertiesFlags.UseOlapFontFamily; } }
		public bool UseOlapFormatString { get => (flags & OlapPropertiesFlags.UseOlapFormatString) > 0; set { if (value) flags |= OlapPropertiesFlags.UseOlapFormatString; else flags &= ~OlapPropertiesFlags.UseOlapFormatString; } }
		public bool UseOfficeLCID { get => (flags & OlapPropertiesFlags.UseOfficeLCID) > 0; set { if (value) flags |= OlapPropertiesFlags.UseOfficeLCID; else flags &= ~OlapPropertiesFlags.UseOfficeLCID; } }

		public int DrillthroughRows { get; set; }
		public string LocalConnection { get; set; }

		/// <summary>
		/// Copies through Flags, so all seven options are copied in a single assignment.
		/// </summary>
		public void CopyFrom(ConnectionOlapProperties source) {
			Flags = source.Flags;
			DrillthroughRows = source.DrillthroughRows;
			LocalConnection = source.LocalConnection;
		}
	}
}
