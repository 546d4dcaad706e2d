/*
 * A JSON token that can report whether it holds any values.
 */
namespace CYMENEX.DataAccess.Native.Json {
    public interface IJContainer : IJToken {
        bool HasValues { get; }
    }
}
