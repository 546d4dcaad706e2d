/*
 * Maps chart element objects to designer model objects. On first use it builds a lookup from each
 * ChartElementModel descendant's ModelOf attribute, keyed by the chart element type that attribute
 * names. GetModel first asks an optional CustomModelProvider for a model. If that gives nothing,
 * it walks the element's type up to the nearest type declared in the Chart assembly, looks it up,
 * and constructs the registered model type from the element and the provider.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CYMENEX.XtraCharts.Designer;
using CYMENEX.XtraCharts.Native;

namespace CYMENEX.XtraCharts
{
    public static class ModelHelper
    {
        /// <summary>
        /// Keyed by chart element type with the model type as value; stays null until the first
        /// CreateModelByInstanceAndType call fills it.
        /// </summary>
        private static Dictionary<Type, Type> modelTypesDictionary;

        private static void CreateModelTypesDictionary()
        {
            modelTypesDictionary = new Dictionary<Type, Type>();
            foreach (Type d in ReflectionHelper.GetTypeDescendants(typeof(ChartElementModel)))
            {
                object[] attrs = d.GetCustomAttributes(typeof(CYMENEX.XtraCharts.Designer.Native.ModelOfAttribute), true);
                // Descendants without a ModelOf attribute are skipped, and only the first
                // attribute is read; two models naming the same element type make Add throw
                // ArgumentException.
                if (attrs.Length >= 1)
                {
                    Type objectType = ((CYMENEX.XtraCharts.Designer.Native.ModelOfAttribute)attrs[0]).ChartElementType;
                    modelTypesDictionary.Add(objectType, d);
                }
            }
        }

        private static T GetCustomModel<T>(object chartElement, CustomModelProvider customModelProvider) where T : ChartElementModel
        {
            // With a null element or no provider this returns null for the reference type T, which
            // tells GetModel to fall back to the built-in lookup.
            if (chartElement != null && customModelProvider != null)
            {
                Type type = chartElement.GetType();
                return (T)customModelProvider.CreateModel(type, chartElement);
            }
            return default(T);
        }

        /// <summary>
        /// Recurses through BaseType until it reaches a type from chartAssembly, so a subclass
        /// defined elsewhere resolves to its nearest built-in ancestor; if no ancestor qualifies it
        /// returns null.
        /// </summary>
        private static Type GetDefaultType(Type type, Assembly chartAssembly)
        {
            if (type.Assembly == chartAssembly)
            {
                return type;
            }
            if (type.BaseType != null)
            {
                return GetDefaultType(type.BaseType, chartAssembly);
            }
            return null;
        }

        public static ChartElementModel CreateModelByInstanceAndType(object chartElement, Type type, CustomModelProvider customModelProvider)
        {
            if (modelTypesDictionary == null)
            {
                CreateModelTypesDictionary();
            }
            type = GetDefaultType(type, typeof(Chart).Assembly);
            if (type == null || !modelTypesDictionary.TryGetValue(type, out Type modelType))
            {
                return null;
            }
            // NonPublic is included so model types whose (element, provider) constructor is not
            // public can still be instantiated.
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            return (ChartElementModel)Activator.CreateInstance(modelType, flags, null, new object[] { chartElement, customModelProvider }, null);
        }

        public static ChartElementModel CreateModelInstance(object chartElement, CustomModelProvider customModelProvider)
        {
            if (chartElement == null)
            {
                return null;
            }
            return CreateModelByInstanceAndType(chartElement, chartElement.GetType(), customModelProvider);
        }

        public static T GetModel<T>(object chartElement, CustomModelProvider customModelProvider) where T : ChartElementModel
        {
            T val = GetCustomModel<T>(chartElement, customModelProvider);
            if (val == null)
            {
                val = (T)CreateModelInstance(chartElement, customModelProvider);
            }
            return val;
        }
    }
}
