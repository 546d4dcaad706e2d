/*
 * Looks up the public static Create and GetPOCOType methods of a given ViewModel source type by
 * reflection, wraps each candidate in a proxy that builds an expression tree for the call, and
 * caches the proxies in two static dictionaries that Reset clears. On each request, the first
 * proxy whose Match accepts the parameters is used; if none matches, the array is passed through
 * ProxyBase.Reduce and the search repeats until a match is found or the array is empty. Types
 * carrying the generate-view-model attribute bypass the source: they are constructed directly and
 * returned as their own POCO type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
namespace CYMENEX.Utils.MVVM {
	/// <summary>
	/// Provides functionality for 
	///  1) locating an appropriate ViewModelSource.Create/GetPOCOType method and invoking it with specified parameters;
	///  2) handling parameter-based ViewModelSource proxies.
	/// </summary>
	static class ViewModelSourceProxy {
		/// <summary>
		/// Callers pick a proxy by Match and then call Create on it with the same array, so Create
		/// may rely on Match having accepted it.
		/// </summary>
		interface ICreateProxy {
			object Create(params object[] parameters);
			bool Match(params object[] parameters);
		}
		interface IGetPOCOTypeProxy {
			Type GetPOCOType(params object[] parameters);
			bool Match(params object[] parameters);
		}
		/// <summary>
		/// Wraps the parameterless generic Create overload closed over the target type; it is
		/// compiled once, in the constructor, and accepts only an empty parameter array.
		/// </summary>
		sealed class CreateProxy : ICreateProxy {
			Func<object> create;
			public CreateProxy(MethodInfo mInfo, Type type) {
				MethodCallExpression call = Expression.Call(mInfo.MakeGenericMethod(type));
				create = Expression.Lambda<Func<object>>(call).Compile();
			}
			#region ICreateProxy
			object ICreateProxy.Create(params object[] parameters) { return create(); }
			bool ICreateProxy.Match(params object[] parameters) { return parameters.Length == 0; }
			#endregion
		}
		sealed class CreateProxyParametrized : ProxyBase, ICreateProxy {
			readonly Expression<Func<object[], object>> createExpression;
			Func<object[], object> create;
			public CreateProxyParametrized(MethodInfo mInfo, Type type, ConstructorInfo ctorInfo, ParameterInfo[] ctorParameters)
				: base(ctorParameters) {
				ParameterExpression parameterExpression = Expression.Parameter(typeof(object[]), "parameters");
				NewExpression ctorCall = Expression.New(ctorInfo, CreateCallParameters(parameterExpression, true));
				// The source method receives a parameterless lambda whose body calls the
				// constructor with values read from the outer parameters array, so the outer
				// lambda's argument is captured inside it.
				MethodCallExpression call = Expression.Call(mInfo.MakeGenericMethod(type), Expression.Lambda(ctorCall));
				createExpression = Expression.Lambda<Func<object[], object>>(call, parameterExpression);
			}
			#region ICreateProxy
			/// <summary>
			/// Compilation is deferred until the first Create call and the delegate is then reused.
			/// </summary>
			object ICreateProxy.Create(params object[] parameters) {
				if (create == null)
					create = createExpression.Compile();
				return create(Check(parameters));
			}
			bool ICreateProxy.Match(params object[] parameters) { return MatchCore(parameters); }
			#endregion
		}
		/// <summary>
		/// Calls the constructor directly without going through any ViewModel source method, for
		/// types that need no runtime subclass.
		/// </summary>
		sealed class CreateProxyUnwrapped : ProxyBase, ICreateProxy {
			readonly Expression<Func<object[], object>> createExpression;
			Func<object[], object> create;
			public CreateProxyUnwrapped(Type type, ConstructorInfo ctorInfo, ParameterInfo[] ctorParameters)
				: base(ctorParameters) {
				ParameterExpression parameterExpression = Expression.Parameter(typeof(object[]), "parameters");
				NewExpression ctorCall = Expression.New(ctorInfo, CreateCallParameters(parameterExpression, true));
				createExpression = Expression.Lambda<Func<object[], object>>(ctorCall, parameterExpression);
			}
			#region ICreateProxy
			object ICreateProxy.Create(params object[] parameters) {
				if (create == null)
					create = createExpression.Compile();
				return create(Check(parameters));
			}
			bool ICreateProxy.Match(params object[] parameters) { return MatchCore(parameters); }
			#endregion
		}
		/// <summary>
		/// Wraps one GetPOCOType overload, passing false to CreateCallParameters where the create
		/// proxies pass true.
		/// </summary>
		sealed class GetPOCOTypeProxy : ProxyBase, IGetPOCOTypeProxy {
			readonly Expression<Func<object[], Type>> getPOCOTypeExpression;
			Func<object[], Type> getPOCOType;
			public GetPOCOTypeProxy(MethodInfo mInfo, ParameterInfo[] mInfoParameters)
				: base(mInfoParameters) {
				ParameterExpression parameterExpression = Expression.Parameter(typeof(object[]), "parameters");
				MethodCallExpression call = Expression.Call(mInfo, CreateCallParameters(parameterExpression, false));
				getPOCOTypeExpression = Expression.Lambda<Func<object[], Type>>(call, parameterExpression);
			}
			#region IGetPOCOTypeProxy
			Type IGetPOCOTypeProxy.GetPOCOType(params object[] parameters) {
				// An empty array defaults the base type to object; a base type marked with the
				// attribute is returned unchanged without invoking the source method.
				Type baseViewModelType = parameters.Length > 0 ? parameters[0] as Type : typeof(object);
				if (ShouldCreateTypeUnwrapped(baseViewModelType))
					return baseViewModelType;
				if (getPOCOType == null)
					getPOCOType = getPOCOTypeExpression.Compile();
				return getPOCOType(parameters);
			}
			bool IGetPOCOTypeProxy.Match(params object[] parameters) { return MatchCore(parameters); }
			#endregion
		}
		/// <summary>
		/// After this, the next Create or CreateType call rebuilds proxies by reflection.
		/// </summary>
		internal static void Reset() {
			createCache.Clear();
			getPOCOTypesCache.Clear();
		}
		/// <summary>
		/// The create cache is keyed by the ViewModel type alone, so the proxies built with the
		/// first viewModelSourceType seen for a type are reused by later calls regardless of the
		/// source type passed.
		/// </summary>
		internal static object Create(Type viewModelSourceType, Type type, params object[] parameters) {
			IEnumerable<ICreateProxy> proxies;
			if (!createCache.TryGetValue(type, out proxies)) {
				List<ICreateProxy> items;
				// Non-public constructors are included, so a protected constructor still yields a
				// proxy.
				ConstructorInfo[] ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (ShouldCreateTypeUnwrapped(type)) {
					items = new List<ICreateProxy>(ctors.Length);
					for (int i = 0; i < ctors.Length; i++) {
						var ctorParameters = ctors[i].GetParameters();
						items.Add(new CreateProxyUnwrapped(type, ctors[i], ctorParameters));
					}
				}
				else {
					MemberInfo[] createMethods = viewModelSourceType.GetMember("Create", MemberTypes.Method, BindingFlags.Public | BindingFlags.Static);
					items = new List<ICreateProxy>(createMethods.Length);
					for (int i = 0; i < ctors.Length; i++) {
						var ctorParameters = ctors[i].GetParameters();
						// A parameterless constructor uses the first Create overload unless that
						// overload has a new() constraint; every other case uses the second
						// overload. For constructors () and (string), this yields one CreateProxy
						// and one CreateProxyParametrized.
						if (ctorParameters.Length == 0 && !HasDefaultConstructorConstraint(createMethods[0] as MethodInfo))
							items.Add(new CreateProxy(createMethods[0] as MethodInfo, type));
						else
							items.Add(new CreateProxyParametrized(createMethods[1] as MethodInfo, type, ctors[i], ctorParameters));
					}
				}
				// One proxy per constructor, in reflection order, which is the order TryCreate
				// tests them.
				proxies = items;
				createCache.Add(type, proxies);
			}
			return TryCreate(type, parameters, proxies);
		}
		/// <summary>
		/// Until the attribute type is known, every call scans all of the type's own attributes by
		/// full name; the first hit caches the type, and later calls ask for that attribute type
		/// directly.
		/// </summary>
		static bool ShouldCreateTypeUnwrapped(Type type) {
			if (GenerateViewModelAttributeType != null) {
				object[] generateViewModelAttributes = type.GetCustomAttributes(GenerateViewModelAttributeType, false);
				return generateViewModelAttributes != null && generateViewModelAttributes.Length > 0;
			}
			object[] attributes = type.GetCustomAttributes(false);
			if (attributes == null || attributes.Length == 0)
				return false;
			for (int i = 0; i < attributes.Length; i++) {
				Type attributeType = attributes[i].GetType();
				if (attributeType.FullName == "CYMENEX.Mvvm.CodeGenerators.GenerateViewModelAttribute") {
					GenerateViewModelAttributeType = attributeType;
					return true;
				}
			}
			return false;
		}
		static Type GenerateViewModelAttributeType;
		/// <summary>
		/// True only for a method with exactly one generic argument that carries the new()
		/// constraint.
		/// </summary>
		static bool HasDefaultConstructorConstraint(MethodInfo mInfo) {
			var genericArguments = mInfo.GetGenericArguments();
			return genericArguments.Length == 1 && genericArguments[0].GenericParameterAttributes.HasFlag(GenericParameterAttributes.DefaultConstructorConstraint);
		}
		static object TryCreate(Type type, object[] parameters, IEnumerable<ICreateProxy> proxies) {
			// Kept so that a failure reports the parameters the caller passed rather than the
			// reduced ones.
			object[] originalParameters = parameters;
			while (true) {
				ICreateProxy proxy = proxies.FirstOrDefault(p => p.Match(parameters));
				if (proxy != null)
					return proxy.Create(parameters);
				if (parameters.Length == 0) {
					// Throw either throws or returns false, so with exceptions disabled the method
					// returns null.
					if (UnableToCreateViewModelException.Throw(type, originalParameters, proxies))
						break;
					return null;
				}
				parameters = ProxyBase.Reduce(parameters);
			}
			return null;
		}
		static Dictionary<Type, IEnumerable<ICreateProxy>> createCache = new Dictionary<Type, IEnumerable<ICreateProxy>>();
		/// <summary>
		/// Unlike Create, this cache is keyed by the source type, and one proxy is built for each
		/// GetPOCOType overload found.
		/// </summary>
		internal static Type CreateType(Type viewModelSourceType, params object[] parameters) {
			IEnumerable<IGetPOCOTypeProxy> proxies;
			if (!getPOCOTypesCache.TryGetValue(viewModelSourceType, out proxies)) {
				MemberInfo[] getPOCOTypeMethods = viewModelSourceType.GetMember("GetPOCOType", MemberTypes.Method, BindingFlags.Public | BindingFlags.Static);
				var items = new List<IGetPOCOTypeProxy>(getPOCOTypeMethods.Length);
				for (int i = 0; i < getPOCOTypeMethods.Length; i++) {
					var mInfo = getPOCOTypeMethods[i] as MethodInfo;
					items.Add(new GetPOCOTypeProxy(mInfo, mInfo.GetParameters()));
				}
				proxies = items;
				getPOCOTypesCache.Add(viewModelSourceType, proxies);
			}
			return TryGetPOCOType(parameters, proxies);
		}
		/// <summary>
		/// Same matching loop as TryCreate, but running out of parameters yields null rather than
		/// an exception.
		/// </summary>
		static Type TryGetPOCOType(object[] parameters, IEnumerable<IGetPOCOTypeProxy> proxies) {
			while (true) {
				IGetPOCOTypeProxy proxy = proxies.FirstOrDefault(p => p.Match(parameters));
				if (proxy != null)
					return proxy.GetPOCOType(parameters);
				if (parameters.Length == 0)
					break;
				parameters = ProxyBase.Reduce(parameters);
			}
			return null;
		}
		static Dictionary<Type, IEnumerable<IGetPOCOTypeProxy>> getPOCOTypesCache = new Dictionary<Type, IEnumerable<IGetPOCOTypeProxy>>();
		/// <summary>
		/// Thrown only when MVVMContext.ShouldThrowUnableToCreateViewModelException allows it; the
		/// message is chosen by whether the type produced any proxies.
		/// </summary>
		sealed class UnableToCreateViewModelException : ArgumentException {
			const string messageFormat_Base = "Unable to create a ViewModel of the specified type: {0}.";
			const string messageFormat_NoCtors = messageFormat_Base + " There are no accessible constructors.";
			const string messageFormat_ParametersMismatch = messageFormat_Base + " There are no constructors that match these input parameters: {1}";
			private UnableToCreateViewModelException(Type type)
				: base(string.Format(messageFormat_NoCtors, type.Name)) {
			}
			private UnableToCreateViewModelException(Type type, object[] parameters)
				: base(string.Format(messageFormat_ParametersMismatch, type.Name, FormatParameters(parameters))) {
			}
			internal static bool Throw(Type type, object[] parameters, IEnumerable<ICreateProxy> proxies) {
				if (!MVVMContext.ShouldThrowUnableToCreateViewModelException())
					return false;
				// An empty proxy list means reflection found no constructor at all, public or not.
				if (!proxies.Any())
					throw new UnableToCreateViewModelException(type);
				throw new UnableToCreateViewModelException(type, parameters);
			}
			static string FormatParameters(object[] parameters) {
				if (parameters == null || parameters.Length == 0)
					return "No Parameters";
				return string.Join(", ", parameters.Select(p => FormatParameter(p)));
			}
			static string FormatParameter(object p) {
				// Null arguments appear as "Null", and a null or empty array appears as "No
				// Parameters".
				return p == null ? "Null" : p.ToString();
			}
		}
	}
}
