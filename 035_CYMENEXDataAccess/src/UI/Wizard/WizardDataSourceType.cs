/*
 * Bit flags naming the data source kinds a wizard can offer.
 */
using System;

namespace CYMENEX.DataAccess.UI.Wizard {
	/// <summary>
	/// Specifies available data sources.
	/// </summary>
	[Flags]
	public enum WizardDataSourceType {
		Sql = 1,
		Object = 4,
		EF = 8,
		Excel = 16,
		Federation = 64,
		Json = 128,
		XPO = 256,
		MongoDB = 512,
		/// <summary>
		/// Sums to 0x2DD (733), leaving out XPO.
		/// </summary>
		Default = WizardDataSourceType.Sql | WizardDataSourceType.Object | WizardDataSourceType.EF | WizardDataSourceType.Excel | WizardDataSourceType.Federation | WizardDataSourceType.Json | WizardDataSourceType.MongoDB,
		/// <summary>
		/// 0x3DD (989) is Default plus XPO (256); bits 2 and 32 stay unset.
		/// </summary>
		All = 0x3DD
	}
}
