/*
 * A JSON token that pairs a property name with its value token.
 */
namespace CYMENEX.DataAccess.Native.Json {
    public interface IJProperty : IJToken {
        string Name { get; }
        IJToken Value { get; }
    }
}
