/*
 * Wraps another command factory service and forwards command creation to it; the null-checked
 * inner service stays reachable through Service.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Services {
    #region RichEditCommandFactoryServiceWrapper
    public class RichEditCommandFactoryServiceWrapper : IRichEditCommandFactoryService {
        readonly IRichEditCommandFactoryService service;

        public RichEditCommandFactoryServiceWrapper(IRichEditCommandFactoryService service) {
            Guard.ArgumentNotNull(service, "service");
            this.service = service;
        }

        public IRichEditCommandFactoryService Service { get { return service; } }

        /// <summary>
        /// Virtual so a subclass can create its own command for some ids and defer the rest.
        /// </summary>
        public virtual RichEditCommand CreateCommand(RichEditCommandId id) {
            return Service.CreateCommand(id);
        }
    }
    #endregion
}
