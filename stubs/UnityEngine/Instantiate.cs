// Stand-in for the Unity engine (Object.Instantiate): clones a GameObject tree, copying the fields Unity serialises.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject || original is Component)
            {
                var source = original as GameObject ?? ((Component) original).gameObject;
                var root = CloneNodes(source, map);
                root.name = source.name + "(Clone)";
                foreach (var pair in map)
                {
                    if (pair.Key is Component c)
                    {
                        CopyFields(c, pair.Value, map, 0);
                    }
                }
                root.transform.Attach(parent);
                if (root.activeInHierarchy)
                {
                    Lifecycle.Propagate(root, true);
                }
                return (Object) map[original];
            }
            var copy = (Object) New(original.GetType());
            CopyFields(original, copy, map, 0);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>Creates the objects and components of the tree, with no lifecycle call yet.</summary>
        private static GameObject CloneNodes(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { _activeSelf = source._activeSelf };
            map[source] = go;
            foreach (var c in source._components)
            {
                if (c is Transform)
                {
                    map[c] = go.transform;
                    continue;
                }
                var copy = (Component) New(c.GetType());
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform._children)
            {
                CloneNodes(child.gameObject, map).transform.Attach(go.transform);
            }
            return go;
        }

        private static object New(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        /// <summary>Copies public and [SerializeField] fields of every base type; other fields keep their initial values.</summary>
        private static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            for (var t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serialisable(f.FieldType))
                    {
                        f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
                    }
                }
            }
        }

        private static bool Serialisable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && Serialisable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serialisable(t.GetGenericArguments()[0]);
            }
            return t.Assembly != typeof(object).Assembly && !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>Objects inside the cloned tree are remapped to their copies; others are kept.</summary>
        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            // Null is copied as null here; Unity's serializer does not keep null in a string,
            // array, List or [Serializable] class field, and gives the clone an empty string, an
            // empty collection or a new instance instead.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            if (depth > 10)
            {
                return null;
            }
            if (value is UnityEventBase)
            {
                return New(value.GetType());
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList) New(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            var inner = New(value.GetType());
            CopyFields(value, inner, map, depth + 1);
            return inner;
        }
    }
}
