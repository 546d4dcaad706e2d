/*
 * A JSON token that holds a single untyped value.
 */
namespace CYMENEX.DataAccess.Native.Json {
    public interface IJValue : IJToken {
        object Value { get; }
    }
}
