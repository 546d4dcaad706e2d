/*
 * Names a plain list of FunctionParameter entries and adds no members.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class FunctionParameterCollection : List<FunctionParameter> {
	}
}
