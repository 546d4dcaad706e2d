using System.Runtime.InteropServices;

namespace CYMENEX.Utils.Internal.DTE
{
	/// <summary>
	/// Specifies the kind of a code element.
	/// </summary>
	[TypeIdentifier("80cc9f66-e7d8-4ddd-85b6-d9e6cd0e93e2", "EnvDTE.vsCMElement")]
	public enum vsCMElement
	{
		/// <summary>
		/// Default element.
		/// </summary>
		vsCMElementOther,
		/// <summary>
		/// Element is a class.
		/// </summary>
		vsCMElementClass,
		/// <summary>
		/// Element is a function.
		/// </summary>
		vsCMElementFunction,
		/// <summary>
		/// Element is a variable.
		/// </summary>
		vsCMElementVariable,
		/// <summary>
		/// Element is a property.
		/// </summary>
		vsCMElementProperty,
		/// <summary>
		/// Element is a namespace.
		/// </summary>
		vsCMElementNamespace,
		/// <summary>
		/// Element is a parameter.
		/// </summary>
		vsCMElementParameter,
		/// <summary>
		/// Element is an attribute.
		/// </summary>
		vsCMElementAttribute,
		/// <summary>
		/// Element is an interface.
		/// </summary>
		vsCMElementInterface,
		/// <summary>
		/// Element is a delegate.
		/// </summary>
		vsCMElementDelegate,
		/// <summary>
		/// Element is an enum.
		/// </summary>
		vsCMElementEnum,
		/// <summary>
		/// Element is a struct.
		/// </summary>
		vsCMElementStruct,
		/// <summary>
		/// Element is a union.
		/// </summary>
		vsCMElementUnion,
		/// <summary>
		/// Element is local declaration.
		/// </summary>
		vsCMElementLocalDeclStmt,
		/// <summary>
		/// Element is a function statement.
		/// </summary>
		vsCMElementFunctionInvokeStmt,
		/// <summary>
		/// Element is a property set statement.
		/// </summary>
		vsCMElementPropertySetStmt,
		/// <summary>
		/// Element is an assignment statement.
		/// </summary>
		vsCMElementAssignmentStmt,
		/// <summary>
		/// Element is an inherits statement.
		/// </summary>
		vsCMElementInheritsStmt,
		/// <summary>
		/// Element is an implements statement.
		/// </summary>
		vsCMElementImplementsStmt,
		/// <summary>
		/// Element is an option statement.
		/// </summary>
		vsCMElementOptionStmt,
		/// <summary>
		/// Element is a Visual Basic attribute statement.
		/// </summary>
		vsCMElementVBAttributeStmt,
		/// <summary>
		/// Element is a Visual Basic attribute group.
		/// </summary>
		vsCMElementVBAttributeGroup,
		/// <summary>
		/// Element is a Visual Basic event declaration.
		/// </summary>
		vsCMElementEventsDeclaration,
		/// <summary>
		/// Element is a UDT declaration.
		/// </summary>
		vsCMElementUDTDecl,
		/// <summary>
		/// Element is a Visual Basic Declare declaration.
		/// </summary>
		vsCMElementDeclareDecl,
		/// <summary>
		/// Element is a define statement.
		/// </summary>
		vsCMElementDefineStmt,
		/// <summary>
		/// Element is a typedef.
		/// </summary>
		vsCMElementTypeDef,
		/// <summary>
		/// Element is an Include statement.
		/// </summary>
		vsCMElementIncludeStmt,
		/// <summary>
		/// Element is a using statement.
		/// </summary>
		vsCMElementUsingStmt,
		/// <summary>
		/// Element is a macro.
		/// </summary>
		vsCMElementMacro,
		/// <summary>
		/// Element is a map.
		/// </summary>
		vsCMElementMap,
		/// <summary>
		/// Element is an IDL import (C# or VC++ only).
		/// </summary>
		vsCMElementIDLImport,
		/// <summary>
		/// Element is an IDL import of type lib (Visual C++ only).
		/// </summary>
		vsCMElementIDLImportLib,
		/// <summary>
		/// Element is an IDL coclass (Visual C++ only).
		/// </summary>
		vsCMElementIDLCoClass,
		/// <summary>
		/// Element is a library (Visual C++ only).
		/// </summary>
		vsCMElementIDLLibrary,
		/// <summary>
		/// Element is an import statement.
		/// </summary>
		vsCMElementImportStmt,
		/// <summary>
		/// Element is a map entry.
		/// </summary>
		vsCMElementMapEntry,
		/// <summary>
		/// Element is an inherits or implements of a C++ class.
		/// </summary>
		vsCMElementVCBase,
		/// <summary>
		/// Element is an event.
		/// </summary>
		vsCMElementEvent,
		/// <summary>
		/// Element is a module.
		/// </summary>
		vsCMElementModule,
	}
}
