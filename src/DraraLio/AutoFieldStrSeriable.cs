/*
 * Writes and reads an object's instance fields to and from a Command buffer by reflection, so a
 * subclass gets a binary format without hand-written code. Serialize walks every public and
 * non-public instance field and passes each value to toCommand, which picks a writer by the
 * value's runtime type. Unserialize walks the same field list and asks _toValue for a value of
 * each field's declared type. Only order links the two, so the reader must see the same fields in
 * the same order as the writer. Lists carry a 16-bit count, and nested subclasses recurse through
 * the same two methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using Gt2.Common;
using Gt2.Serialization;

namespace DraraLio
{
    /// <summary>
    /// Base class for types whose whole field layout is the wire format. A subclass needs a public
    /// parameterless constructor, because _toValue builds nested instances with
    /// Activator.CreateInstance.
    /// </summary>
    public class AutoFieldStrSeriable
    {
        public AutoFieldStrSeriable()
        {
        }

        /// <summary>
        /// Fields are written in GetFields order with no names or tags, so adding, removing or
        /// reordering a field changes the format for both sides. A null field value throws from
        /// obj.GetType inside toCommand.
        /// </summary>
        public virtual void Serialize(Command cmd)
        {
            FieldInfo[] fieldInfoArray = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            foreach(FieldInfo field in fieldInfoArray)
            {
                toCommand(field.GetValue(this) , cmd);
            }
        }

        /// <summary>
        /// Overwrites every field in the same order Serialize wrote them. A read failure propagates
        /// and leaves the fields read before it already assigned.
        /// </summary>
        public virtual void Unserialize(Command cmd)
        {
            FieldInfo[] fieldInfoArray = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

            foreach(FieldInfo field in fieldInfoArray)
            {
                field.SetValue(this , _toValue(cmd , field.FieldType));
            }
        }


        /// <summary>
        /// Maps a declared type to the matching Command read. Int64, UInt64 and arrays always
        /// throw. So does a generic type other than List&lt;T&gt;, and any type that is neither a
        /// listed primitive nor a strict subclass of this class; AutoFieldStrSeriable itself fails
        /// IsSubclassOf.
        /// </summary>
        static object _toValue(Command src, Type type)
        {
            try
            {
                if (type == typeof(string))
                {
                    return src.ReadString(StringType.WIDE);
                }
                if (type == typeof(Int16))
                {
                    return src.ReadInt16();
                }
                if (type == typeof(Int32))
                {
                    return src.ReadInt32();
                }
                if (type == typeof(Int64))
                {
                    throw new System.Exception("unserialize unsupport type int 64");
                }
                if (type == typeof(UInt16))
                {
                    return src.ReadUint16();
                }
                if (type == typeof(UInt32))
                {
                    return src.ReadUint32();
                }
                if (type == typeof(UInt64))
                {
                    throw new System.Exception("unserialize unsupport type uint 64");
                }
                if (type == typeof(float))
                {
                    return src.ReadFloat();
                }
                if (type == typeof(double))
                {
                    return src.ReadDouble();
                }
                if (type == typeof(byte))
                {
                    return src.ReadUint8();
                }
                if (type == typeof(sbyte))
                {
                    return src.ReadInt8();
                }
                if (type == typeof(char))
                {
                    // char is carried as one byte, so only values 0..255 round trip.
                    return (char)(byte)src.ReadInt8();
                }
                if (type == typeof(bool))
                {
                    return src.ReadBoolean();
                }
                if (type.IsArray)
                {
                    throw new System.Exception("unserialize unsupport type array");
                }
                if (type.IsGenericType)
                {
                    if (type.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        // The count is a UInt16, so a stored list holds at most 65535 entries.
                        // Each element is then read recursively by the type argument, so a
                        // List<List<int>> reads back element by element.
                        UInt16 count = src.ReadUint16();

                        Type subType = type.GetGenericArguments()[0];
                        // The element type is known only at run time, so the list is built from it
                        // and Add is looked up by reflection.
                        Type listType = typeof(List<>).MakeGenericType(new[] { subType }); 
                        object list = Activator.CreateInstance(listType);
                        
                        var addFunc = list.GetType().GetMethod("Add");

                        // One argument array is reused for every Add call, and each element
                        // overwrites slot 0.
                        object[] arguObj = new object[1];

                        for (int i = 0; i < count; ++i)
                        {
                            try
                            {                                                                
                                arguObj[0] = _toValue(src , subType);
                                addFunc.Invoke(list , arguObj);
                            }
                            catch(Exception e)
                            {
                                MGGameLog.Error("unserialize failed! type: " + subType + ", error:" + e.Message);
                                throw e;
                            }
                        }
                        
                        return list;
                    }
                }
                else if (type.IsSubclassOf(typeof(AutoFieldStrSeriable)))
                {
                    // A nested value is built as a fresh instance, and its own Unserialize, which
                    // a subclass may override, reads its fields from the same stream.
                    object instance = Activator.CreateInstance(type);
                    AutoFieldStrSeriable autoSerializeField = instance as AutoFieldStrSeriable;
                    autoSerializeField.Unserialize(src);

                    return instance;
                }
            }
            catch(Exception e)
            {
                throw e;
            }
            // Reached for a generic type other than List<T> and for any type that no branch above
            // matched.
            throw new Exception(String.Format("serialize unknown type: {0}", type));
        }

        /// <summary>
        /// Chooses the writer from the value's runtime type, not the field's declared type, and
        /// recurses into lists and nested subclasses. Each branch mirrors one read in _toValue.
        /// Int64 and UInt64 have no branch here and fall through to the final unsupported-type
        /// exception.
        /// </summary>
        public static void toCommand(object obj, Command cmd)
        {          
            try
            {
                Type objType = obj.GetType();

                if (objType.IsGenericType)
                {
                    if (objType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        IList listObj = obj as IList;
                        // Convert.ToUInt16 throws OverflowException when a list has more than
                        // 65535 elements, which keeps the count within the UInt16 that _toValue
                        // reads back.
                        cmd.WriteUint16(Convert.ToUInt16(listObj.Count));

                        for (int i = 0; i < listObj.Count; ++i)
                        {
                            // Each element is written by its own runtime type, so a null element
                            // throws from GetType.
                            toCommand(listObj[i], cmd);
                        }                        
                    }
                    else
                    {
                        throw new Exception(String.Format("serialize failed!, unsupport type({0})", objType.ToString()));
                    }
                }
                else
                {
                    if (objType.IsArray)
                    {
                        throw new System.Exception("serialize failed, unsupport type: Array");
                    }
                    else if(objType.IsSubclassOf(typeof(AutoFieldStrSeriable)))
                    {
                        AutoFieldStrSeriable tab = obj as AutoFieldStrSeriable;
                        // Calls the virtual Serialize, so an override in the nested subclass
                        // decides what is written.
                        tab.Serialize(cmd);
                    }
                    else if(objType == typeof(string))
                    {
                        // Strings are written and read with StringType.WIDE, and the two sides
                        // must use the same StringType.
                        cmd.WriteString((string)obj , StringType.WIDE);
                    }
                    else if(objType == typeof(bool))
                    {
                        cmd.WriteBoolean((bool)obj);
                    }
                    else if(objType == typeof(Int32))
                    {
                        cmd.WriteInt32((Int32)obj);
                    }
                    else if(objType == typeof(Int16))
                    {
                        cmd.WriteInt16((Int16)obj);
                    }
                    else if(objType == typeof(UInt16))
                    {
                        cmd.WriteUint16((UInt16)obj);
                    }
                    else if(objType == typeof(UInt32))
                    {
                        cmd.WriteUint32((UInt32)obj);
                    }
                    else if(objType == typeof(float))
                    {
                        cmd.WriteFloat((float)obj);
                    }
                    else if(objType == typeof(double))
                    {
                        cmd.WriteDouble((double)obj);
                    }
                    else if(objType == typeof(byte))
                    {
                        cmd.WriteUint8((byte)obj);
                    }
                    else if(objType == typeof(char))
                    {
                        // A char above 255 does not fit the byte and throws OverflowException.
                        cmd.WriteInt8((sbyte)Convert.ToByte((char)obj));
                    }
                    else if(objType == typeof(sbyte))
                    {
                        cmd.WriteInt8((sbyte)obj);
                    }
                    else
                    {
                        throw new Exception(String.Format("serialize failed!, unsupport type({0})", objType.ToString()));
                    }
                }
            }
            catch(Exception e)
            {
                throw e;
            }
        }
    }
}
