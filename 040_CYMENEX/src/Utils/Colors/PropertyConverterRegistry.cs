using System;
using System.Collections.Generic;
using System.Text;

namespace CYMENEX.Utils.Colors
{
    internal class PropertyConverterRegistry
    {
        private Dictionary<Type, Object> _Converters;

        public PropertyConverterRegistry()
        {
            _Converters = new Dictionary<Type, Object>();
        }

        private TSource TryCastToSource<TSource>(Object dst)
        {
            try
            {
                return (TSource)dst;
            }
            catch(InvalidCastException)
            {
                // A failed cast yields the type's default instead of throwing.
                return default(TSource);
            }
        }

        public void Register<TSource>(IPropertyConverter converter, bool replaceExisting)
        {
            Type sourceType = typeof(TSource);
            // Without replaceExisting the first registration is kept silently, which also keeps
            // Add below from throwing on a duplicate key.
            if(_Converters.ContainsKey(sourceType))
            {
                if(replaceExisting)
                {
                    _Converters.Remove(sourceType);
                }else
                {
                    return;
                }
            }
            _Converters.Add(sourceType, converter);
        }

        public IPropertyConverter GetConverter<TSource>()
        {
            return GetConverter(typeof(TSource)); 
        }

        //returns matching Converter for sourceType or its BaseType
        public IPropertyConverter GetConverter(Type type)
        {
            if (type == null)
            {
                return null;
            }

            Object value;
            if(_Converters.TryGetValue(type, out value))
            {
                return (IPropertyConverter)value;
            }else //if not exact match, then try to find base-type converter
            {
                // Only the class chain is searched, not interfaces, and the nearest registered
                // ancestor wins, so a converter for a base class also serves every subclass that
                // has none of its own.
                for(Type t = type.BaseType; t != null; t = t.BaseType)
                {
                    if (_Converters.TryGetValue(t, out value))
                    {
                        return (IPropertyConverter)value;
                    }
                }
            }
                return null;
        }

        // used when only the source object is available, not the source type
        // in this case use the runtime type of the object to get the converter
        public object Convert(object src)
        {
            if(src == null)
            {
                return null;
            }

            IPropertyConverter converter = GetConverter(src.GetType());
            if(converter == null)
            {
                // With no converter the object passes through unchanged.
                return src;
            }
            return converter.Convert(src);
        }

        public TSource ConvertBack<TSource>(object dst)
        {
            IPropertyConverter converter = GetConverter<TSource>();
            if(converter == null)
            {
                //if no converter for the source type, try cast
                return TryCastToSource<TSource>(dst);
            }
            // Unlike the cast path above, a mismatched result here throws.
            return (TSource)converter.ConvertBack(dst);
        }
    }
}
