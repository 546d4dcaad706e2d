namespace CYMENEX.XtraScheduler.Internal {
    using CYMENEX.XtraScheduler.Internal.Implementations;

    /// <summary>
    /// Represents the Windows factory that exposes methods for creating <see cref="Resource"/> instances.
    /// </summary>
    public class WinResourceFactory : IResourceFactory {
        /// <summary>
        /// Creates a new instance of the <see cref="Resource"/> class.
        /// </summary>
        /// <returns>A new <see cref="Resource"/> object.</returns>
        public Resource CreateResource() {
            // Each call returns a new instance; nothing is cached or shared.
            return new ResourceInstance();
        }
    }
}
