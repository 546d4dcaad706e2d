/*
 * Declares an argument container for numeric members that takes all of its reading behaviour
 * unchanged from the numeric value container.
 */
namespace CYMENEX.Charts.Native;

public class ArgumentNumericDataMemberContainer(string dataMember, bool supportEmptyValue) : ValueNumericDataMemberContainer(dataMember, supportEmptyValue);
