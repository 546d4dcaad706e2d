/*
 * Mirrors the JSON options: AlwaysSaveCredentials is 1 and hidden from IntelliSense,
 * DisableNewConnections is 2, and the saving-behavior enum's default value, 0, is Always.
 */
using System.ComponentModel;
using System;

namespace CYMENEX.DataAccess.Wizard
{
	[Flags]
	public enum MongoDBWizardOptions
	{
		None = 0,

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DXHelpExclude(true)]
		AlwaysSaveCredentials = 1,

		DisableNewConnections = 1 << 1
	}

	public enum MongoDBSensitiveInfoSavingBehavior
	{
		Always,
		Never,
		Prompt
	}
}
