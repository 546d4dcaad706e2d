/*
 * Keeps the Behavior objects attached to each component, plus a static registry that links
 * component types to behavior-source types, and each source type to one behavior type and a
 * factory. Register, Suppress and Filter fill the static dictionaries, which all managers share.
 * Lookups walk a component's base-type chain, collect source types and drop suppressed or filtered
 * ones. Each instance stores behaviors per component but only binds them, by setting Source to the
 * component, once it is initialized and not in design mode. Binding happens from EndInit or later
 * SetBehaviors calls. Dispose unbinds every live component and then disposes objects returned by
 * Attach.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Design;
using CYMENEX.Utils.BehaviorSource;
using CYMENEX.Utils.ToolBoxIcons;
using CYMENEX.Utils.MVVM;
using CYMENEX.Utils;

namespace CYMENEX.Utils.Behaviors {
    [
    ProvideProperty("Behaviors", typeof(IComponent)),
    DXToolboxItem(true),
    Designer("CYMENEX.Utils.Behavior.Design.BehaviorManagerDesigner, CYMENEX.Design, Culture=neutral", typeof(IDesigner)),
    ToolboxTabName("DX.24.1: Components"),
    Description("The component that manages Behaviors - objects that can be attached to CYMENEX controls to customize them in the specific manner, or add optional functionality missing from default control implementations."),
    ToolboxBitmap(typeof(ToolboxIconsRootNS), "BehaviorManager.bmp")
    ]
    public class BehaviorManager : Component, IExtenderProvider, ISupportInitialize {
        /// <summary>
        /// Per-manager attachments; GetComponentRefs copies the keys out as WeakReference objects,
        /// so every consumer checks Target for null before using a component.
        /// </summary>
        private readonly WeakKeyDictionary<IComponent, Behavior[]> behaviors = new WeakKeyDictionary<IComponent, Behavior[]>();
        /// <summary>
        /// Suppressions accumulate while TryGetBehaviorSourceTypes climbs from the concrete type
        /// toward object. Suppress&lt;Derived, S&gt; therefore also hides S when S is registered on
        /// a base of Derived, but Suppress&lt;Base, S&gt; does not hide S registered on Derived.
        /// </summary>
        private static readonly IDictionary<Type, List<Type>> suppressBehaviorSourceTypeForComponent = new Dictionary<Type, List<Type>>();
        /// <summary>
        /// Predicates keyed by source type; every predicate must return true for the concrete
        /// component type, or the source is skipped.
        /// </summary>
        private static readonly IDictionary<Type, List<Func<Type, bool>>> filterForBehaviorSourceTypes = new Dictionary<Type, List<Func<Type, bool>>>();
        /// <summary>
        /// Each source type maps to exactly one behavior type; Register enforces this.
        /// </summary>
        private static readonly IDictionary<Type, Type> behaviorSourceTypesForBehaviors = new Dictionary<Type, Type>();
        /// <summary>
        /// Source types registered directly for a component type, without inherited ones.
        /// </summary>
        private static readonly IDictionary<Type, List<Type>> behaviorSourceTypesForComponents = new Dictionary<Type, List<Type>>();
        /// <summary>
        /// Factory per source type; a later Register for the same source type replaces the earlier
        /// one.
        /// </summary>
        private static readonly IDictionary<Type, Func<object, IBehaviorSource>> behaviorSources = new Dictionary<Type, Func<object, IBehaviorSource>>();
        private static readonly Behavior[] EmptyBehaviors = EmptyArray<Behavior>.Instance;
        /// <summary>
        /// Depth of nested BeginInit calls; binding waits until it drops back to zero.
        /// </summary>
        private int initializing;
        /// <summary>
        /// Greater than zero once initialization has finished; IsInitialized reads it.
        /// </summary>
        private int initialized;
        /// <summary>
        /// Built-in sources are registered here, before any lookup through this class can run.
        /// </summary>
        static BehaviorManager() {
            SnapWindowBehaviorSourceForForm.Register();
            PersistenceBehaviorSourceForControl.Register();
            PersistenceBehaviorSourceForForm.Register();
        }
        public static BehaviorManager Default {
            get { return DefaultBehaviorManager.Instance; }
        }
        public BehaviorManager() : this(null) { }
        /// <summary>
        /// Starts out initialized, so SetBehaviors on the default manager binds immediately outside
        /// design mode. The ThreadStatic field gives each thread its own lazily created instance.
        /// </summary>
        sealed class DefaultBehaviorManager : BehaviorManager {
            [ThreadStatic]
            internal static BehaviorManager instanceCore;
            DefaultBehaviorManager() {
                initialized++;
            }
            internal static BehaviorManager Instance {
                get {
                    if(instanceCore == null)
                        instanceCore = new BehaviorManager.DefaultBehaviorManager();
                    return instanceCore;
                }
            }
        }
        DisposableObjectsContainer disposableObjects = new DisposableObjectsContainer();
        /// <summary>
        /// Adding the manager to the container makes the container's disposal dispose it too.
        /// </summary>
        public BehaviorManager(IContainer container) {
            if(container != null)
                container.Add(this);
        }
        /// <summary>
        /// Behaviors are unbound first, so their sources are released before the Attach results are
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            CleareBehaviorsCore();
            DisposeHelper.Dispose(ref disposableObjects);
            base.Dispose(disposing);
        }
        /// <summary>
        /// Sets Source to null on the behaviors of every component still alive, then empties the
        /// map.
        /// </summary>
        void CleareBehaviorsCore() {
            foreach(var componentRef in GetComponentRefs()) {
                var component = componentRef.Target as IComponent;
                if(component != null)
                    SetBehaviorSource(component, null);
            }
            if(behaviors != null)
                behaviors.Clear();
        }
        public static void Suppress<TComponent, TBehaviorSource>() {
            Suppress(typeof(TComponent), typeof(TBehaviorSource));
        }
        /// <summary>
        /// Repeated calls with the same pair are ignored.
        /// </summary>
        public static void Suppress(Type componentType, Type behaviorSourceType) {
            List<Type> list;
            if(!suppressBehaviorSourceTypeForComponent.TryGetValue(componentType, out list)) {
                list = new List<Type>();
                suppressBehaviorSourceTypeForComponent.Add(componentType, list);
            }
            if(!list.Contains(behaviorSourceType))
                list.Add(behaviorSourceType);
        }
        /// <summary>
        /// A delegate already in the list is not added again.
        /// </summary>
        public static void Filter(Type behaviorSourceType, Func<Type, bool> allowFunctionForComponentType) {
            List<Func<Type, bool>> list;
            if(!filterForBehaviorSourceTypes.TryGetValue(behaviorSourceType, out list)) {
                list = new List<Func<Type, bool>>();
                filterForBehaviorSourceTypes.Add(behaviorSourceType, list);
            }
            if(!list.Contains(allowFunctionForComponentType))
                list.Add(allowFunctionForComponentType);
        }
        public static void Register<TComponent, TBehavior, TBehaviorSource>(Func<TComponent, TBehaviorSource> createBehaviorSource) where TBehaviorSource : IBehaviorSource {
            Register<TComponent, TBehavior>(typeof(TBehaviorSource), src => (IBehaviorSource)createBehaviorSource(src));
        }
        public static void Register<TComponent, TBehavior>(Type behaviorSourceType, Func<TComponent, IBehaviorSource> createBehaviorSource) {
            Register(typeof(TComponent), typeof(TBehavior), behaviorSourceType, src => createBehaviorSource((TComponent)src));
        }
        /// <summary>
        /// Example: Register(C, B, S, f) followed by Register(D, B2, S, g) throws
        /// BehaviorRegistrationException, because S already belongs to B. Register(D, B, S, g)
        /// succeeds, adds S to D's list and replaces f with g.
        /// </summary>
        public static void Register(Type componentType, Type behaviorType, Type behaviorSourceType, Func<object, IBehaviorSource> createBehaviorSource) {
            Type beh;
            if(behaviorSourceTypesForBehaviors.TryGetValue(behaviorSourceType, out beh)) {
                if(beh != behaviorType)
                    throw new BehaviorRegistrationException(behaviorType, behaviorSourceType, beh);
            } else {
                behaviorSourceTypesForBehaviors.Add(behaviorSourceType, behaviorType);
            }
            List<Type> list;
            if(!behaviorSourceTypesForComponents.TryGetValue(componentType, out list)) {
                list = new List<Type>(); 
                behaviorSourceTypesForComponents.Add(componentType, list);
            }
            if(!list.Contains(behaviorSourceType))
                list.Add(behaviorSourceType);
            Func<object, IBehaviorSource> func;
            if(!behaviorSources.TryGetValue(behaviorSourceType, out func)) {
                behaviorSources.Add(behaviorSourceType, createBehaviorSource);
            } else {
                behaviorSources[behaviorSourceType] = createBehaviorSource;
            }
        }
        /// <summary>
        /// Removes TComponent's whole source-type list, not only TBehaviorSource.
        /// </summary>
        internal static void Unregister<TComponent, TBehaviorSource>() {
            behaviorSourceTypesForBehaviors.Remove(typeof(TBehaviorSource));
            behaviorSourceTypesForComponents.Remove(typeof(TComponent));
            behaviorSources.Remove(typeof(TBehaviorSource));
        }
        /// <summary>
        /// Types registered on the most derived class come first, so FirstOrDefault callers prefer
        /// them. Filters receive the original type saved in tempCompType, because the loop
        /// overwrites componentType. A source registered at several levels of the chain appears
        /// once per level.
        /// </summary>
        static bool TryGetBehaviorSourceTypes(Type componentType, out List<Type> behaviorSourceTypes) {
            behaviorSourceTypes = new List<Type>();
            var suppress = new List<Type>();
            var tempCompType = componentType;
            for(; componentType != null; componentType = componentType.BaseType) {
                List<Type> toSuppress;
                if(suppressBehaviorSourceTypeForComponent.TryGetValue(componentType, out toSuppress))
                    suppress.AddRange(toSuppress);
                List<Type> res;
                if(behaviorSourceTypesForComponents.TryGetValue(componentType, out res)) {
                    foreach(var r in res) {
                        if(!suppress.Contains(r) && !ShouldSkipBehaviorSourceForComponent(tempCompType, r))
                            behaviorSourceTypes.Add(r);
                    }
                }
            }
            return behaviorSourceTypes.Count > 0;
        }
        /// <summary>
        /// Returns true as soon as one filter rejects the type; no filters means the source is
        /// allowed.
        /// </summary>
        static bool ShouldSkipBehaviorSourceForComponent(Type beginComponentType, Type checkBehaviorSourceType) {
            var shouldSkip = false;
            List<Func<Type, bool>> filters;
            if(filterForBehaviorSourceTypes.TryGetValue(checkBehaviorSourceType, out filters)) {
                foreach(var filter in filters) {
                    if(!filter(beginComponentType)) {
                        shouldSkip = true;
                        break;
                    }
                }
            }
            return shouldSkip;
        }
        /// <summary>
        /// Climbs the source type's base chain, so a subclass of a registered source uses the
        /// nearest registered ancestor's factory.
        /// </summary>
        static bool TryGetBehaviorSource(Type behaviorSourceType, out Func<object, IBehaviorSource> createBehaviorSource) {
            for(; behaviorSourceType != null; behaviorSourceType = behaviorSourceType.BaseType) {
                if(behaviorSources.TryGetValue(behaviorSourceType, out createBehaviorSource))
                    return true;
            }
            createBehaviorSource = null;
            return false;
        }
        /// <summary>
        /// Prepends a source type to the behavior constructor arguments when the caller gave none.
        /// Example: for a component with a registered scroll-annotations source, parameters { type
        /// } become { sourceType, type }, matching ScrollAnnotationsBehavior(Type,
        /// ScrollAnnotationType). Parameters are returned unchanged if source is null, TBehavior is
        /// not a Behavior, or no matching source exists.
        /// </summary>
        internal static object[] CheckBehaviorSourceType<TBehavior>(object source, object[] parameters) {
            if(source == null || !typeof(Behavior).IsAssignableFrom(typeof(TBehavior)))
                return parameters;
            var param = parameters != null ? parameters.FirstOrDefault() as Type : null;
            if(param != null && typeof(IBehaviorSource).IsAssignableFrom(param))
                return parameters;
            param = Default.GetAvailableBehaviorSourceTypes(source.GetType(), typeof(TBehavior)).FirstOrDefault();
            if(param != null)
                parameters = ArrayHelper.InsertItem(parameters, param, 0);
            return parameters;
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable<Type> GetAvailableBehaviorTypes() {
            // Every registered behavior type, each listed once.
            return behaviorSourceTypesForBehaviors.Values.Distinct();
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable<Type> GetAvailableBehaviorTypes(Type componentType) {
            if(!CanExtendComponentType(componentType))
                yield break;
            List<Type> res;
            if(TryGetBehaviorSourceTypes(componentType, out res)) {
                foreach(var r in res) {
                    yield return behaviorSourceTypesForBehaviors[r];
                }
            }
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public IEnumerable<Type> GetAvailableBehaviorSourceTypes(Type sourceType, Type behaviorType) {
            if(!CanExtendComponentType(sourceType))
                yield break;
            List<Type> res;
            if(TryGetBehaviorSourceTypes(sourceType, out res)) {
                foreach(var r in res) {
                    if(behaviorSourceTypesForBehaviors[r] == behaviorType)
                        yield return r;
                }
            }
        }
        /// <summary>
        /// First match in stored order, or null when none.
        /// </summary>
        public TBehavior GetBehavior<TBehavior>(IComponent component) where TBehavior : Behavior {
            return GetBehaviors(component).OfType<TBehavior>().FirstOrDefault();
        }
        /// <summary>
        /// Null when source is null or no factory is found along the source type's base chain.
        /// </summary>
        internal static IBehaviorSource Create(Type behaviorSourceType, object source) {
            Func<object, IBehaviorSource> createBehaviorSource;
            if(source != null && TryGetBehaviorSource(behaviorSourceType, out createBehaviorSource))
                return createBehaviorSource(source);
            return null;
        }
        #region IExtenderProvider
        /// <summary>
        /// The Behaviors extender property appears only on components that have at least one usable
        /// source type.
        /// </summary>
        bool IExtenderProvider.CanExtend(object extendee) {
            if(!CanExtendComponent(extendee))
                return false;
            List<Type> res;
            return TryGetBehaviorSourceTypes(extendee.GetType(), out res);
        }
        private bool CanExtendComponentType(Type sourceType) {
            return typeof(IComponent).IsAssignableFrom(sourceType) && !typeof(BehaviorManager).IsAssignableFrom(sourceType);
        }
        private bool CanExtendComponent(object extendee) {
            return extendee is IComponent && !(extendee is BehaviorManager);
        }
        [
        Category("Behavior"),
        Editor("CYMENEX.Utils.Behavior.Design.BehaviorCollectionEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter("CYMENEX.Utils.Behavior.Design.BehaviorArrayTypeConverter, CYMENEX.Design, Culture=neutral"),
        DisplayName("Behaviors"),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public Behavior[] GetBehaviors(IComponent component) {
            // Never returns null, so callers can enumerate the result directly.
            if(component == null || !behaviors.ContainsKey(component))
                return EmptyBehaviors;
            return behaviors[component] ?? EmptyBehaviors;
        }
        [
        Category("Behavior"),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public void SetBehaviors(IComponent component, Behavior[] value) {
            if(component == null)
                return;
            Behavior[] oldBehaviors;
            // At run time, behaviors left out of the new array are unbound before the array is
            // replaced.
            if(IsInitialized && !DesignMode && behaviors.TryGetValue(component, out oldBehaviors) && oldBehaviors != null) {
                foreach(Behavior behavior in oldBehaviors) {
                    if(value == null || Array.IndexOf(value, behavior) < 0)
                        behavior.Source = null;
                }
            }
            // A null or empty array removes the entry, which keeps ShouldSerializeBehaviors false
            // for that component.
            if(value == null || value.Length == 0)
                behaviors.Remove(component);
            else
                behaviors[component] = value;
            // Rebinds every live component, not just this one. Before initialization the array is
            // only stored, and EndInit binds it later.
            if(IsInitialized && !DesignMode)
                UpdateBehaviors();
        }
        /// <summary>
        /// Designer serialization hook; compares by reference with the shared empty array.
        /// </summary>
        private bool ShouldSerializeBehaviors(IComponent component) {
            return GetBehaviors(component) != EmptyBehaviors;
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public void ClearBehaviors() {            
            CleareBehaviorsCore();
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public Behavior[] GetAllBehaviors() {
            List<Behavior> allBehaviors = new List<Behavior>();
            foreach(var key in behaviors.Keys) {
                Behavior[] comonentBehaviors;
                if(behaviors.TryGetValue(key.Target as IComponent, out comonentBehaviors)) {
                    allBehaviors.AddRange(comonentBehaviors);
                }
            }
            return allBehaviors.ToArray();
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public IComponent GetAttachedComponent(Behavior behavior) {
            foreach(var wr in GetComponentRefs()) {
                var component = wr.Target as IComponent;
                Behavior[] componentBehaviors;
                if(behaviors.TryGetValue(component, out componentBehaviors) &&
                    componentBehaviors.Contains(behavior))
                    return component;
            }
            return null;
        }
        protected bool IsInitialized { get { return initialized > 0; } }
        #endregion
        #region ISupportInitialize
        void ISupportInitialize.BeginInit() {
            initializing++;
        }
        void ISupportInitialize.EndInit() {
            // Only the outermost EndInit triggers binding.
            if(--initializing == 0)
                OnInitialized();
        }
        /// <summary>
        /// In design mode nothing is bound, but the manager is still marked initialized.
        /// </summary>
        void OnInitialized() {
            if(!DesignMode)
                UpdateBehaviors();
            initialized++;
        }
        /// <summary>
        /// Sets each live component as the source of its own behaviors.
        /// </summary>
        void UpdateBehaviors() {
            foreach(var componentRef in GetComponentRefs()) {
                var component = componentRef.Target as IComponent;
                if(component != null)
                    SetBehaviorSource(component, component);
            }
        }
        private void SetBehaviorSource(IComponent component, object source) {
            foreach(Behavior behavior in behaviors[component]) {
                behavior.Source = source;
            }
        }
        /// <summary>
        /// Copies the keys into an array so callers can change the dictionary while they loop over
        /// it.
        /// </summary>
        WeakReference[] GetComponentRefs() {
            if(behaviors == null)
                return EmptyArray<WeakReference>.Instance;
            WeakReference[] refs = new WeakReference[behaviors.Count];
            (behaviors.Keys).CopyTo(refs, 0);
            return refs;
        }
        #endregion
        #region helpers
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Stores Disposables Internally")]
        public IDisposable Attach<TBehavior>(object source) where TBehavior : Behavior {
            // A null source yields null. Otherwise the result is tracked and disposed together
            // with the manager.
            return Register(source != null ? BehaviorHelper.AttachCore<TBehavior>(source, null, null, null) : null);
        }
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Stores Disposables Internally")]
        public IDisposable Attach<TBehavior>(object source, Action<TBehavior> behaviorSettings, params object[] parameters) where TBehavior : Behavior {
            return Register(source != null ? BehaviorHelper.AttachCore<TBehavior>(source, null, null, null, behaviorSettings, parameters) : null);
        }
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Stores Disposables Internally")]
        public IDisposable Attach<TBehavior, TBehaviorProperties>(object source, Action<TBehaviorProperties> behaviorProperties, params object[] parameters) where TBehavior : Behavior where TBehaviorProperties : BehaviorProperties {
            return Register(source != null ? BehaviorHelper.AttachCore<TBehavior>(source, null, null, null, GetBehaviorSettings<TBehavior, TBehaviorProperties>(behaviorProperties), parameters) : null);
        }
        /// <summary>
        /// Unbinds and removes matching behaviors held by this manager, then lets BehaviorHelper
        /// detach any it attached.
        /// </summary>
        public void Detach<TBehavior>(object source) where TBehavior : Behavior {
            DetachCore<TBehavior>(source as IComponent);
            BehaviorHelper.Detach<TBehavior>(source);
        }
        public void Detach(object source) {
            DetachCore<Behavior>(source as IComponent);
            BehaviorHelper.Detach(source);
        }
        /// <summary>
        /// With TBehavior = Behavior every entry matches, so all are unbound and the component's
        /// entry is removed. Non-matching behaviors keep their order.
        /// </summary>
        void DetachCore<TBehavior>(IComponent component) where TBehavior:Behavior {
            if(component == null) return;
            var list = new List<Behavior>();
            Behavior[] temp;
            if(behaviors.TryGetValue(component, out temp)) {
                for(int i = 0; i < temp.Length; i++) {
                    if(!(temp[i] is TBehavior))
                        list.Add(temp[i]);
                    else
                        temp[i].Source = null;
                }
                if(list.Count == 0)
                    behaviors.Remove(component);
                else
                    behaviors[component] = list.ToArray();
            }
        }
        /// <summary>
        /// The wrapped callback runs only when the behavior's Properties is a TBehaviorProperties;
        /// otherwise it does nothing.
        /// </summary>
        static Action<TBehavior> GetBehaviorSettings<TBehavior, TBehaviorProperties>(Action<TBehaviorProperties> behaviorProperties) where TBehavior : Behavior where TBehaviorProperties : BehaviorProperties {
            return
                behaviorProperties == null ?
                null :
                new Action<TBehavior>(behavior => {
                    if(behavior.Properties is TBehaviorProperties)
                        behaviorProperties((TBehaviorProperties)behavior.Properties);
                });
        }
        sealed class BehaviorRegistrationException : ArgumentException {
            const string messageFormat = "Can't register the {0} behavior for {1} source type. The {1} is already registerd for {2} behavior";

            public BehaviorRegistrationException(Type behaviorType, Type behaviorSourceType, Type existingBehaviorType)
                : base(string.Format(messageFormat, behaviorType.Name, behaviorSourceType.Name, existingBehaviorType.Name)) { }
        }
        /// <summary>
        /// A null disposableObjects leaves obj untracked and returns it as is.
        /// </summary>
        protected internal TDisposable Register<TDisposable>(TDisposable obj) where TDisposable : IDisposable {
            if(disposableObjects == null) return obj;
            return disposableObjects.Register(obj);
        }
        #endregion
    }
}
