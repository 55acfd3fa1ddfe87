// Stands in for the Unity engine's Instantiate: clones a GameObject tree with its components and
// their serialized field values (for scripts: public and [SerializeField] fields; for the engine's
// and the UI toolkit's own components: all their fields), re-pointing references that lead into
// the tree to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly object Skip = new object();

        public static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(srcRoot, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            Transform t = root.transform;
            t.localPosition = position ?? srcRoot.transform.position;
            t.localRotation = rotation ?? srcRoot.transform.rotation;
            t.localScale = srcRoot.transform.localScale;
            root.m_InScene = true;
            Player.AddRoot(root);
            if (root.activeInHierarchy) Player.ActiveChanged(root, true);
            return (Object)map[original];
        }

        /// <summary>Copies the nodes and makes the components (no life cycle yet: the copy is outside the scene).</summary>
        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            Transform st = src.transform, gt = go.transform;
            map[st] = gt;
            gt.localPosition = st.localPosition;
            gt.localRotation = st.localRotation;
            gt.localScale = st.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.m_Destroyed) continue;
                Transform ct = CloneTree(child.gameObject, map).transform;
                ct.m_Parent = gt;
                gt.m_Children.Add(ct);
            }
            return go;
        }

        private static bool IsStandIn(Type t)
        {
            string asm = t.Assembly.GetName().Name;
            return asm == "UnityEngine" || asm == "NGUI";
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool all = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || (!all && (f.IsInitOnly || !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))) continue;
                    object v = CloneValue(f.GetValue(src), f.FieldType, map, depth, all);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        /// <summary>The copy of one field's value, or Skip for what is not copied (the copy keeps
        /// what its constructor gave it). A script's fields follow the engine's serializer; the
        /// stand-ins' own classes are copied whole.</summary>
        private static object CloneValue(object v, Type type, Dictionary<object, object> map, int depth, bool standIn)
        {
            if (depth > 8) return Skip;
            if (v is Object || typeof(Object).IsAssignableFrom(type))
                return v != null && map.TryGetValue(v, out object copy) ? copy : v;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || v is string) return v;
            if (type.IsValueType) return v;
            if (typeof(Delegate).IsAssignableFrom(type)) return Skip;
            if (v == null)
            {
                // The engine's serializer never keeps a null array, list or serializable object of a script.
                if (!(type.IsArray || IsList(type) || IsCopiedClass(type, false))) return Skip;
                if (standIn || type.IsAbstract || !(type.IsArray || HasDefaultCtor(type))) return null;
                v = type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type, true);
            }
            // Because each copied object is registered in map, fields that share one instance end
            // up sharing one copy. The engine's serializer gives plain serializable classes no
            // shared identity, so there each such field gets its own copy after Instantiate.
            if (map.TryGetValue(v, out object seen)) return seen;
            Type rt = v.GetType();
            if (rt.IsArray)
            {
                Type et = rt.GetElementType();
                var src = (Array)v;
                Array arr = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object e = CloneValue(src.GetValue(i), et, map, depth + 1, standIn);
                    if (e == Skip) return Skip;
                    arr.SetValue(e, i);
                }
                return arr;
            }
            // Here a list or array whose elements are themselves lists or arrays is copied for a
            // script too. The engine does not serialize nested collections, so on Instantiate such
            // a field keeps whatever its constructor set.
            if (IsList(rt))
            {
                Type et = rt.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(rt);
                foreach (object item in (IList)v)
                {
                    object e = CloneValue(item, et, map, depth + 1, standIn);
                    if (e == Skip) return Skip;
                    list.Add(e);
                }
                return list;
            }
            if (standIn && v is IDictionary dict && rt.IsGenericType && rt.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                Type vt = rt.GetGenericArguments()[1];
                var copy = (IDictionary)Activator.CreateInstance(rt);
                foreach (DictionaryEntry e in dict)
                {
                    object val = CloneValue(e.Value, vt, map, depth + 1, true);
                    copy[e.Key] = val == Skip ? null : val;
                }
                return copy;
            }
            if (IsCopiedClass(rt, standIn))
            {
                object copy = HasDefaultCtor(rt) ? Activator.CreateInstance(rt, true) : RuntimeHelpers.GetUninitializedObject(rt);
                map[v] = copy;
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }

        /// <summary>A class copied field by field: a [Serializable] class of the game, or any class of a stand-in.</summary>
        private static bool IsCopiedClass(Type t, bool standIn)
        {
            if (!t.IsClass || typeof(Delegate).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly
                || (t.Namespace ?? "").StartsWith("System")) return false;
            return t.IsSerializable || standIn && IsStandIn(t);
        }

        private static bool HasDefaultCtor(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        private static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

    }
}
