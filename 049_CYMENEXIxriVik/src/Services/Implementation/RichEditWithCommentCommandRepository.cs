/*
 * Keeps one factory per command id and builds it lazily. The constructor is supplied by the caller
 * the first time an id is requested, and later requests reuse the cached factory.
 */
namespace CYMENEX.IxriVik.Services.Implementation
{
    #region using
    using System;
    using System.Reflection;
    using CYMENEX.Utils;
    using CYMENEX.IxriVik.Commands;
    using CYMENEX.IxriVik.Model;
    using CYMENEX.IxriVik.Services;
    #endregion
    public class RichEditWithCommentCommandRepository : RichEditCommandStorage<RichEditWithCommentCommandFactory>
    {
        public RichEditWithCommentCommandRepository()
            : base()
        {
        }
        /// <summary>
        /// Null arguments throw before any lookup. getConstructorInfo is invoked only on a cache
        /// miss, and the factory is then read back after AddCommand registers it. Each call returns
        /// a new command built from the given controls, id and service.
        /// </summary>
        public RichEditCommand GetCommand(InnerCommentControl commentControl, RichEditControl richEdit, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service, Func<ConstructorInfo> getConstructorInfo)
        {
            Guard.ArgumentNotNull(commentControl, "commentControl");
            Guard.ArgumentNotNull(richEdit, "richEdit");
            Guard.ArgumentNotNull(service, "service");
            Guard.ArgumentNotNull(getConstructorInfo, "getConstructorInfo");
            RichEditWithCommentCommandFactory factory = GetFactoryCore(commandId);
            if (factory == null)
            {
                AddCommand(commandId, getConstructorInfo());
                factory = GetFactoryCore(commandId);
            }
            return factory(commentControl, richEdit, commandId, service);
        }
    }
}
