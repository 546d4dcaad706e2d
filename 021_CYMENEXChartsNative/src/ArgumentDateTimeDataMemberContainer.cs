/*
 * Declares an argument container for date-time members that takes all of its reading behaviour
 * unchanged from the date-time value container.
 */
namespace CYMENEX.Charts.Native;

public class ArgumentDateTimeDataMemberContainer(string dataMember, bool supportEmptyValue) : ValueDateTimeDataMemberContainer(dataMember, supportEmptyValue);
