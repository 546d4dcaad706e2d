/*
 * Typed accessors over the inner control's service lookup. Each property asks for its service on
 * every access instead of storing it. The first three cast the result, while PrintService uses the
 * generic lookup.
 */
using CYMENEX.Services;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Services
{
    public class SchedulerServices : SchedulerServicesBase
    {
        protected internal SchedulerServices(InnerSchedulerControl control)
            : base(control)
        {
        }

        public IMouseHandlerService MouseHandler => (IMouseHandlerService)Control.GetService(typeof(IMouseHandlerService));

        public IKeyboardHandlerService KeyboardHandler => (IKeyboardHandlerService)Control.GetService(typeof(IKeyboardHandlerService));

        public ISchedulerStateService SchedulerState => (ISchedulerStateService)Control.GetService(typeof(ISchedulerStateService));

        public ISchedulerPrintService PrintService => 
            Control.GetService<ISchedulerPrintService>();
    }
}
