/*
 * Builds delegates from compiled expression trees to create objects, produce a type's default
 * value, and read or write properties, including dotted property paths. Each delegate is compiled
 * on first use and kept in a field or property of its item, so later calls skip reflection and
 * compilation. ConstructorInfoItem picks a constructor from the runtime types of the first
 * arguments it sees. PropertyInfoItem converts incoming values to the property's type before
 * assigning them. ComplexPropertyInfoItem chains PropertyInfoItem instances to follow a path such
 * as "A.B.C".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;



namespace CYMENEX.XtraScheduler.Utils {
	internal class ConstructorInfoItem {
		public ConstructorInfoItem(Type componentType) {
			this.ComponentType = componentType;
		}
		#region Properties
		public Type ComponentType { get; private set; }
		Func<object> Getter { get; set; }
		Func<object, object> Getter1 { get; set; }
		Func<object, object, object> Getter2 { get; set; }
		#endregion
		/// <summary>
		/// Compiles the parameterless constructor call on the first call and reuses it afterwards.
		/// </summary>
		public object CreateInstance() {
			if(Getter == null)
				Getter = CompileGetter();
			return Getter();
		}
		/// <summary>
		/// The delegate is compiled from the runtime type of the first argument passed. Later calls
		/// reuse it whatever their argument types are, so that first argument must be non-null.
		/// </summary>
		public object CreateInstance(object arg) {
			if(Getter1 == null)
				Getter1 = CompileGetter1(arg);
			return Getter1(arg);
		}
		public object CreateInstance(object arg1, object arg2) {
			if(Getter2 == null)
				Getter2 = CompileGetter2(arg1, arg2);
			return Getter2(arg1, arg2);
		}
		/// <summary>
		/// Expression.New(Type) binds to the type's parameterless constructor.
		/// </summary>
		Func<object> CompileGetter() {
			var newExpr = Expression.New(ComponentType);
			return Expression.Lambda<Func<object>>(newExpr).Compile();
		}
		/// <summary>
		/// Searches public and non-public instance constructors and takes the first one with a
		/// single parameter that can accept arg's runtime type.
		/// </summary>
		Func<object, object> CompileGetter1(object arg) {
			var ctors = ComponentType.GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
			ConstructorInfo ctor = null;
			foreach(var item in ctors) {
				var pr = item.GetParameters();
				if(pr.Length == 1 && pr[0].ParameterType.IsAssignableFrom(arg.GetType())){
					ctor = item;
					break;
				}
			}
			if(ctor == null)
				throw new ArgumentException();
			ParameterExpression p = Expression.Parameter(typeof(object), "p");
			// The object parameter is cast to the parameter type of the matched constructor.
			Expression conversion = Expression.Convert(p, ctor.GetParameters()[0].ParameterType);
			var newExpr = Expression.New(ctor, conversion);
			return Expression.Lambda<Func<object, object>>(newExpr, p).Compile();
		}
		/// <summary>
		/// Same search as CompileGetter1, but for two parameters, each matched against the runtime
		/// type of the matching argument.
		/// </summary>
		Func<object, object, object> CompileGetter2(object arg1, object arg2) {
			var ctors = ComponentType.GetConstructors(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
			ConstructorInfo ctor = null;
			ParameterInfo[] pr = null;
			foreach(var item in ctors) {
				pr = item.GetParameters();
				if(pr.Length == 2 && pr[0].ParameterType.IsAssignableFrom(arg1.GetType()) && pr[1].ParameterType.IsAssignableFrom(arg2.GetType())){
					ctor = item;
					break;
				}
			}
			if(ctor == null)
				throw new ArgumentException();
			ParameterExpression arg1P = Expression.Parameter(typeof(object), "arg1");
			// pr still holds the matched constructor's parameters, because the loop breaks as soon
			// as it matches.
			Expression arg1Cast = Expression.Convert(arg1P, pr[0].ParameterType);
			ParameterExpression arg2P = Expression.Parameter(typeof(object), "arg2");
			Expression arg2Cast = Expression.Convert(arg2P, pr[1].ParameterType);
			var newExpr = Expression.New(ctor, arg1Cast, arg2Cast);
			return Expression.Lambda<Func<object, object, object>>(newExpr, arg1P, arg2P).Compile();
		}
	}
	class DefaultInfoItem {
		public DefaultInfoItem(Type componentType) {
			this.ComponentType = componentType;
		}
		#region Properties
		Type ComponentType { get; set; }
		Func<object> Getter { get { return getter ?? (getter = CompileGetter()); } }
		#endregion
		public object GetValue() {
			return Getter();
		}
		/// <summary>
		/// Expression.Default yields null for reference types and the zero value for value types.
		/// Convert boxes it, so for int the delegate returns a boxed 0.
		/// </summary>
		Func<object> CompileGetter() {
			var defaultExpr = Expression.Default(ComponentType);
			return Expression.Lambda<Func<object>>(Expression.Convert(defaultExpr, typeof(object))).Compile();
		}
		Func<object> getter;
	}
	internal class PropertyInfoItem : IPropertyInfoItem {
		/// <summary>
		/// With no descriptor, PropertyType comes from a reflection lookup that includes non-public
		/// members, and is null if the name is not found. Getter and setter are compiled later from
		/// ComponentType and PropertyName.
		/// </summary>
		public PropertyInfoItem(Type objectType, string propertyName, PropertyDescriptor propertyDescriptor) {
			this.ComponentType = objectType;
			this.PropertyName = propertyName;
			this.PropertyType = propertyDescriptor != null ? propertyDescriptor.PropertyType : objectType.GetProperty(propertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)?.PropertyType;
			Converter = propertyDescriptor != null ? propertyDescriptor.Converter : null;
		}
		/// <summary>
		/// Descriptor-backed item. Getter and setter are assigned here, so the lazy compile paths,
		/// which would need ComponentType and PropertyName, are never reached. The setter converts
		/// the value again. A value already converted by SetValue passes through unchanged, because
		/// its type is now assignable.
		/// </summary>
		public PropertyInfoItem(PropertyDescriptor customPropertyDescriptor) {
			CustomPropertyDescriptor = customPropertyDescriptor;
			this.Converter = customPropertyDescriptor.Converter;
			getter = component => CustomPropertyDescriptor.GetValue(component);
			setter = (component, value) => {
				CustomPropertyDescriptor.SetValue(component, ConvertValue(value, true));
			};
			PropertyType = customPropertyDescriptor.PropertyType;
		}
		#region Properties
		public string PropertyName { get; private set; }
		public Type PropertyType { get; private set; }
		Type ComponentType { get; set; }
		TypeConverter Converter { get; set; }
		Func<object, object> Getter { get { return getter ?? (getter = CompileGetter()); } }
		Action<object, object> Setter { get { return setter ?? (setter = CompileSetter()); } }
		PropertyDescriptor CustomPropertyDescriptor { get; set; }
		#endregion
		public object GetValue(object component) {
			return Getter(component);
		}
		/// <summary>
		/// A null aimed at a type that cannot hold null is replaced by the type's default, so null
		/// for an int property becomes 0.
		/// </summary>
		public void SetValue(object component, object value) {
			object val = value;
			if (val == null && !CYMENEX.Data.Helpers.NullableHelpers.CanAcceptNull(PropertyType))
				val = ReflectionUtils.GetDefaultValue(PropertyType);
			Setter(component, ConvertValue(val, true));
		}
		/// <summary>
		/// Order of checks: null, an unknown type or an assignable value is returned as-is. A value
		/// of an enum's underlying type is passed through. Otherwise the TypeConverter is tried,
		/// then Convert.ChangeType. For example, "12" for an int property goes through the
		/// converter and becomes 12.
		/// </summary>
		object ConvertValue(object val, bool useCurrentCulture) {
			Type dataType = GetDataType();
			bool isNull = val == null;
			Type valType = val != null ? val.GetType() : null;
			if(isNull || dataType == null || dataType.IsAssignableFrom(valType))
				return val;
			if(dataType.IsEnum && Enum.GetUnderlyingType(dataType) == valType)
				return val;
			if(Converter != null && Converter.CanConvertFrom(valType)) {
				try {
					// TypeConverter.ConvertFrom(object) uses the current culture.
					if(useCurrentCulture)
						return Converter.ConvertFrom(val);
					return Converter.ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, val);
				}
				catch {
					// If the converter fails, an empty string for a type that cannot accept null
					// yields null. Any other failure falls through to Convert.ChangeType, which
					// may throw.
					if(val is string && ((string)val).Length == 0 && !CYMENEX.Data.Helpers.NullableHelpers.CanAcceptNull(PropertyType))
						return null;
				}
			}
			if(useCurrentCulture)
				return Convert.ChangeType(val, dataType, System.Globalization.CultureInfo.CurrentCulture);
			return Convert.ChangeType(val, dataType, System.Globalization.CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Strips Nullable&lt;T&gt; so that int? is converted as int.
		/// </summary>
		Type GetDataType() {
			Type type = PropertyType;
			if(type != null) {
				Type underlyingType = Nullable.GetUnderlyingType(type);
				if(underlyingType != null)
					type = underlyingType;
			}
			return type;
		}
		/// <summary>
		/// Casts the object to ComponentType, reads the named property and boxes the result.
		/// </summary>
		Func<object, object> CompileGetter() {
			ParameterExpression instance = Expression.Parameter(typeof(object), "p");
			Expression instanceCast = Expression.Convert(instance, ComponentType);
			return Expression.Lambda<Func<object, object>>(
						Expression.Convert(Expression.Property(instanceCast, PropertyName), typeof(object)),
						instance
				).Compile();
		}
		Action<object, object> CompileSetter() {
			ParameterExpression instance = Expression.Parameter(typeof(object), "instance");
			ParameterExpression value = Expression.Parameter(typeof(object), "value");
			Expression instanceCast = Expression.Convert(instance, ComponentType);
			MemberExpression property = Expression.Property(instanceCast, PropertyName);
			// The value is cast or unboxed to the property's declared type before assignment.
			BinaryExpression assign = Expression.Assign(property, Expression.Convert(value, property.Type));
			return Expression.Lambda<Action<object, object>>(assign, instance, value).Compile();
		}
		Func<object, object> getter;
		Action<object, object> setter;
	}
	internal class ComplexPropertyInfoItem : IPropertyInfoItem {
		List<PropertyInfoItem> propertyChain;
		/// <summary>
		/// The chain is resolved against this instance's actual property values, so the type used
		/// at each step is the runtime type of the value found at construction.
		/// </summary>
		public ComplexPropertyInfoItem(object instance, string propertyName) {
			this.ObjectType = instance.GetType();
			this.PropertyName = propertyName;
			this.InitPropertyChain(instance, propertyName);
			this.InitGetterAndSetter();
		}
		#region Properties 
		public string PropertyName { get; private set; }
		public Type PropertyType { get { return propertyChain != null && propertyChain.Count > 0 ? propertyChain.Last().PropertyType : null; } }
		Type ObjectType { get; set; }
		Func<object, object> Getter { get; set; }
		Action<object, object> Setter { get; set; }
		#endregion Properties
		public object GetValue(object component) {
			return Getter(component);
		}
		public void SetValue(object component, object value) {
			Setter(component, value);
		}
		/// <summary>
		/// Each segment is looked up through TypeDescriptor on the current value. An
		/// ICustomTypeDescriptor component gets a descriptor-backed item, and any other gets a
		/// compiled one. A missing segment empties the chain, which makes the getter return null,
		/// the setter do nothing and PropertyType null.
		/// </summary>
		void InitPropertyChain(object instance, string propertyName) {
			string[] paths = propertyName.Split('.');
			propertyChain = new List<PropertyInfoItem>(paths.Length);
			object currentComponent = instance;
			for(int i = 0; i < paths.Length; i++) {
				var currentProperty = TypeDescriptor.GetProperties(currentComponent)[paths[i]];
				if(currentProperty == null) {
					propertyChain.Clear();
					return;
				}
				var currentPropertyItem = currentComponent is ICustomTypeDescriptor ? new PropertyInfoItem(currentProperty) : new PropertyInfoItem(currentComponent.GetType(), paths[i], currentProperty);
				propertyChain.Add(currentPropertyItem);
				currentComponent = currentPropertyItem.GetValue(currentComponent);
			}
		}
		void InitGetterAndSetter() {
			Getter = component => {
				if(this.propertyChain.Count == 0)
					return null;
				object o = component;
				for(int i = 0; i < propertyChain.Count; i++) {
					o = propertyChain[i].GetValue(o);
				}
				return o;
			};
			Setter = (component, value) => {
				if(this.propertyChain.Count == 0)
					return;
				object o = component;
				// Walks up to the object that owns the last property, and only that last property
				// is assigned.
				for(int i = 0; i < propertyChain.Count - 1; i++) {
					o = propertyChain[i].GetValue(o);
				}
				propertyChain.Last().SetValue(o, value);
			};
		}
	}
}
