/*
 * Command factory that can also build command types through a constructor taking just a
 * SpreadsheetControl when the base lookup finds none.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Services.Implementation;
using System;
using System.Reflection;

namespace CYMENEX.SyvoRia.Services.Implementation {
	public class WinFormsSpreadsheetCommandFactoryService : SpreadsheetCommandFactoryService {
		static readonly Type[] constructorParametersInterface = new Type[] {
			typeof(SpreadsheetControl)
		};
		public WinFormsSpreadsheetCommandFactoryService(SpreadsheetControl control)
			: base(control) {
		}
		/// <summary>
		/// The base lookup wins. Only if it returns null is a public constructor with exactly one
		/// SpreadsheetControl parameter tried, and null still results if that is absent too.
		/// </summary>
		protected override ConstructorInfo GetConstructorInfo(Type commandType) {
			ConstructorInfo result = base.GetConstructorInfo(commandType);
			if(result == null)
				result = commandType.GetConstructor(constructorParametersInterface);
			return result;
		}
		protected override void PopulateConstructorTable(Commands.SpreadsheetCommandConstructorTable table) {
			base.PopulateConstructorTable(table);
		}
	}
}
