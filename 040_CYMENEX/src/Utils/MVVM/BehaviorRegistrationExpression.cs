/*
 * Attaches a behavior to an event of a target component and keeps the result as one disposable
 * handle. Register first disposes any earlier handle. If Target, EventName and the subclass's
 * behavior type are all present, it gets an attach function from InterfacesProxy, calls it and
 * keeps what it returns. Unregister disposes the handle.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.Utils.MVVM
{
    public abstract class BehaviorRegistrationExpression : RegistrationExpression
    {
        #region Fields

        private Type baseEventArgsType;
        private IDisposable behaviorCore;

        #endregion

        #region Props

        protected abstract Type GetBehaviorType();

        [Browsable(false)]
        public Type EventArgsType { get { return baseEventArgsType; } }

        [DefaultValue(null)]
        [Category("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        public IComponent Target { get; set; }
        [DefaultValue(null)]
        [Category("Behavior")]
        [TypeConverter("CYMENEX.Utils.MVVM.Design.EventNameConverter, CYMENEX.Design, Culture=neutral")]
        [RefreshProperties(RefreshProperties.All)]
        public string EventName { get; set; }

        #endregion

        #region Init

        protected BehaviorRegistrationExpression(Type argsType)
        {
            this.baseEventArgsType = argsType;
        }

        #endregion

        #region Core

        protected internal override void Register(object source)
        {
            // Disposing before the checks means that re-registering after Target or EventName is
            // cleared leaves no earlier behavior attached.
            DisposeHelper.Dispose(ref behaviorCore);
            if(Target == null || string.IsNullOrEmpty(EventName))
                return;
            Type type = GetBehaviorType();
            if(type == null)
                return;
            Func<MVVMContext, object, object, object[], IDisposable> getAttachBehaviorMethod = InterfacesProxy.GetAttachBehaviorMethod(type);
            // Provider is cast to MVVMContext, so a provider of any other type throws
            // InvalidCastException at this line.
            behaviorCore = getAttachBehaviorMethod((MVVMContext)Provider, Target, GetBehaviorSettings(), GetCreateParams());
        }
        protected internal override void Unregister()
        {
            DisposeHelper.Dispose(ref behaviorCore);
        }

        #endregion

        protected virtual object GetBehaviorSettings() { return null; }
        protected virtual object[] GetCreateParams()
        {
            return new object[] { EventName };
        }
        protected override string GetTypeName()
        {
            if(Target == null)
                return null;
            string result = GetComponentName(Target) ?? GetNameFromProperty(Target);
            // For example, a target whose name resolves to "button1" with EventName "Click" gives
            // "button1.Click". With no event name, only the target name is returned.
            return string.IsNullOrEmpty(EventName) ? result : string.Format("{0}.{1}", result, EventName);
        }
    }
}
