/*
 * Presents a cell format's protection flags through the Protection API. Reads come from the
 * read-only format's actual protection, which is the value in effect. Writes go to the read-write
 * format's own protection info.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Spreadsheet;
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeActualProtection
	internal class NativeActualProtection : Protection {
		#region Fields
		readonly IFormatBaseAccessor ownerFormatAccessor;
		#endregion
		public NativeActualProtection(IFormatBaseAccessor ownerFormatAccessor) {
			this.ownerFormatAccessor = ownerFormatAccessor;
		}
		IFormatBaseBatchUpdateable ReadOnlyOwnerFormat { get { return ownerFormatAccessor.ReadOnlyFormat; } }
		IFormatBaseBatchUpdateable ReadWriteOwnerFormat { get { return ownerFormatAccessor.ReadWriteFormat; } }
		ICellProtectionInfo ReadWriteProtectionInfo { get { return ReadWriteOwnerFormat.Protection; } }
		IActualCellProtectionInfo ReadOnlyActualProtectionInfo { get { return ReadOnlyOwnerFormat.ActualProtection; } }
		#region Properties
		/// <summary>
		/// If the requested value already equals the format's own Locked value, nothing is written
		/// and ApplyProtection is only switched on if it is off. Otherwise the new value is stored.
		/// </summary>
		public override bool Locked {
			get { return ReadOnlyActualProtectionInfo.Locked; }
			set {
				if(value==ReadWriteProtectionInfo.Locked) {
					if(!ReadWriteOwnerFormat.ApplyProtection)
						ReadWriteOwnerFormat.ApplyProtection = true;
				} else
					ReadWriteProtectionInfo.Locked = value;
			}
		}
		/// <summary>
		/// Follows the same rule as Locked: an equal value only ensures that ApplyProtection is
		/// set, and a different value is written.
		/// </summary>
		public override bool Hidden {
			get { return ReadOnlyActualProtectionInfo.Hidden; }
			set {
				if(value==ReadWriteProtectionInfo.Hidden) {
					if(!ReadWriteOwnerFormat.ApplyProtection)
						ReadWriteOwnerFormat.ApplyProtection = true;
				} else
					ReadWriteProtectionInfo.Hidden = value;
			}
		}
		#endregion
	}
	#endregion
}
