/*
 * Orders components by the Order of their SerializationOrderAttribute, whether declared on the
 * type or inherited. A type without exactly one such attribute gets Unknown and so compares as the
 * largest int, which ties it with other unmarked types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace CYMENEX.Utils{public class SerializationOrderComparer : global::System.Collections.Generic.IComparer<global::System.ComponentModel.Component>
{
    public int Compare(global::System.ComponentModel.Component x, global::System.ComponentModel.Component y)
    {
        // The same instance, including two nulls, is equal without any attribute lookup.
        if(global::System.Object.ReferenceEquals(x, y)){return 0;}
        var first=global::CYMENEX.Utils.SerializationOrderComparer.GetSerializationOrderAttribute(@x);
        var second=global::CYMENEX.Utils.SerializationOrderComparer.GetSerializationOrderAttribute(@y);
        return first.Order.CompareTo(second.Order);
    }
    static global::CYMENEX.Utils.SerializationOrderAttribute GetSerializationOrderAttribute(object component)
    {
        var customAttributes=component.GetType().GetCustomAttributes(typeof(global::CYMENEX.Utils.SerializationOrderAttribute), true);
        if(customAttributes.Length != 1){return global::CYMENEX.Utils.SerializationOrderAttribute.Unknown;}
        return (global::CYMENEX.Utils.SerializationOrderAttribute)customAttributes[0];
    }
    public SerializationOrderComparer() : base()
    {
    }
}}
