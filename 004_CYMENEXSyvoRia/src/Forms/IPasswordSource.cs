/*
 * Exposes a read-only password string.
 */
namespace CYMENEX.SyvoRia.Forms {
    public interface IPasswordSource {
        string Password { get; }
    }
}
