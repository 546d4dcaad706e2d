/*
 * Marks a component class with its serialization order. An unset Order and the shared Unknown
 * instance hold the largest int, so unmarked types sort last.
 */
using System;
namespace CYMENEX.Utils{[global::System.AttributeUsageAttribute(global::System.AttributeTargets.Class, AllowMultiple=false, Inherited=true)]
public sealed class SerializationOrderAttribute : global::System.Attribute
{
    public static readonly SerializationOrderAttribute Unknown=new global::CYMENEX.Utils.SerializationOrderAttribute();
    private int orderCore=2147483647;
    public int Order{get{return orderCore;}set{orderCore=value;}}
    public SerializationOrderAttribute() : base()
    {
    }
}}
