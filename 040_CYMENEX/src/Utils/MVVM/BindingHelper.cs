/*
 * Builds property bindings and change triggers between objects, with values flowing from a source
 * property or event to a target property and optionally back. The public SetBinding,
 * SetSourceBinding and SetMultiBinding entry points wrap a concrete binding in a
 * SourceChangeTracker (or one per path in a MultiSourceChangeTracker). The tracker resolves a
 * dotted path once and watches every intermediate object, so when a link in the chain is replaced
 * the binding is re-pointed through ISourceChangeAware.SourceChanged. Triggers are shared per
 * source object and key through the static triggers table of TriggerRefCounterBase instances,
 * which AddRef enlists on first use and the returned token releases. Trigger actions keep an
 * executing count so that a write-back action tied to a parent action refuses to run while the
 * parent is writing, which stops values bouncing between target and source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Linq.Expressions;
using System.Collections;
using CYMENEX.Data.Utils;
using System.Reflection;
using CYMENEX.Data.Helpers;

namespace CYMENEX.Utils.MVVM
{
    /// <summary>
    /// Stateless apart from the static triggers table, which every binding and trigger created here
    /// shares; each SetXxx method returns an IPropertyBinding or IDisposable that must be disposed
    /// to unhook its triggers.
    /// </summary>
    internal static class BindingHelper
    {
        /// <summary>
        /// The tracker resolves path against source and calls the factory with the object that owns
        /// the last segment, that object's type and the segment's PropertyDescriptor. Default
        /// converters are chosen from that property's type, or from sourceType when no property was
        /// found. formatString only matters when the converter produces a string.
        /// </summary>
        internal static IPropertyBinding SetBinding<TTarget, TValue>(TTarget dest, Expression<Func<TTarget, TValue>> selectorExpression, object source, Type sourceType, string path, 
                                                                   IBindingConvertBehavior converterBehavior = null, string formatString = null)
            where TTarget : class
        {
            return new SourceChangeTracker(path, source, sourceType, (src, srcType, property) => 
                    new Binding<TTarget, TValue>(src, srcType, property, dest, selectorExpression, Binding<TTarget, TValue>.GetConverter(property, srcType, formatString), 
                                                Binding<TTarget, TValue>.GetBackConverter(property, srcType), converterBehavior));
        }

        /// <summary>
        /// Caller-supplied typed converters. When convert or convertBack is null, GetConverter and
        /// GetBackConverter fall back to the defaults for TSourceValue. A null incoming value is
        /// passed on as default(TSourceValue) or default(TValue) rather than cast.
        /// </summary>
        internal static IPropertyBinding SetBinding<TTarget, TValue, TSource, TSourceValue>(TTarget dest, Expression<Func<TTarget, TValue>> selectorExpression, object source, Type sourceType, string path,
                                                                                            Func<TSourceValue, TValue> convert, Func<TValue, TSourceValue> convertBack, IBindingConvertBehavior converterBehavior = null)
            where TTarget : class
        {
            return new SourceChangeTracker(path, source, sourceType, (src, srcType, property) =>
                    new Binding<TTarget, TValue>(src, srcType, property, dest, selectorExpression, Binding<TTarget, TValue>.GetConverter(convert), 
                                                 Binding<TTarget, TValue>.GetBackConverter(convertBack), converterBehavior));
        }

        /// <summary>
        /// Event-driven one-way binding: the source raises sourceEventName and eventArgsConverter
        /// turns its arguments into the target value. Here the path is taken from the target
        /// selector, so a nested selector such as t =&gt; t.A.B makes the tracker walk the target,
        /// not the source, and re-point the binding when A is replaced.
        /// </summary>
        internal static IPropertyBinding SetBinding<TSourceEventArgs, TTarget, TValue>(TTarget target, Expression<Func<TTarget, TValue>> selectorExpression, 
                                                                         object source, string sourceEventName, Func<TSourceEventArgs, TValue> eventArgsConverter)
            where TSourceEventArgs : EventArgs
            where TTarget : class
        {
            // The second argument asks GetPath for the full path of the selector; HasRootPath
            // decides whether it has more than one segment.
            var path = ExpressionHelper.GetPath(selectorExpression, true);
            if (NestedPropertiesHelper.HasRootPath(path))
            {
                // For a nested target the tracker is given the target and typeof(TTarget) in the
                // source slots; the factory receives the object owning the last segment and binds
                // that segment by name.
                return new SourceChangeTracker(path, target, typeof(TTarget), (actualTarget, actualTargetType, property) =>
                        new PCEBindingOneWay<TSourceEventArgs, TValue>(source, sourceEventName, eventArgsConverter, actualTarget, actualTargetType, property.Name));
            }
            else
            {
                return new PCEBindingOneWay<TSourceEventArgs, TTarget, TValue>(source, sourceEventName, eventArgsConverter, target, selectorExpression);
            }
        }

        /// <summary>
        /// Two-way form of the event binding: updateSourceAction, when given, is called with the
        /// source and the new value whenever the bound target property reports a change. Without it
        /// the binding behaves as one-way.
        /// </summary>
        internal static IPropertyBinding SetBinding<TSourceEventArgs, TSource, TTarget, TValue>(TTarget target, Expression<Func<TTarget, TValue>> selectorExpression, 
                                                                                     TSource source, string sourceEventName, Func<TSourceEventArgs, TValue> eventArgsConverter, Action<TSource, TValue> updateSourceAction = null)
            where TSourceEventArgs : EventArgs
            where TTarget : class
        {
            var path = ExpressionHelper.GetPath(selectorExpression, true);
            if (NestedPropertiesHelper.HasRootPath(path))
            {
                return new SourceChangeTracker(path, target, typeof(TTarget), (actualTarget, actualTargetType, property) =>
                        new PCEBindingTwoWay<TSourceEventArgs, TSource, TValue>(source, sourceEventName, eventArgsConverter, actualTarget, actualTargetType, property.Name, updateSourceAction));
            }
            else
            {
                return new PCEBindingTwoWay<TSourceEventArgs, TSource, TTarget, TValue>(source, sourceEventName, eventArgsConverter, target, selectorExpression, updateSourceAction);
            }
        }

        /// <summary>
        /// Same as the first SetBinding except that Binding is built with updateFromSource set, so
        /// the first sync copies the target value into the source instead of the source value into
        /// the target.
        /// </summary>
        internal static IPropertyBinding SetSourceBinding<TTarget, TValue>(TTarget dest, Expression<Func<TTarget, TValue>> selectorExpression, object source, Type sourceType, string path,
                                                                         IBindingConvertBehavior converterBehavior = null, string formatString = null)
            where TTarget : class
        {
            return new SourceChangeTracker(path, source, sourceType, (src, srcType, property) =>
                    new Binding<TTarget, TValue>(src, srcType, property, dest, selectorExpression, Binding<TTarget, TValue>.GetConverter(property, srcType, formatString),
                                                 Binding<TTarget, TValue>.GetBackConverter(property, srcType), converterBehavior, true));
        }
        /// <summary>
        /// Combines several source paths into one string. Empty paths are dropped before the
        /// default format is built, so placeholder indexes match the surviving paths. Example:
        /// paths {"A", "", "B"} become {"A", "B"}, the format becomes "{0}, {1}", and values 3 and
        /// 7 produce "3, 7".
        /// </summary>
        internal static IPropertyBinding SetMultiBinding<TTarget>(TTarget dest, Expression<Func<TTarget, string>> selectorExpression, object source, Type sourceType, string[] paths, 
                                                                   IBindingConvertBehavior converterBehavior = null, string formatString = null,
                                                                   Func<object, object[]> convertBack = null)
            where TTarget : class
        {
            paths = CheckPaths(paths);
            formatString = CheckFormatString(paths, formatString);
            return SetMultiBinding(dest, selectorExpression, source, sourceType, paths, converterBehavior, args => string.Format(formatString, args), convertBack);
        }

        /// <summary>
        /// Only null is replaced; an empty format string is returned as given. With three paths the
        /// generated format is "{0}, {1}, {2}".
        /// </summary>
        private static string CheckFormatString(string[] paths, string formatString)
        {
            var ret = formatString;
            if (formatString == null)
                ret = string.Join(", ", Enumerable.Range(0, paths.Length).Select(n => "{" + n + "}"));
            return ret;
        }

        /// <summary>
        /// Returns a new array keeping order and dropping null and empty entries; a null paths
        /// array makes Array.FindAll throw ArgumentNullException.
        /// </summary>
        private static string[] CheckPaths(string[] paths)
        {
            return Array.FindAll(paths, p => !string.IsNullOrEmpty(p));
        }

        /// <summary>
        /// Each path gets its own Binding whose element converter writes into a shared values array
        /// and then runs convert over the whole array. A null convert makes the tracker constructor
        /// throw NoDefaultConversionExistsException, so this overload has no default conversion.
        /// </summary>
        internal static IPropertyBinding SetMultiBinding<TTarget, TValue>(TTarget dest, Expression<Func<TTarget, TValue>> selectorExpression, object source, Type sourceType, string[] paths, 
                                                                   IBindingConvertBehavior converterBehavior = null, Func<object[], TValue> convert = null,
                                                                   Func<object, object[]> convertBack = null)
         where TTarget : class
        {
            paths = CheckPaths(paths);
            return new MultiSourceChangeTracker<TValue>(paths, source, sourceType, convert, convertBack, (src, srcType, property, convertElement, convertFromElement) =>
                    new Binding<TTarget, TValue>(src, srcType, property, dest, selectorExpression, convertElement, convertFromElement, converterBehavior));
        }

        /// <summary>
        /// Type-aware variant: convert also receives typeof(TValue), and convertBack receives the
        /// property types of the resolved source paths in path order.
        /// </summary>
        internal static IPropertyBinding SetMultiBinding<TTarget, TValue>(TTarget dest, Expression<Func<TTarget, TValue>> selectorExpression, object source, Type sourceType, string[] paths,
                                                                   IBindingConvertBehavior converterBehavior = null, Func<object[], Type, object> convert = null,
                                                                   Func<object, Type[], object[]> convertBack = null)
            where TTarget : class
        {
            paths = CheckPaths(paths);
            return new MultiSourceChangeTracker<TValue>(paths, source, sourceType, convert, convertBack, (src, srcType, property, convertElement, convertFromElement) =>
                    new Binding<TTarget, TValue>(src, srcType, property, dest, selectorExpression, convertElement, convertFromElement, converterBehavior));
        }

        /// <summary>
        /// Maps each source object to a dictionary of ref counters keyed per trigger kind. NPC
        /// triggers use typeof(INPCPropertyChangedTrigger) as key, so one trigger per source serves
        /// all properties. CLR and event triggers use keys derived from the selector or event name.
        /// Entries are added by AddRefCore on the first reference and removed by ReleaseCore when
        /// the count returns to zero.
        /// </summary>
        private static CYMENEX.Utils.WeakKeyDictionary<object, IDictionary<object, TriggerRefCounterBase>> triggers = new CYMENEX.Utils.WeakKeyDictionary<object, IDictionary<object, TriggerRefCounterBase>>();

        /// <summary>
        /// Returns null for bindings that do not implement ITargetAwareImpl; for trackers and
        /// bindings the object comes from their update-target action's weak reference and is null
        /// once the target is collected.
        /// </summary>
        internal static object GetTarget(IPropertyBinding binding)
        {
            return (binding as ITargetAwareImpl)?.Target;
        }

        /// <summary>
        /// True only when the action's binding exposes a ref counter. Binding returns its source
        /// trigger's counter, the two-way event bindings return their target trigger's counter, and
        /// PCEBindingOneWay returns null, so it is never reported as aware.
        /// </summary>
        internal static bool IsSourceChangeAware(ITriggerAction triggerAction, out object triggerRef)
        {
            var sourceChangeAware = GetSourceChangeAwareImpl(triggerAction);
            triggerRef = sourceChangeAware?.GetRefCounter();
            return triggerRef != null;
        }

        /// <summary>
        /// Runs the action while the counter's forceSourceUpdating flag is raised, so Update
        /// reports a change even when the same object is assigned again. A null change context is
        /// allowed because a using block skips Dispose on null.
        /// </summary>
        internal static void ForceSourceUpdating(ITriggerAction triggerAction, object triggerRef, object value)
        {
            var sourceChangeAware = GetSourceChangeAwareImpl(triggerAction);
            using (sourceChangeAware?.GetChangeContext())
                TriggerRefCounterBase.ForceSourceUpdating(triggerRef, () => Execute(triggerAction, value));
        }

        /// <summary>
        /// Accepts either a binding that implements ISourceChangeAwareImpl itself or a tracker's
        /// SourceChangeAction, whose bindingEx is checked instead.
        /// </summary>
        private static ISourceChangeAwareImpl GetSourceChangeAwareImpl(ITriggerAction triggerAction)
        {
            var ret = triggerAction as ISourceChangeAwareImpl;
            if (ret == null)
            {
                var sourceTriggerAction = triggerAction as SourceChangeTracker.SourceChangeAction;
                if (sourceTriggerAction != null)
                    ret = sourceTriggerAction.bindingEx as ISourceChangeAwareImpl;
            }
            return ret;
        }

        /// <summary>
        /// The out parameter is assigned inside the argument list, so the caller receives the same
        /// DelegateTriggerAction that was registered. The NPC path is taken here without checking
        /// whether source implements INotifyPropertyChanged.
        /// </summary>
        internal static IDisposable SetNPCTrigger<TSource, TValue>(TSource source, Expression<Func<TSource, TValue>> selectorExpression,
                                                                   Action<TValue> action, out ITriggerAction triggerAction)
        {
            return SetNPCTriggerCore(source, ExpressionHelper.Box(selectorExpression), triggerAction = CreateTriggerAction(action));
        }

        /// <summary>
        /// The token must be one returned by these trigger setters; FromToken gives null for any
        /// other IDisposable.
        /// </summary>
        internal static INPCPropertyChangedTrigger GetNPCTrigger(IDisposable token)
        {
            return TriggerRefCounterBase.GetNPCTrigger(token);
        }

        /// <summary>
        /// INotifyPropertyChanged sources get the shared NPC trigger. Other sources, or any source
        /// when forceCLRPropertyChanged is set, get a CLR trigger keyed by the selected property.
        /// </summary>
        internal static IDisposable SetTrigger<TSource>(TSource source, Expression<Func<TSource, object>> selectorExpression,
                                                        ITriggerAction action = null, bool forceCLRPropertyChanged = false)
             where TSource : class
        {
            return source is INotifyPropertyChanged && !forceCLRPropertyChanged ?
                        SetNPCTriggerCore(source, ExpressionHelper.Box(selectorExpression), action) :
                        SetCLRTriggerCore(source, ExpressionHelper.Box(selectorExpression), action);
        }

        /// <summary>
        /// The key factory returns the trigger type itself, so all NPC registrations on one source
        /// share one counter and trigger.
        /// </summary>
        internal static IDisposable SetNPCTriggerCore(object source, Expression<Func<object, object>> sourcePropertySelector, ITriggerAction action = null)
        {
            return SetTriggerCore(source, () => typeof(INPCPropertyChangedTrigger), () => new INPCPropertyChangedTrigger(), sourcePropertySelector, action);
        }

        internal static IDisposable SetCLRTriggerCore(object source, Expression<Func<object, object>> sourcePropertySelector, ITriggerAction action = null)
        {
            // Both lambdas run only when needed: the key on every call, the trigger only when no
            // counter exists yet for that key.
            return SetTriggerCore(source, () => CLRPropertyChangedTrigger.GetKey(sourcePropertySelector), () => new CLRPropertyChangedTrigger(sourcePropertySelector), action);
        }

        /// <summary>
        /// Event triggers are keyed by event name, so several bindings to the same event on one
        /// source share a single subscription.
        /// </summary>
        private static IDisposable SetPCETriggerCore<TEventArgs, TValue>(object source, string eventName, Func<TEventArgs, TValue> converter, ITriggerAction action = null)
            where TEventArgs : EventArgs
        {
            return SetTriggerCore(source, () => PropertyChangedEventTrigger<TEventArgs, TValue>.GetKey(eventName), () => new PropertyChangedEventTrigger<TEventArgs, TValue>(eventName, converter), action);
        }

        /// <summary>
        /// Used by NPC and CLR triggers. The selector is passed to AddRef as the registration
        /// parameter so the trigger knows which property the action belongs to.
        /// </summary>
        private static IDisposable SetTriggerCore(object source, Func<object> getKey, Func<EventTriggerBase> createTrigger, Expression<Func<object, object>> selector, ITriggerAction action = null)
        {
            var rc = CreateTriggerRefCounter(source, getKey, createTrigger, (list, trigger, key) => new NPCTriggerRefCounter(list, trigger, key));
            return rc.AddRef(source, action, selector);
        }

        /// <summary>
        /// Used only by event triggers; no selector is passed because the action is tied to the
        /// event as a whole.
        /// </summary>
        private static IDisposable SetTriggerCore(object source, Func<object> getKey, Func<EventTriggerBase> createTrigger, ITriggerAction action = null)
        {
            var rc = CreateTriggerRefCounter(source, getKey, createTrigger, (list, trigger, key) => new PCETriggerRefCounter(list, trigger, key));
            return rc.AddRef(source, action);
        }

        /// <summary>
        /// Looks up or creates the per-source dictionary, then the counter for the key. A newly
        /// created counter is not stored here: AddRefCore adds it on its first reference, so a
        /// counter that never receives AddRef is never entered in the table.
        /// </summary>
        private static TriggerRefCounterBase CreateTriggerRefCounter(object source, Func<object> getKey, Func<EventTriggerBase> createTrigger,
                                                                     Func<IDictionary<object, TriggerRefCounterBase>, EventTriggerBase, object, TriggerRefCounterBase> create)
        {
            IDictionary<object, TriggerRefCounterBase> refCounters;
            if (!triggers.TryGetValue(source, out refCounters))
            {
                refCounters = new Dictionary<object, TriggerRefCounterBase>();
                triggers.Add(source, refCounters);
            }

            TriggerRefCounterBase refCounter;
            var key = getKey();
            if (!refCounters.TryGetValue(key, out refCounter))
            {
                var trigger = createTrigger();
                refCounter = create(refCounters, trigger, key);
            }
            return refCounter;
        }

        /// <summary>
        /// Builds the typed action that writes into a property of target through its selector;
        /// valueConverter and bindingBehavior shape the incoming value before it is set.
        /// </summary>
        internal static ITriggerAction CreateTriggerAction<TTarget, TValue>(TTarget target, Expression<Func<TTarget, TValue>> selectorExpression, Func<object, TValue> valueConverter = null, IBindingConvertBehavior bindingBehavior = null)
        {
            return new TriggerAction<TTarget, TValue>(target, selectorExpression, valueConverter, bindingBehavior);
        }

        /// <summary>
        /// The command object is fetched from target through the selector; a null command yields an
        /// action whose CanExecute is always false.
        /// </summary>
        internal static ITriggerAction CreateTriggerAction<TTarget, T>(TTarget target, Expression<Action<T>> commandSelector)
        {
            var command = CommandHelper.GetCommandProperty(commandSelector, target);
            return CreateTriggerAction(command);
        }

        internal static ITriggerAction CreateTriggerAction<TTarget>(TTarget target, Expression<Action> commandSelector)
        {
            var command = CommandHelper.GetCommandProperty(commandSelector, target);
            return CreateTriggerAction(command);
        }

        /// <summary>
        /// Any object with public Execute(object) and optionally CanExecute(object) methods works;
        /// see CommandTriggerAction.
        /// </summary>
        internal static ITriggerAction CreateTriggerAction(object command)
        {
            return new CommandTriggerAction(command);
        }

        internal static ITriggerAction CreateTriggerAction<TValue>(Action<TValue> action)
        {
            return new DelegateTriggerAction<TValue>(action);
        }

        /// <summary>
        /// The parent link lets the callback refuse to run while parentAction is executing.
        /// </summary>
        internal static ITriggerAction CreateCallbackTriggerAction<TValue>(Action<TValue> action, ITriggerAction parentAction)
        {
            return new CallbackTriggerAction<TValue>(action, parentAction);
        }

        /// <summary>
        /// Central guard used when a trigger is fired manually: Execute runs only if CanExecute
        /// accepts the value.
        /// </summary>
        internal static void Execute(ITriggerAction action, object value)
        {
            if (action.CanExecute(value))
                action.Execute(value);
        }

        /// <summary>
        /// Resolves a dotted path once at construction, builds the inner binding on the owner of
        /// the last segment, and installs a trigger on every intermediate object so replacing any
        /// link re-points the inner binding.
        /// </summary>
        private sealed class SourceChangeTracker : IDisposable, ITargetAwareImpl, IPropertyBinding
        {
            /// <summary>
            /// Registered on one intermediate property. path holds the rest of the path after that
            /// property and sourceType is that property's type, so a new value of the property can
            /// be walked to the new owner of the final segment.
            /// </summary>
            internal sealed class SourceChangeAction : ITriggerAction
            {
                private readonly string path;
                private readonly Type sourceType;
                internal readonly ISourceChangeAware bindingEx;
                private int executing;

                public SourceChangeAction(string path, Type sourceType, ISourceChangeAware binding)
                {
                    this.path = path;
                    this.sourceType = sourceType;
                    this.bindingEx = binding;
                }

                bool ITriggerAction.CanExecute(object value)
                {
                    // Null values are not filtered here; a cleared link is still passed to
                    // GetSource and on to the binding.
                    return bindingEx != null;
                }

                void ITriggerAction.Execute(object value)
                {
                    // The count is what IsExecuting reports while the binding is being re-pointed.
                    ++executing;
                    bindingEx.SourceChanged(NestedPropertiesHelper.GetSource(path, value, sourceType));
                    --executing;
                }

                bool ITriggerAction.IsExecuting
                {
                    get { return executing > 0; }
                }
            }

            /// <summary>
            /// The inner binding that all IPropertyBinding members forward to.
            /// </summary>
            private IPropertyBinding bindingCore;
            /// <summary>
            /// Holds the trigger tokens for the intermediate links so disposing the tracker removes
            /// them together.
            /// </summary>
            private DisposableObjectsContainer container;
            /// <summary>
            /// Optional callback that receives the resolved final property;
            /// MultiSourceChangeTracker uses it to record each path's property type.
            /// </summary>
            private Action<PropertyDescriptor> onProperty;

            public SourceChangeTracker(string path, object source, Type sourceType, Func<object, Type, PropertyDescriptor, IPropertyBinding> createBinding)
                : this(path, source, sourceType, null, createBinding)
            {
            }


            /// <summary>
            /// onProperty is set before CreateBinding because CreateBinding invokes it. The binding
            /// is built before tracking so the SourceChangeActions can hold it; a binding that is
            /// not ISourceChangeAware gets no tracking at all.
            /// </summary>
            public SourceChangeTracker(string path, object source, Type sourceType, Action<PropertyDescriptor> onProperty, Func<object, Type, PropertyDescriptor, IPropertyBinding> createBinding)
            {
                container = new DisposableObjectsContainer();
                this.onProperty = onProperty;

                bindingCore = CreateBinding(path, source, sourceType, createBinding);
                TrackSourceChanges(bindingCore as ISourceChangeAware, path, source, sourceType);
            }

            /// <summary>
            /// The inner binding is disposed before the intermediate trigger tokens.
            /// </summary>
            void IDisposable.Dispose()
            {
                DisposeHelper.Dispose(ref bindingCore);
                DisposeHelper.Dispose(ref container);
                GC.SuppressFinalize(this);
            }

            bool IPropertyBinding.IsOneWay
            {
                get { return bindingCore.IsOneWay; }
            }

            bool IPropertyBinding.IsTwoWay
            {
                get { return bindingCore.IsTwoWay; }
            }

            void IPropertyBinding.UpdateTarget()
            {
                bindingCore.UpdateTarget();
            }

            void IPropertyBinding.UpdateSource()
            {
                bindingCore.UpdateSource();
            }

            private IPropertyBinding CreateBinding(string path, object source, Type sourceType, Func<object, Type, PropertyDescriptor, IPropertyBinding> createBinding)
            {
                // source and sourceType are passed by ref and come back as the owner of the last
                // segment and its type.
                var property = NestedPropertiesHelper.GetProperty(path, ref source, ref sourceType);
                if (property != null && onProperty != null)
                    onProperty(property);
                return createBinding(source, sourceType, property);
            }

            object ITargetAwareImpl.Target
            {
                get { return (bindingCore as ITargetAwareImpl)?.Target; }
            }

            /// <summary>
            /// Each pass takes the leading segment off path, installs a trigger on the current
            /// object for that property with an action that carries the remaining path, then steps
            /// source and sourceType to that property's current value and type. The loop ends when
            /// GetRootPath returns null or empty.
            /// </summary>
            private void TrackSourceChanges(ISourceChangeAware binding, string path, object source, Type sourceType)
            {
                if (binding == null)
                    return;

                for (; ; )
                {
                    var propertyName = NestedPropertiesHelper.GetRootPath(ref path);
                    if (string.IsNullOrEmpty(propertyName))
                        break;

                    // TypeDescriptor is used rather than reflection so properties supplied by
                    // custom type descriptors are found too.
                    var property = TypeDescriptor.GetProperties(sourceType)[propertyName];
                    if (property != null)
                    {
                        var propertySelector = ExpressionHelper.Accessor<object>(sourceType, property.Name);
                        var triggerAction = new SourceChangeAction(path, property.PropertyType, binding);
                        // A null token means the link cannot report changes and is left unwatched.
                        var token = SetTrigger(source, sourceType, propertySelector, triggerAction);
                        if (token != null)
                            container.Register(token);

                        source = property.GetValue(source);
                        sourceType = property.PropertyType;
                    }
                }
            }

            /// <summary>
            /// Prefers the INotifyPropertyChanged event of the live object, then a public instance
            /// change event declared for the property on sourceType. If neither exists it returns
            /// null and no trigger is installed.
            /// </summary>
            private static IDisposable SetTrigger(object source, Type sourceType, Expression<Func<object, object>> propertySelector, ITriggerAction triggerAction)
            {
                var propertyName = ExpressionHelper.GetPropertyName(propertySelector);
                if (source is INotifyPropertyChanged)
                    return BindingHelper.SetNPCTriggerCore(source, propertySelector, triggerAction);
                if (MemberInfoHelper.HasChangedEvent(sourceType, propertyName, BindingFlags.Instance | BindingFlags.Public))
                    return BindingHelper.SetCLRTriggerCore(source, propertySelector, triggerAction);
                return null;
            }
        }

        /// <summary>
        /// Combines several paths into one target value. Each path gets its own SourceChangeTracker
        /// and Binding, and all of them share one values cache whose slots hold the latest source
        /// value per path.
        /// </summary>
        private sealed class MultiSourceChangeTracker<TValue> : IPropertyBinding, IDisposable
        {
            /// <summary>
            /// values has one slot per path, in path order; a slot stays null until its path first
            /// delivers a value.
            /// </summary>
            private abstract class ValuesCacheBase
            {
                protected readonly object[] values;
                public abstract TValue Convert(int index, object srcValue);
                public abstract object ConvertBack(int index, object value);

                public ValuesCacheBase(int length)
                {
                    this.values = new object[length];
                }

                /// <summary>
                /// Drops the cached source values so the cache keeps no references after Dispose.
                /// </summary>
                public void CleanUp()
                {
                    for (int n = 0; n < values.Length; ++n)
                        values[n] = null;
                }
            }

            private sealed class ValuesCache : ValuesCacheBase
            {
                private readonly Func<object[], TValue> convert;
                private readonly Func<object, object[]> convertBack;

                public ValuesCache(int length, Func<object[], TValue> convert, Func<object, object[]> convertBack)
                    : base(length)
                {
                    this.convert = convert;
                    this.convertBack = convertBack;
                }

                /// <summary>
                /// Stores the new value in its slot, then converts the whole array. Example with
                /// two paths: slot 0 holds 3 and path 1 delivers 7, so convert receives {3, 7}.
                /// During construction path 0 converts first and sees {value, null}.
                /// </summary>
                public sealed override TValue Convert(int index, object srcValue)
                {
                    values[index] = srcValue;
                    return convert(values);
                }

                /// <summary>
                /// Without convertBack the cached value of this slot is written back unchanged.
                /// Otherwise the target value is split into source values and copied over the cache
                /// up to the shorter length. If convertBack returns one element for two paths, only
                /// slot 0 changes and slot 1 keeps its old value.
                /// </summary>
                public sealed override object ConvertBack(int index, object value)
                {
                    if (convertBack == null)
                        return values[index];

                    var srcValues = convertBack(value);
                    Array.Copy(srcValues, values, Math.Min(srcValues.Length, values.Length));
                    return values[index];
                }
            }

            /// <summary>
            /// targetType is set to typeof(TValue). targetTypes is filled per path as each path
            /// resolves its final property; a path that did not resolve leaves a null entry.
            /// </summary>
            private sealed class ValuesAndTypesCache : ValuesCacheBase
            {
                private readonly Func<object[], Type, object> convert;
                private readonly Func<object, Type[], object[]> convertBack;
                internal Type targetType;
                internal Type[] targetTypes;

                public ValuesAndTypesCache(int length, Func<object[], Type, object> convert, Func<object, Type[], object[]> convertBack)
                    : base(length)
                {
                    this.convert = convert;
                    this.convertBack = convertBack;
                }

                public sealed override TValue Convert(int index, object srcValue)
                {
                    values[index] = srcValue;
                    // The untyped converter result is cast to TValue, so it must return a TValue
                    // or null for a reference type.
                    return (TValue)convert(values, targetType);
                }

                public sealed override object ConvertBack(int index, object value)
                {
                    if (convertBack == null)
                        return values[index];

                    var srcValues = convertBack(value, targetTypes);
                    Array.Copy(srcValues, values, Math.Min(srcValues.Length, values.Length));
                    return values[index];
                }
            }

            /// <summary>
            /// Thrown by both tracker constructors when no converter is supplied; the message lists
            /// the paths and the name of TValue.
            /// </summary>
            private sealed class NoDefaultConversionExistsException : ArgumentException
            {
                private const string messageFormat = "Unable to bind the [{0}] because no default conversion into {1} exists for corresponding values set.";

                public NoDefaultConversionExistsException(string[] paths)
                    : base(string.Format(messageFormat, string.Join(", ", paths), typeof(TValue).Name))
                { }
            }

            private readonly ValuesCacheBase valuesCache;
            private readonly IPropertyBinding[] bindings;

            public MultiSourceChangeTracker(string[] paths, object source, Type sourceType, Func<object[], TValue> converter, Func<object, object[]> backConverter, Func<object, Type, PropertyDescriptor, Func<object, TValue>, Func<object, object>, IPropertyBinding> createBinding)
            {
                // Checked before any binding is created, so a failed construction leaves no
                // triggers behind.
                if (converter == null)
                    throw new NoDefaultConversionExistsException(paths);

                bindings = new IPropertyBinding[paths.Length];
                valuesCache = new ValuesCache(paths.Length, converter, backConverter);
                for (int n = 0; n < paths.Length; ++n)
                {
                    // Taken inside the loop body so each path's binding gets converters bound to
                    // its own index.
                    var convertElement = GetConvertElement(n);
                    var convertFromElement = GetConvertFromElement(n);
                    bindings[n] = new SourceChangeTracker(paths[n], source, sourceType, (src, srcType, property) =>
                            createBinding(src, srcType, property, convertElement, convertFromElement));
                }
            }

            public MultiSourceChangeTracker(string[] paths, object source, Type sourceType, Func<object[], Type, object> converter, Func<object, Type[], object[]> backConverter,
                                             Func<object, Type, PropertyDescriptor, Func<object, TValue>, Func<object, object>, IPropertyBinding> createBinding)
            {
                if (converter == null)
                    throw new NoDefaultConversionExistsException(paths);

                bindings = new IPropertyBinding[paths.Length];
                // The local is typed ValuesAndTypesCache so its type fields can be set and
                // captured by the lambda; the field is typed ValuesCacheBase.
                var valuesCache = new ValuesAndTypesCache(paths.Length, converter, backConverter);
                this.valuesCache = valuesCache;
                valuesCache.targetType = typeof(TValue);
                valuesCache.targetTypes = new Type[paths.Length];
                for (int n = 0; n < paths.Length; ++n)
                {
                    var convertElement = GetConvertElement(n);
                    var convertFromElement = GetConvertFromElement(n);
                    // The onProperty lambda captures the shared loop variable n, but the tracker
                    // invokes it synchronously inside its constructor, so it sees the current
                    // index.
                    bindings[n] = new SourceChangeTracker(paths[n], source, sourceType, property => valuesCache.targetTypes[n] = property.PropertyType, (src, srcType, property) =>
                            createBinding(src, srcType, property, convertElement, convertFromElement));
                }
            }

            public void Dispose()
            {
                // Disposing each path's tracker removes its triggers; the cache is cleared
                // afterwards.
                for (int n = 0; n < bindings.Length; ++n)
                    bindings[n].Dispose();

                valuesCache.CleanUp();
                GC.SuppressFinalize(this);
            }

            bool IPropertyBinding.IsOneWay
            {
                // Reports one-way or two-way only when every path binding agrees; a mix makes both
                // properties false.
                get { return Array.TrueForAll(bindings, b => b.IsOneWay); }
            }

            bool IPropertyBinding.IsTwoWay
            {
                get { return Array.TrueForAll(bindings, b => b.IsTwoWay); }
            }

            void IPropertyBinding.UpdateTarget()
            {
                // Each path re-pushes its value, so convert runs once per path, and the last call
                // sees all current values.
                Array.ForEach(bindings, b => b.UpdateTarget());
            }

            void IPropertyBinding.UpdateSource()
            {
                Array.ForEach(bindings, b => b.UpdateSource());
            }

            /// <summary>
            /// The index is a parameter of a separate method, so each returned delegate has its own
            /// copy.
            /// </summary>
            private Func<object, TValue> GetConvertElement(int i)
            {
                return srcValue => valuesCache.Convert(i, srcValue);
            }

            private Func<object, object> GetConvertFromElement(int i)
            {
                return value => valuesCache.ConvertBack(i, value);
            }
        }

        /// <summary>
        /// Event-to-property binding where the target object is found through a path and can be
        /// replaced later. Setup waits until a non-null target is known, and then subscribes to the
        /// source event and writes into the target property.
        /// </summary>
        private sealed class PCEBindingOneWay<TSourceEventArgs, TValue> : IPropertyBinding, IDisposable, ITargetAwareImpl, ISourceChangeAwareImpl, ISourceChangeAware
            where TSourceEventArgs : EventArgs
        {
            private ITriggerAction updateTarget;
            private IDisposable sourceTriggerToken;
            private readonly string propertyName;
            private Action<object> initializationRoutine;

            /// <summary>
            /// With a null eventArgsConverter nothing is set up and IsOneWay stays false. The
            /// routine clears itself after running, so it runs at most once; it looks up the target
            /// property by name on targetType, subscribes the action to the event and runs
            /// ExecuteActions once straight away.
            /// </summary>
            public PCEBindingOneWay(object source, string sourceEventName, Func<TSourceEventArgs, TValue> eventArgsConverter, object target, Type targetType, string targetPropertyName)
            {
                this.propertyName = targetPropertyName;
                if (eventArgsConverter != null)
                {
                    initializationRoutine = tgt =>
                    {
                        var targetProperty = targetType.GetProperty(targetPropertyName);

                        updateTarget = new TriggerAction(tgt, targetType, targetProperty, null);
                        sourceTriggerToken = BindingHelper.SetPCETriggerCore(source, sourceEventName, eventArgsConverter, updateTarget);
                        UpdateTargetCore();

                        initializationRoutine = null;
                    };
                    EnsureTargetTriggerInitialized(target);
                }
            }

            /// <summary>
            /// Called from the constructor and from SourceChanged, so a target that was null at
            /// construction is initialized when the first real one arrives.
            /// </summary>
            private void EnsureTargetTriggerInitialized(object target)
            {
                if (target != null && initializationRoutine != null)
                    initializationRoutine(target);
            }

            bool IPropertyBinding.IsOneWay
            {
                // True once the event subscription exists, which requires a converter and a
                // non-null target.
                get { return sourceTriggerToken != null; }
            }

            bool IPropertyBinding.IsTwoWay
            {
                get { return false; }
            }

            object ITargetAwareImpl.Target
            {
                get { return (updateTarget as ITargetAwareImpl)?.Target; }
            }

            /// <summary>
            /// The tracked path here runs over the target, so the "source" passed in is the new
            /// target object. It initializes on the first non-null object, then re-points the
            /// existing action's weak reference.
            /// </summary>
            void ISourceChangeAware.SourceChanged(object target)
            {
                EnsureTargetTriggerInitialized(target);

                if (updateTarget != null)
                    ((TriggerAction)updateTarget).ChangeTarget(target);
            }

            void IPropertyBinding.UpdateTarget()
            {
                UpdateTargetCore();
            }

            void IPropertyBinding.UpdateSource()
            {
                // no source -> nothing to do
            }

            private void UpdateTargetCore()
            {
                // ExecuteActions does nothing while sourceTriggerToken is null, for example before
                // initialization.
                TriggerRefCounterBase.ExecuteActions(sourceTriggerToken, propertyName, updateTarget);
            }

            void IDisposable.Dispose()
            {
                DisposeHelper.Dispose(ref sourceTriggerToken);
            }

            /// <summary>
            /// Returning null keeps this binding out of IsSourceChangeAware and
            /// ForceSourceUpdating.
            /// </summary>
            TriggerRefCounterBase ISourceChangeAwareImpl.GetRefCounter()
            {
                return null;
            }

            IDisposable ISourceChangeAwareImpl.GetChangeContext()
            {
                return null;
            }
        }

        /// <summary>
        /// Event-to-property binding on a target known directly through its selector, so setup
        /// happens at once in the constructor with no deferred routine.
        /// </summary>
        private sealed class PCEBindingOneWay<TSourceEventArgs, TTarget, TValue> : IPropertyBinding, IDisposable, ITargetAwareImpl
            where TSourceEventArgs : EventArgs
            where TTarget : class
        {
            private ITriggerAction updateTarget;
            private IDisposable sourceTriggerToken;
            private readonly string propertyName;

            public PCEBindingOneWay(object source, string sourceEventName, Func<TSourceEventArgs, TValue> eventArgsConverter, 
                                    TTarget target, Expression<Func<TTarget, TValue>> selectorExpression)
            {
                // The target property name is kept for ExecuteActions; the event trigger ignores
                // it.
                this.propertyName = ExpressionHelper.GetBindingPropertyName(selectorExpression);
                if (eventArgsConverter != null)
                {
                    updateTarget = BindingHelper.CreateTriggerAction(target, selectorExpression);
                    sourceTriggerToken = BindingHelper.SetPCETriggerCore(source, sourceEventName, eventArgsConverter, updateTarget);
                    UpdateTargetCore();
                }
            }

            bool IPropertyBinding.IsOneWay
            {
                get { return sourceTriggerToken != null; }
            }

            bool IPropertyBinding.IsTwoWay
            {
                get { return false; }
            }

            void IPropertyBinding.UpdateTarget()
            {
                UpdateTargetCore();
            }

            void IPropertyBinding.UpdateSource()
            {
                // no source -> nothing to do
            }

            object ITargetAwareImpl.Target
            {
                get { return (updateTarget as ITargetAwareImpl)?.Target; }
            }

            private void UpdateTargetCore()
            {
                TriggerRefCounterBase.ExecuteActions(sourceTriggerToken, propertyName, updateTarget);
            }

            void IDisposable.Dispose()
            {
                DisposeHelper.Dispose(ref sourceTriggerToken);
            }
        }

        /// <summary>
        /// Two-way binding whose target is reached through a path. Values flow from the source
        /// event into the target property, and, when updateSourceAction is given and the target can
        /// report changes, from the target property back through updateSourceAction.
        /// </summary>
        private sealed class PCEBindingTwoWay<TSourceEventArgs, TSource, TValue> : IPropertyBinding, IDisposable, ITargetAwareImpl, ISourceChangeAwareImpl, ISourceChangeAware
            where TSourceEventArgs : EventArgs
        {
            private ITriggerAction updateTarget;
            private ITriggerAction updateSource;
            private IDisposable sourceTriggerToken;
            private IDisposable targetTriggerToken;
            private readonly string propertyName;
            private Action<object> initializationRoutine;

            public PCEBindingTwoWay(TSource source, string sourceEventName, Func<TSourceEventArgs, TValue> eventArgsConverter, object target, Type targetType, string targetPropertyName, Action<TSource, TValue> updateSourceAction)
            {
                this.propertyName = targetPropertyName;
                if (eventArgsConverter != null)
                {
                    initializationRoutine = tgt =>
                    {
                        var targetProperty = targetType.GetProperty(targetPropertyName);

                        // Looks up the target property by name on targetType, so it must be a
                        // public property of that type.
                        updateTarget = new TriggerAction(tgt, targetType, targetProperty, null);
                        sourceTriggerToken = BindingHelper.SetPCETriggerCore(source, sourceEventName, eventArgsConverter, updateTarget);
                        if (updateSourceAction != null)
                        {
                            // Write-back is wired only when the target type implements
                            // INotifyPropertyChanged or has a public change event for the
                            // property; otherwise the binding stays one-way.
                            if (typeof(INotifyPropertyChanged).IsAssignableFrom(targetType) || MemberInfoHelper.HasChangedEvent(targetType, propertyName, BindingFlags.Instance | BindingFlags.Public))
                            {
                                // updateTarget is the parent, so while the event is writing into
                                // the target, the resulting change notification does not call
                                // updateSourceAction again.
                                updateSource = BindingHelper.CreateCallbackTriggerAction<TValue>(value => updateSourceAction(source, value), updateTarget);
                                targetTriggerToken = SetTrigger(tgt, targetType, ExpressionHelper.Accessor<object>(targetType, targetProperty), updateSource);
                            }
                        }
                        // The initial sync pushes the target value to the source; with no target
                        // trigger the call does nothing.
                        UpdateSourceCore();

                        initializationRoutine = null;
                    };
                    EnsureTargetTriggerInitialized(target);
                }
            }

            private void EnsureTargetTriggerInitialized(object target)
            {
                if (target != null && initializationRoutine != null)
                    initializationRoutine(target);
            }

            /// <summary>
            /// Same choice as the tracker's SetTrigger, applied to the target: the live object's
            /// INotifyPropertyChanged first, then a declared change event, else null.
            /// </summary>
            private IDisposable SetTrigger(object target, Type targetType, Expression<Func<object, object>> propertySelector, ITriggerAction triggerAction)
            {
                var propertyName = ExpressionHelper.GetPropertyName(propertySelector);
                if (target is INotifyPropertyChanged)
                    return BindingHelper.SetNPCTriggerCore(target, propertySelector, triggerAction);
                if (MemberInfoHelper.HasChangedEvent(targetType, propertyName, BindingFlags.Instance | BindingFlags.Public))
                    return BindingHelper.SetCLRTriggerCore(target, propertySelector, triggerAction);
                return null;
            }

            bool IPropertyBinding.IsOneWay
            {
                // One-way and two-way are read from which subscriptions exist: the event alone, or
                // the event plus a target trigger.
                get { return sourceTriggerToken != null && targetTriggerToken == null; }
            }

            bool IPropertyBinding.IsTwoWay
            {
                get { return sourceTriggerToken != null && targetTriggerToken != null; }
            }

            object ITargetAwareImpl.Target
            {
                get { return (updateTarget as ITargetAwareImpl)?.Target; }
            }

            /// <summary>
            /// Initializes on the first non-null target and re-points the write action. Update
            /// moves the target trigger to the new object and returns true when it differs or
            /// updating is forced. In that case the new target's value is pushed to the source.
            /// </summary>
            void ISourceChangeAware.SourceChanged(object target)
            {
                EnsureTargetTriggerInitialized(target);

                if (updateTarget != null)
                    ((TriggerAction)updateTarget).ChangeTarget(target);

                var refCounter = TriggerRefCounterBase.FromToken(targetTriggerToken);
                if (refCounter != null && refCounter.Update(target))
                    refCounter.ExecuteActions(propertyName, updateSource);
            }

            TriggerRefCounterBase ISourceChangeAwareImpl.GetRefCounter()
            {
                // Exposes the target trigger's counter so ForceSourceUpdating can force the next
                // Update to count as a change.
                return TriggerRefCounterBase.FromToken(targetTriggerToken);
            }

            IDisposable ISourceChangeAwareImpl.GetChangeContext()
            {
                return null;
            }

            void IPropertyBinding.UpdateTarget()
            {
                UpdateTargetCore();
            }

            void IPropertyBinding.UpdateSource()
            {
                UpdateSourceCore();
            }

            private void UpdateTargetCore()
            {
                TriggerRefCounterBase.ExecuteActions(sourceTriggerToken, propertyName, updateTarget);
            }

            private void UpdateSourceCore()
            {
                TriggerRefCounterBase.ExecuteActions(targetTriggerToken, propertyName, updateSource);
            }

            void IDisposable.Dispose()
            {
                DisposeHelper.Dispose(ref sourceTriggerToken);
                DisposeHelper.Dispose(ref targetTriggerToken);
            }
        }

        /// <summary>
        /// Two-way event binding on a directly given target, set up eagerly in the constructor.
        /// </summary>
        private sealed class PCEBindingTwoWay<TSourceEventArgs, TSource, TTarget, TValue> : IPropertyBinding, IDisposable, ITargetAwareImpl, ISourceChangeAwareImpl, ISourceChangeAware
            where TSourceEventArgs : EventArgs
            where TTarget : class
        {
            private ITriggerAction updateTarget;
            private ITriggerAction updateSource;
            private IDisposable sourceTriggerToken;
            private IDisposable targetTriggerToken;
            private readonly string propertyName;

            public PCEBindingTwoWay(TSource source, string sourceEventName, Func<TSourceEventArgs, TValue> eventArgsConverter, 
                                    TTarget target, Expression<Func<TTarget, TValue>> selectorExpression, Action<TSource, TValue> updateSourceAction)
            {
                this.propertyName = ExpressionHelper.GetBindingPropertyName(selectorExpression);
                if (eventArgsConverter != null)
                {
                    updateTarget = BindingHelper.CreateTriggerAction(target, selectorExpression);
                    sourceTriggerToken = BindingHelper.SetPCETriggerCore(source, sourceEventName, eventArgsConverter, updateTarget);
                    if (updateSourceAction != null)
                    {
                        // The runtime type of target is checked, not TTarget, so target must be
                        // non-null when updateSourceAction is given.
                        var actualTargetType = target.GetType();
                        if (typeof(INotifyPropertyChanged).IsAssignableFrom(actualTargetType) || MemberInfoHelper.HasChangedEvent(actualTargetType, propertyName, BindingFlags.Instance | BindingFlags.Public))
                        {
                            updateSource = BindingHelper.CreateCallbackTriggerAction<TValue>(value => updateSourceAction(source, value), updateTarget);
                            // Rebuilds a plain accessor for the selected member on TTarget to
                            // register the target trigger.
                            var propertySelector = ExpressionHelper.Accessor<TTarget>(typeof(TTarget), ExpressionHelper.GetMember(selectorExpression));
                            targetTriggerToken = BindingHelper.SetTrigger(target, propertySelector, updateSource, false);
                        }
                    }
                    // Pushes the current target value to the source once; nothing happens when no
                    // target trigger was created.
                    UpdateSourceCore();
                }
            }

            bool IPropertyBinding.IsOneWay
            {
                get { return sourceTriggerToken != null && targetTriggerToken == null; }
            }

            bool IPropertyBinding.IsTwoWay
            {
                get { return sourceTriggerToken != null && targetTriggerToken != null; }
            }

            object ITargetAwareImpl.Target
            {
                get { return (updateTarget as ITargetAwareImpl)?.Target; }
            }

            /// <summary>
            /// No deferred initialization here, so only the write action and the target trigger are
            /// re-pointed. The action is cast to the generic TriggerAction type that
            /// CreateTriggerAction built.
            /// </summary>
            void ISourceChangeAware.SourceChanged(object target)
            {
                if (updateTarget != null)
                    ((TriggerAction<TTarget, TValue>)updateTarget).ChangeTarget(target);

                var refCounter = TriggerRefCounterBase.FromToken(targetTriggerToken);
                if (refCounter != null && refCounter.Update(target))
                    refCounter.ExecuteActions(propertyName, updateSource);
            }

            TriggerRefCounterBase ISourceChangeAwareImpl.GetRefCounter()
            {
                return TriggerRefCounterBase.FromToken(targetTriggerToken);
            }

            IDisposable ISourceChangeAwareImpl.GetChangeContext()
            {
                return null;
            }

            void IPropertyBinding.UpdateTarget()
            {
                UpdateTargetCore();
            }

            void IPropertyBinding.UpdateSource()
            {
                UpdateSourceCore();
            }

            private void UpdateTargetCore()
            {
                TriggerRefCounterBase.ExecuteActions(sourceTriggerToken, propertyName, updateTarget);
            }

            private void UpdateSourceCore()
            {
                TriggerRefCounterBase.ExecuteActions(targetTriggerToken, propertyName, updateSource);
            }

            void IDisposable.Dispose()
            {
                DisposeHelper.Dispose(ref sourceTriggerToken);
                DisposeHelper.Dispose(ref targetTriggerToken);
            }
        }

        /// <summary>
        /// Binds one source property to one target property. The forward action writes converted
        /// source values into the target. The backward action, created only when the target can
        /// report changes, writes target values back into the source. Initialization waits for a
        /// non-null source.
        /// </summary>
        private sealed class Binding<TTarget, TValue> : IDisposable, ITargetAwareImpl, IPropertyBinding, ISourceChangeAwareImpl, ISourceChangeAware where TTarget : class
        {
            /// <summary>
            /// Hands binding details to the shared behavior machinery. Its own event accessors do
            /// nothing; the handlers and event target are read from the owner when it implements
            /// IBindingEventsProvider.
            /// </summary>
            private sealed class PropertyBindingBehavior : BindingBehaviorBase
            {
                private readonly string propertyName;
                private readonly string targetPropertyName;
                private readonly bool canValidate;

                public PropertyBindingBehavior(string propertyName, string targetPropertyName, IBindingConvertBehavior ownerBehavior, bool canValidate)
                    : base(ownerBehavior)
                {
                    this.propertyName = propertyName;
                    this.targetPropertyName = targetPropertyName;
                    this.canValidate = canValidate;
                }

                protected sealed override bool CanValidate
                {
                    // Set to true only for the backward direction, so validation applies to values
                    // written into the source.
                    get { return canValidate; }
                }

                public override event BindingConvertEventHandler Convert
                { add { } remove { } }

                public override event BindingValidatingEventHandler Validating
                { add { } remove { } }

                public override event BindingErrorEventHandler Error
                { add { } remove { } }

                public override DefaultBoolean ThrowOnError
                {
                    // Defers to the owner when it implements IBindingBehavior and otherwise uses
                    // the base value; the setter is ignored.
                    get { return (owner as IBindingBehavior)?.ThrowOnError ?? base.ThrowOnError; }
                    set { }
                }

                protected override string GetPropertyName()
                {
                    return propertyName;
                }

                protected override string GetTargetPropertyName()
                {
                    return targetPropertyName;
                }

                protected override object GetTarget()
                {
                    return (owner as IBindingEventsProvider)?.GetEventTarget();
                }

                protected override BindingConvertEventHandler GetConvertHandler()
                {
                    return (owner as IBindingEventsProvider)?.GetConvertHandler();
                }

                protected override BindingValidatingEventHandler GetValidatingHandler()
                {
                    return (owner as IBindingEventsProvider)?.GetValidatingHandler();
                }

                protected override BindingErrorEventHandler GetErrorHandler()
                {
                    return (owner as IBindingEventsProvider)?.GetErrorHandler();
                }
            }

            /// <summary>
            /// Held once per closed generic type and used by the default converter selection.
            /// </summary>
            private static readonly Type valueType = typeof(TValue);
            private readonly string sourcePropertyName;
            private readonly string targetPropertyName;
            private IDisposable sourceTriggerToken;
            private IDisposable targetTriggerToken;
            private ITriggerAction updateTarget;
            private ITriggerAction updateSource;
            private Action<object> initializationRoutine;

            public Binding(object source, Type sourceType, PropertyDescriptor property, 
                           TTarget target, Expression<Func<TTarget, TValue>> selectorExpression, 
                           Func<object, TValue> convert = null, Func<object, object> convertBack = null, 
                           IBindingConvertBehavior converterBehavior = null, bool updateFromSource = false)
            {
                // Null when the path did not resolve to a property; the bound object itself is
                // then used as the value.
                sourcePropertyName = property?.Name;
                targetPropertyName = ExpressionHelper.GetBindingPropertyName(selectorExpression);
                // The forward direction runs without validation.
                var forwardConvertBehavior = new PropertyBindingBehavior(sourcePropertyName, targetPropertyName, converterBehavior, false);
                updateTarget = BindingHelper.CreateTriggerAction(target, selectorExpression, convert, forwardConvertBehavior);
                // The descriptor's name is re-read through reflection; if sourceType has no such
                // public property the binding takes the branch that assigns the object itself.
                var sourceProperty = property != null ? sourceType.GetProperty(property.Name) : null;
                if (sourceProperty != null)
                {
                    // Runs once, on the first non-null source. It subscribes to the source
                    // property through the NPC trigger core, then wires write-back when the
                    // runtime target type can report changes for the target property.
                    initializationRoutine = src =>
                    {
                        var sourceTypeSelector = ExpressionHelper.Accessor<object>(sourceType, sourceProperty);
                        sourceTriggerToken = BindingHelper.SetNPCTriggerCore(src, sourceTypeSelector, updateTarget);
                        var actualTargetType = target.GetType();
                        if (typeof(INotifyPropertyChanged).IsAssignableFrom(actualTargetType) || MemberInfoHelper.HasChangedEvent(actualTargetType, targetPropertyName, BindingFlags.Instance | BindingFlags.Public))
                        {
                            var backwardConvertBehavior = new PropertyBindingBehavior(targetPropertyName, sourcePropertyName, converterBehavior, true);
                            // updateTarget is the parent, so while a source change is being
                            // written into the target, the target's own change notification is not
                            // written back into the source.
                            updateSource = new TriggerAction(src, sourceType, sourceProperty, updateTarget, convertBack, backwardConvertBehavior);
                            var propertySelector = ExpressionHelper.Accessor<TTarget>(typeof(TTarget), ExpressionHelper.GetMember(selectorExpression));
                            targetTriggerToken = BindingHelper.SetTrigger(target, propertySelector, updateSource, false);
                        }
                        // The first sync goes one way only: target into source for
                        // SetSourceBinding, source into target otherwise.
                        if (updateFromSource)
                            UpdateSourceCore();
                        else
                            UpdateTargetCore();

                        initializationRoutine = null;
                    };
                }
                else
                {
                    // With no resolved property the source object itself is the value and is
                    // assigned once when it first becomes non-null; no trigger is installed.
                    initializationRoutine = src =>
                    {
                        if (updateTarget.CanExecute(src))
                            updateTarget.Execute(src);
                        initializationRoutine = null;
                    };
                }
                // With a null source nothing happens now; SourceChanged runs the routine when the
                // path later yields an object.
                EnsureSourceTriggerInitialized(source);
            }

            private void EnsureSourceTriggerInitialized(object source)
            {
                if (source != null && initializationRoutine != null)
                    initializationRoutine(source);
            }

            /// <summary>
            /// Uses the property's type, or sourceType when there is no property, as the input type
            /// for the default converter.
            /// </summary>
            internal static Func<object, TValue> GetConverter(PropertyDescriptor property, Type sourceType, string formatString = null)
            {
                return GetDefaultConverter(property != null ? property.PropertyType : sourceType, GetGetFormatString(property, formatString));
            }

            /// <summary>
            /// Precedence: an explicit non-empty format, then the property's DataFormatString
            /// annotation, else null for plain ToString.
            /// </summary>
            private static Func<string> GetGetFormatString(PropertyDescriptor property, string formatString)
            {
                if (!string.IsNullOrEmpty(formatString))
                    return () => formatString;

                if (property != null)
                {
                    var attrs = new AnnotationAttributes(property);
                    var dataFormatString = AnnotationAttributes.GetDataFormatString(attrs);
                    if (!string.IsNullOrEmpty(dataFormatString))
                        return () => dataFormatString;
                }
                return null;
            }

            internal static Func<object, object> GetBackConverter(PropertyDescriptor property, Type sourceType)
            {
                return GetDefaultBackConverter(property != null ? property.PropertyType : sourceType);
            }

            /// <summary>
            /// A null incoming value becomes default(TSourceValue), so for an int source null is
            /// passed to convert as 0.
            /// </summary>
            internal static Func<object, TValue> GetConverter<TSourceValue>(Func<TSourceValue, TValue> convert)
            {
                if (convert == null)
                    return GetDefaultConverter(typeof(TSourceValue));
                return srcVal => convert(srcVal != null ? (TSourceValue)srcVal : default(TSourceValue));
            }

            /// <summary>
            /// A null target value becomes default(TValue) before convertBack is called.
            /// </summary>
            internal static Func<object, object> GetBackConverter<TSourceValue>(Func<TValue, TSourceValue> convertBack)
            {
                if (convertBack == null)
                    return GetDefaultBackConverter(typeof(TSourceValue));
                return val => convertBack(val != null ? (TValue)val : default(TValue));
            }

            /// <summary>
            /// Tried in order: an assignable source type, which for string targets still goes
            /// through formatting; a nullable source whose underlying type is TValue, where null
            /// becomes default so int? null gives 0; any source into string through ToString or the
            /// format; Convert.ChangeType into an IConvertible TValue, so int 5 into double gives
            /// 5.0. A null result leaves the target action accepting only values already of TValue.
            /// </summary>
            private static Func<object, TValue> GetDefaultConverter(Type sourceType, Func<string> getFormatString = null)
            {
                if (valueType.IsAssignableFrom(sourceType))
                {
                    if (valueType == typeof(string))
                        return GetDefaultToStringConverter(getFormatString);
                    return srcVal => (TValue)srcVal;
                }

                if (valueType == Nullable.GetUnderlyingType(sourceType))
                    return srcVal => srcVal != null ? (TValue)srcVal : default(TValue);

                if (valueType == typeof(string))
                    return GetDefaultToStringConverter(getFormatString);

                if (typeof(IConvertible).IsAssignableFrom(valueType))
                    return srcVal => (TValue)Convert.ChangeType(srcVal, valueType);

                return null;
            }

            /// <summary>
            /// The order matters. A direct assignment wins, then ToString for string sources, then
            /// the enum member named by a string value, then Convert.ChangeType. A null result
            /// means no back conversion.
            /// </summary>
            private static Func<object, object> GetDefaultBackConverter(Type sourceType)
            {
                if (sourceType.IsAssignableFrom(valueType))
                    return val => val;

                if (sourceType == typeof(string))
                    return val => val != null ? val.ToString() : null;

                // The name match is exact and case-sensitive.
                if (sourceType.IsEnum && valueType == typeof(string))
                    return val => Enum.Parse(sourceType, Enum.GetNames(sourceType).FirstOrDefault(s => s == (string)val));

                // Example: a string "12" written back to an int property goes through
                // Convert.ChangeType and becomes 12.
                if (typeof(IConvertible).IsAssignableFrom(sourceType))
                    return val => Convert.ChangeType(val, sourceType);

                return null;
            }

            private static Func<object, TValue> GetDefaultToStringConverter(Func<string> getFormatString)
            {
                // The format is read once, when the converter is built.
                var formatString = getFormatString?.Invoke();
                return srcVal => (TValue)(object)ConvertToString(srcVal, formatString);
            }

            private static object ConvertToString(object srcVal, string formatString)
            {
                if (srcVal == null)
                    return null;
                if (formatString == null)
                    return srcVal.ToString();
                // The format is a composite format, so "{0:N2}" turns 3.5 into "3.50" under a
                // culture that uses a period as the decimal separator.
                return string.Format(formatString, srcVal);
            }

            void IPropertyBinding.UpdateTarget()
            {
                UpdateTargetCore();
            }

            void IPropertyBinding.UpdateSource()
            {
                UpdateSourceCore();
            }

            bool IPropertyBinding.IsOneWay
            {
                get { return sourceTriggerToken != null && targetTriggerToken == null; }
            }

            bool IPropertyBinding.IsTwoWay
            {
                get { return sourceTriggerToken != null && targetTriggerToken != null; }
            }

            object ITargetAwareImpl.Target
            {
                get { return (updateTarget as ITargetAwareImpl)?.Target; }
            }

            /// <summary>
            /// Called when an intermediate object in the source path is replaced. It initializes if
            /// still pending and re-points the write-back action. It moves the source trigger to
            /// the new object and, if that counts as a change, pushes the new source value to the
            /// target.
            /// </summary>
            void ISourceChangeAware.SourceChanged(object source)
            {
                EnsureSourceTriggerInitialized(source);

                if (updateSource != null)
                    ((TriggerAction)updateSource).ChangeTarget(source);

                var refCounter = TriggerRefCounterBase.FromToken(sourceTriggerToken);
                if (refCounter != null && refCounter.Update(source))
                    refCounter.ExecuteActions(sourcePropertyName, updateTarget);
            }

            TriggerRefCounterBase ISourceChangeAwareImpl.GetRefCounter()
            {
                // The source trigger's counter is exposed so a forced update can re-push a value
                // even when the same source object is reassigned.
                return TriggerRefCounterBase.FromToken(sourceTriggerToken);
            }

            IDisposable ISourceChangeAwareImpl.GetChangeContext()
            {
                return null;
            }

            /// <summary>
            /// With no target trigger, for example a one-way binding, ExecuteActions does nothing.
            /// </summary>
            private void UpdateSourceCore()
            {
                TriggerRefCounterBase.ExecuteActions(targetTriggerToken, targetPropertyName, updateSource);
            }

            private void UpdateTargetCore()
            {
                TriggerRefCounterBase.ExecuteActions(sourceTriggerToken, sourcePropertyName, updateTarget);
            }

            void IDisposable.Dispose()
            {
                DisposeHelper.Dispose(ref sourceTriggerToken);
                DisposeHelper.Dispose(ref targetTriggerToken);
            }
        }

        /// <summary>
        /// One instance exists per source object and trigger key while referenced. It counts the
        /// tokens that use its trigger, enters itself in the triggers table on the first reference
        /// and removes itself on the last release.
        /// </summary>
        internal abstract class TriggerRefCounterBase : IDisposable
        {
            internal EventTriggerBase trigger;
            private IDictionary<object, TriggerRefCounterBase> refCounters;
            private int refCount;
            private object key;
            private int forceSourceUpdating;

            /// <summary>
            /// With a null trigger the counter keeps no dictionary, trigger or key.
            /// </summary>
            protected TriggerRefCounterBase(IDictionary<object, TriggerRefCounterBase> refCounters, EventTriggerBase trigger, object key)
            {
                if (trigger != null)
                {
                    this.refCounters = refCounters;
                    this.trigger = trigger;
                    this.key = key;
                }
            }

            void IDisposable.Dispose()
            {
                ReleaseCore();
            }

            /// <summary>
            /// Objects that are not counters get the action run directly with no forcing.
            /// </summary>
            internal static void ForceSourceUpdating(object triggerRefCounter, Action action)
            {
                var tgRefCounter = triggerRefCounter as TriggerRefCounterBase;
                if (tgRefCounter != null)
                    tgRefCounter.ForceSourceUpdatingCore(action);
                else
                    action();
            }

            private void ForceSourceUpdatingCore(Action action)
            {
                // The counter nests and is lowered in finally, so an exception in the action does
                // not leave updates forced.
                this.forceSourceUpdating++;
                try
                {
                    action();
                }
                finally
                {
                    this.forceSourceUpdating--;
                }
            }

            /// <summary>
            /// Moves the trigger to a new source and reports whether anything must be re-run.
            /// Assigning the same object again returns false unless inside ForceSourceUpdating.
            /// Without a trigger it always returns false.
            /// </summary>
            public bool Update(object source)
            {
                if (trigger == null)
                    return false;

                var oldSource = trigger.Source;
                trigger.Source = source;
                return !Equals(oldSource, source) || (forceSourceUpdating > 0);
            }

            protected void AddRefCore(object source)
            {
                // Only the first reference registers the counter and attaches its trigger; later
                // references only raise the count.
                if (refCount++ == 0)
                {
                    refCounters.Add(key, this);
                    if (trigger != null)
                        trigger.Source = source;
                }
            }

            private void ReleaseCore()
            {
                // The last release removes the counter from the table and detaches the trigger
                // from its source.
                if (--refCount == 0)
                {
                    refCounters.Remove(key);
                    if (trigger != null)
                        trigger.Source = null;
                }
            }

            /// <summary>
            /// The returned token remembers the action and parameters, so disposing it unregisters
            /// exactly this registration and releases one reference.
            /// </summary>
            public IDisposable AddRef(object source, ITriggerAction action, params object[] parameters)
            {
                AddRefCore(source);
                if (action != null)
                    RegisterAction(action, parameters);
                return CreateDisposableToken(action, parameters);
            }

            public void Release(ITriggerAction action, params object[] parameters)
            {
                if (action != null)
                    UnregisterAction(action, parameters);
            }

            public abstract void ExecuteActions(string propertyName, ITriggerAction action);

            protected object GetTrigger()
            {
                return trigger;
            }

            protected abstract void RegisterAction(ITriggerAction action, params object[] parameters);
            protected abstract void UnregisterAction(ITriggerAction action, params object[] parameters);

            protected virtual IDisposable CreateDisposableToken(ITriggerAction action, params object[] parameters)
            {
                return new TriggerRefCounterDisposableToken(this, action, parameters);
            }

            internal static INPCPropertyChangedTrigger GetNPCTrigger(IDisposable token)
            {
                return FromToken(token).trigger as INPCPropertyChangedTrigger;
            }

            internal static void ExecuteActions(IDisposable token, string propertyName, ITriggerAction action)
            {
                // A null token, meaning no trigger was installed, is ignored.
                if (token != null)
                    FromToken(token).ExecuteActions(propertyName, action);
            }

            internal static TriggerRefCounterBase FromToken(IDisposable token)
            {
                // Returns null for tokens not created by a counter.
                return (token as TriggerRefCounterDisposableToken)?.triggerRefCounter;
            }

            /// <summary>
            /// Returned by AddRef; disposing it undoes one AddRef.
            /// </summary>
            protected class TriggerRefCounterDisposableToken : IDisposable
            {
                internal TriggerRefCounterBase triggerRefCounter;
                private ITriggerAction action;
                private object[] parameters;

                public TriggerRefCounterDisposableToken(TriggerRefCounterBase triggerRefCounter, ITriggerAction action, params object[] parameters)
                {
                    this.triggerRefCounter = triggerRefCounter;
                    this.action = action;
                    this.parameters = GetParameters(parameters);
                }

                /// <summary>
                /// Unregisters the action, then hands the counter to DisposeHelper, whose Dispose
                /// of the counter runs ReleaseCore. The fields are cleared so a second Dispose
                /// skips Release.
                /// </summary>
                void IDisposable.Dispose()
                {
                    if (triggerRefCounter != null)
                        triggerRefCounter.Release(action, parameters);

                    DisposeHelper.Dispose(ref triggerRefCounter);
                    action = null;
                    parameters = null;
                    GC.SuppressFinalize(this);
                }

                /// <summary>
                /// Hook that lets a subclass store parameters in a different form for
                /// unregistering.
                /// </summary>
                protected virtual object[] GetParameters(object[] parameters)
                {
                    return parameters;
                }
            }
        }

        /// <summary>
        /// Counter for NPC and CLR triggers. Actions are registered with the selector expression
        /// and unregistered by property name.
        /// </summary>
        private sealed class NPCTriggerRefCounter : TriggerRefCounterBase
        {
            internal NPCTriggerRefCounter(IDictionary<object, TriggerRefCounterBase> refCounters, EventTriggerBase trigger, object key)
                : base(refCounters, trigger, key)
            {
            }

            protected sealed override void UnregisterAction(ITriggerAction action, params object[] parameters)
            {
                (GetTrigger() as INotifyPropertyChangedTrigger)?.Unregister((string)parameters[0], action);
            }

            protected sealed override void RegisterAction(ITriggerAction action, params object[] parameters)
            {
                (GetTrigger() as INotifyPropertyChangedTrigger)?.Register((Expression<Func<object, object>>)parameters[0], action);
            }

            /// <summary>
            /// Passes the property name so the trigger can run only the actions registered for that
            /// property.
            /// </summary>
            public sealed override void ExecuteActions(string propertyName, ITriggerAction action)
            {
                (GetTrigger() as INotifyPropertyChangedTrigger)?.Execute(propertyName, action);
            }

            protected sealed override IDisposable CreateDisposableToken(ITriggerAction action, params object[] parameters)
            {
                return new NPCTriggerRefCounterDisposableToken(this, action, parameters);
            }

            private sealed class NPCTriggerRefCounterDisposableToken : TriggerRefCounterDisposableToken
            {
                public NPCTriggerRefCounterDisposableToken(NPCTriggerRefCounter refCounter, ITriggerAction action, params object[] parameters)
                    : base(refCounter, action, parameters)
                {
                }

                /// <summary>
                /// The stored selector is reduced to its property name at token creation, which is
                /// the form UnregisterAction expects.
                /// </summary>
                protected sealed override object[] GetParameters(object[] parameters)
                {
                    return new object[] { ExpressionHelper.GetPropertyName((Expression<Func<object, object>>)parameters[0])};
                }
            }
        }

        /// <summary>
        /// Counter for event triggers; registration parameters and the property name are ignored
        /// because actions belong to the event as a whole.
        /// </summary>
        private sealed class PCETriggerRefCounter : TriggerRefCounterBase
        {
            internal PCETriggerRefCounter(IDictionary<object, TriggerRefCounterBase> refCounters, EventTriggerBase trigger, object key)
                : base(refCounters, trigger, key)
            {
            }

            protected override void UnregisterAction(ITriggerAction action, params object[] parameters)
            {
                (GetTrigger() as IPropertyChangedTrigger)?.Unregister(action);
            }

            protected override void RegisterAction(ITriggerAction action, params object[] parameters)
            {
                (GetTrigger() as IPropertyChangedTrigger)?.Register(action);
            }

            public override void ExecuteActions(string propertyName, ITriggerAction action)
            {
                (GetTrigger() as IPropertyChangedTrigger)?.Execute(action);
            }
        }

        /// <summary>
        /// Writes values into one property of a weakly held target through a compiled setter built
        /// from a member selector.
        /// </summary>
        private sealed class TriggerAction<TTarget, TValue> : ITriggerAction, ITargetAwareImpl
        {
            private sealed class ConvertBehavior
            {
                private readonly Func<object, TValue> convert;
                private readonly IBindingConvertBehavior convertBehavior;

                public ConvertBehavior(Func<object, TValue> convert, IBindingConvertBehavior convertBehavior)
                {
                    this.convert = convert;
                    this.convertBehavior = convertBehavior;
                }

                /// <summary>
                /// With a converter any value is accepted; without one a value must already be a
                /// TValue, and null only when TValue can hold null.
                /// </summary>
                public bool CanConvert(object value)
                {
                    if (convert != null)
                        return true;
                    if (value == null)
                        return NullableHelpers.CanAcceptNull(typeof(TValue));
                    return value is TValue;
                }

                public bool TryConvert(object value, ref TValue convertedValue)
                {
                    if (convertBehavior == null)
                    {
                        // Without a behavior the value is cast straight to TValue.
                        convertedValue = (TValue)value;
                        return true;
                    }

                    return convertBehavior.TryConvert(value, convert, out convertedValue, null);
                }
            }

            private WeakReference tRef;
            private readonly Action<TTarget, TValue> setValue;
            private readonly ConvertBehavior behavior;
            private int executing;

            public TriggerAction(TTarget target, Expression<Func<TTarget, TValue>> selectorExpression, Func<object, TValue> valueConverter, IBindingConvertBehavior bindingBehavior = null)
            {
                this.tRef = new WeakReference(target);
                this.behavior = new ConvertBehavior(valueConverter, bindingBehavior);
                // The selector body must be a plain property access, or the casts throw at
                // construction. A property without a public setter leaves setValue null, so
                // CanExecute is always false.
                var setMethodInfo = ((PropertyInfo)((MemberExpression)selectorExpression.Body).Member).GetSetMethod();
                if (setMethodInfo != null)
                {
                    var targetParameterExpr = Expression.Parameter(typeof(TTarget), "t");
                    var valueParameterExpr = Expression.Parameter(typeof(TValue), "value");
                    setValue = Expression.Lambda<Action<TTarget, TValue>>(Expression.Call(targetParameterExpr, setMethodInfo, valueParameterExpr), targetParameterExpr, valueParameterExpr).Compile();
                }
            }

            bool ITriggerAction.CanExecute(object value)
            {
                return setValue != null && behavior.CanConvert(value);
            }

            void ITriggerAction.Execute(object value)
            {
                // A collected target is skipped.
                var target = (TTarget)tRef.Target;
                if (target == null)
                    return;

                ++executing;
                var newValue = default(TValue);
                if (behavior.TryConvert(value, ref newValue))
                    setValue(target, newValue);
                --executing;
            }

            bool ITriggerAction.IsExecuting
            {
                get { return executing > 0; }
            }

            object ITargetAwareImpl.Target
            {
                get { return tRef?.Target; }
            }

            internal void ChangeTarget(object source)
            {
                // Replaces the weakly held target in place, so triggers that already hold this
                // action need no re-registration.
                tRef.Target = source;
            }
        }

        /// <summary>
        /// Untyped counterpart built from a PropertyInfo for paths resolved at run time.
        /// parentTriggerAction, when set, blocks execution while the parent is running.
        /// </summary>
        private sealed class TriggerAction : ITriggerAction, ITargetAwareImpl
        {
            private sealed class ConvertBehavior
            {
                private readonly Func<object, object> convert;
                private readonly IBindingConvertBehavior convertBehavior;
                internal readonly Type valueType;

                public ConvertBehavior(Func<object, object> convert, Type valueType, IBindingConvertBehavior convertBehavior)
                {
                    this.convert = convert;
                    this.convertBehavior = convertBehavior;
                    this.valueType = valueType;
                }

                public bool CanConvert(object value)
                {
                    if (convert != null)
                        return true;
                    // Null is accepted only when the property type can hold null; other values
                    // must be assignable to it.
                    if (value == null)
                        return NullableHelpers.CanAcceptNull(valueType);
                    return valueType.IsAssignableFrom(value.GetType());
                }

                public bool TryConvert(ref object value)
                {
                    // Without a behavior the value is passed through unchanged and the compiled
                    // setter's cast does the conversion.
                    if (convertBehavior == null)
                        return true;

                    return convertBehavior.TryConvert(value, convert, out value, valueType);
                }
            }

            private WeakReference tRef;
            private readonly Action<object, object> setValue;
            private readonly ConvertBehavior behavior;
            private ITriggerAction parentTriggerAction;
            private int executing;

            public TriggerAction(object target, Type targetType, PropertyInfo member, ITriggerAction parentTriggerAction, Func<object, object> valueConverter = null, IBindingConvertBehavior bindingBehavior = null)
            {
                this.tRef = new WeakReference(target);
                this.behavior = new ConvertBehavior(valueConverter, member.PropertyType, bindingBehavior);
                this.parentTriggerAction = parentTriggerAction;
                var setMethodInfo = member.GetSetMethod();
                if (setMethodInfo != null)
                {
                    var targetParameterExpression = Expression.Parameter(typeof(object), "t");
                    var valueParameterExpression = Expression.Parameter(typeof(object), "value");
                    // The compiled setter casts the target to targetType and the value to the
                    // property type, unboxing value types.
                    setValue = Expression.Lambda<Action<object, object>>(Expression.Call(Expression.Convert(targetParameterExpression, targetType), setMethodInfo, Expression.Convert(valueParameterExpression, behavior.valueType)), targetParameterExpression, valueParameterExpression).Compile();
                }
            }

            bool ITriggerAction.CanExecute(object value)
            {
                // Refuses while the parent action is executing, which is how write-backs caused by
                // a forward write are suppressed.
                return (parentTriggerAction?.IsExecuting != true) && setValue != null && behavior.CanConvert(value);
            }

            void ITriggerAction.Execute(object value)
            {
                var target = tRef.Target;
                if (target == null)
                    return;

                ++executing;
                if (behavior.TryConvert(ref value))
                    setValue(target, value);
                --executing;
            }

            bool ITriggerAction.IsExecuting
            {
                get { return executing > 0; }
            }

            object ITargetAwareImpl.Target
            {
                get { return tRef?.Target; }
            }

            internal void ChangeTarget(object target)
            {
                tRef.Target = target;
            }
        }

        /// <summary>
        /// Runs a caller's delegate with the trigger value; null delegates never run.
        /// </summary>
        private sealed class DelegateTriggerAction<TValue> : ITriggerAction
        {
            private Action<TValue> action;
            private int executing;

            public DelegateTriggerAction(Action<TValue> action)
            {
                this.action = action;
            }

            bool ITriggerAction.CanExecute(object value)
            {
                if (action == null)
                    return false;
                // Null is accepted only when TValue can hold null; other values must already be a
                // TValue.
                if (value == null)
                    return NullableHelpers.CanAcceptNull(typeof(TValue));
                return value is TValue;
            }

            void ITriggerAction.Execute(object value)
            {
                ++executing;
                action((TValue)value);
                --executing;
            }

            bool ITriggerAction.IsExecuting
            {
                get { return executing > 0; }
            }
        }

        /// <summary>
        /// Same checks as DelegateTriggerAction, plus a refusal while parentAction is executing.
        /// </summary>
        private sealed class CallbackTriggerAction<TValue> : ITriggerAction
        {
            private Action<TValue> action;
            private ITriggerAction parentAction;
            private int executing;

            public CallbackTriggerAction(Action<TValue> action, ITriggerAction parentAction)
            {
                this.parentAction = parentAction;
                this.action = action;
            }

            bool ITriggerAction.CanExecute(object value)
            {
                if (parentAction != null && parentAction.IsExecuting)
                    return false;

                if (action == null)
                    return false;

                if (value == null)
                    return NullableHelpers.CanAcceptNull(typeof(TValue));

                return value is TValue;
            }

            void ITriggerAction.Execute(object value)
            {
                ++executing;
                action((TValue)value);
                --executing;
            }

            bool ITriggerAction.IsExecuting
            {
                get { return executing > 0; }
            }
        }

        /// <summary>
        /// Invokes any object exposing public Execute(object) and optionally CanExecute(object),
        /// found by reflection and compiled into delegates.
        /// </summary>
        private sealed class CommandTriggerAction : ITriggerAction
        {
            private object command;
            private Func<object, object, bool> canExecute;
            private Action<object, object> execute;
            private int executing;

            public CommandTriggerAction(object command)
            {
                this.command = command;
                if (command != null)
                    Initialize(command.GetType());
            }

            private void Initialize(Type commandType)
            {
                // Without an Execute method, execute stays null and CanExecute always returns
                // false.
                var executeMethod = MemberInfoHelper.GetMethodInfo(commandType, "Execute", MemberInfoHelper.SingleObjectParameterTypes, BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static);
                if (executeMethod != null)
                {
                    var executeMethodCommandParameter = Expression.Parameter(typeof(object), "command");
                    var executeMethodParameter = Expression.Parameter(typeof(object), "parameter");
                    // The command is cast with TypeAs to its runtime type so the compiled call
                    // targets the concrete method.
                    var castedToCommandType = Expression.TypeAs(executeMethodCommandParameter, commandType);
                    this.execute = Expression.Lambda<Action<object, object>>(Expression.Call(castedToCommandType, executeMethod, executeMethodParameter), executeMethodCommandParameter, executeMethodParameter).Compile();

                    var canExecuteMethod = MemberInfoHelper.GetMethodInfo(commandType, "CanExecute", MemberInfoHelper.SingleObjectParameterTypes, BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static);
                    if (canExecuteMethod != null)
                    {
                        this.canExecute = Expression.Lambda<Func<object, object, bool>>(Expression.Call(castedToCommandType, canExecuteMethod, executeMethodParameter), executeMethodCommandParameter, executeMethodParameter).Compile();
                    }
                }
            }

            bool ITriggerAction.CanExecute(object value)
            {
                // A missing CanExecute method counts as always executable.
                return (this.execute != null) && ((this.canExecute == null) || (this.canExecute(this.command, value)));
            }

            void ITriggerAction.Execute(object value)
            {
                ++executing;
                this.execute(this.command, value);
                --executing;
            }

            bool ITriggerAction.IsExecuting
            {
                get { return executing > 0; }
            }
        }
    }
}
