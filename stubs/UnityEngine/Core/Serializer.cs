// Stand-in for Unity's serializer: which fields a scene, a prefab and Instantiate carry, and the empty
// lists and objects it leaves in place of null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Unity serializes public and [SerializeField] fields of scripts (all fields of the engine's own
    /// types) holding values, strings, engine objects, lists, arrays and [Serializable] classes.
    /// </summary>
    static class Serializer
    {
        static readonly object Skip = new object();

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t is not null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Serializer).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly)
                        continue;
                    if (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        yield return f;
                }
            }
        }

        /// <summary>A new object by its constructor without arguments, or without a constructor when it has none.</summary>
        static object Create(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) is null
                ? RuntimeHelpers.GetUninitializedObject(type) : Activator.CreateInstance(type, true);
        }

        static bool IsList(Type type)
        {
            return type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
        }

        static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !typeof(Object).IsAssignableFrom(type) && !IsList(type)
                && type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System");
        }

        /// <summary>Gives every null serialized list, array and [Serializable] object an empty one.</summary>
        internal static void FillNulls(object target, int depth = 0)
        {
            if (depth > 7)
                return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type type = f.FieldType;
                object value = f.GetValue(target);
                if (value is null)
                {
                    if (type.IsArray)
                        value = Array.CreateInstance(type.GetElementType(), 0);
                    else if (IsList(type) || IsSerializableClass(type))
                        value = Create(type);
                    else
                        continue;
                    f.SetValue(target, value);
                }
                if (IsSerializableClass(type))
                    FillNulls(value, depth + 1);
                else if (IsList(type) && IsSerializableClass(type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0]))
                {
                    foreach (object item in (IList)value)
                    {
                        if (item is not null)
                            FillNulls(item, depth + 1);
                    }
                }
            }
        }

        /// <summary>Copies the serialized fields, pointing references inside the copied hierarchy at the copies.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object value = Copy(f.GetValue(from), f.FieldType, map, depth);
                if (value != Skip)
                    f.SetValue(to, value);
            }
        }

        static object Copy(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value is null)
                return null;
            if (value is Object o)
                return map.TryGetValue(o, out Object twin) ? twin : o;
            // Every value-typed field is copied whole here, whether or not its struct is
            // [Serializable], private fields inside it included, and Object references held inside
            // a struct still point at the originals. Unity serializes only [Serializable] structs,
            // field by field, and would redirect such references to the copies.
            if (type.IsValueType || value is string)
                return value;
            if (depth > 7)
                return Skip;
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                    copy.SetValue(Copy(source.GetValue(i), type.GetElementType(), map, depth + 1), i);
                return copy;
            }
            if (IsList(type))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(Copy(item, type.GetGenericArguments()[0], map, depth + 1));
                return copy;
            }
            // The copy takes the value's runtime type, so a derived instance stays derived.
            // Without [SerializeReference], Unity serializes by the field's declared type and
            // drops the derived part.
            if (IsSerializableClass(value.GetType()))
            {
                object copy = Create(value.GetType());
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}
