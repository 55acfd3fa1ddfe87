// Stands in for the Unity engine's Resources: loads <root>/Assets/Resources/<name>.prefab (a text
// view, built into a GameObject template outside the scene; Instantiate it to use it) or
// <name>.txt / <name>.bytes (a TextAsset). A name with no file loads as null.
//
// View format, one line per node:   path: [inactive] [layer=Name] Type Type(field=value,...)
// "." is the root; intermediate nodes of a path are made empty; "inactive" marks a node that the
// editor left switched off, "layer=Name" gives it a layer; a GameObject/Transform/Component field
// takes a path relative to the root (so does a field of the base type Object when such a node
// exists); an art field (clip, texture, material) a blank one of that name (a clip written
// "name>Function" has an end event calling Function); an array or list field takes its elements
// separated by spaces; other values are parsed to the field's type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (s_Loaded.TryGetValue(path, out Object cached) && cached && systemTypeInstance.IsInstanceOfType(cached)) return cached;
            string baseName = Path.Combine(Application.dataPath, "Resources", path);
            Object asset = null;
            if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && File.Exists(baseName + ".prefab"))
                asset = LoadView(Path.GetFileName(path), File.ReadAllLines(baseName + ".prefab"));
            else if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in new[] { ".txt", ".bytes" })
                    if (File.Exists(baseName + ext))
                    {
                        asset = new TextAsset(File.ReadAllBytes(baseName + ext)) { name = Path.GetFileName(path) };
                        break;
                    }
            if (asset != null) s_Loaded[path] = asset;
            return asset;
        }

        /// <summary>Forgets the loaded assets; they load afresh next time.</summary>
        public static void UnloadUnusedAssets() { s_Loaded.Clear(); }

        /// <summary>Every object of the type: on the scene's objects (inactive too) and among the loaded assets.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = new List<Object>();
            var gos = new List<GameObject>(Player.AllObjects(true));
            foreach (Object a in s_Loaded.Values)
            {
                if (a is GameObject t) gos.AddRange(t.Subtree(true));
                else if (type.IsInstanceOfType(a) && !found.Contains(a)) found.Add(a);
            }
            foreach (GameObject go in gos)
            {
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        // ---- views ----

        internal static GameObject LoadView(string name, string[] lines)
        {
            var root = new GameObject(name, false);
            var refs = new List<System.Action>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                if (colon < 0) continue;
                GameObject node = Node(root, line.Substring(0, colon).Trim(), true);
                string rest = line.Substring(colon + 1);
                int i = 0;
                while (i < rest.Length)
                {
                    if (char.IsWhiteSpace(rest[i])) { i++; continue; }
                    int start = i;
                    while (i < rest.Length && !char.IsWhiteSpace(rest[i]) && rest[i] != '(') i++;
                    string typeName = rest.Substring(start, i - start);
                    string args = null;
                    if (i < rest.Length && rest[i] == '(')
                    {
                        int close = rest.IndexOf(')', i);
                        if (close < 0) close = rest.Length;
                        args = rest.Substring(i + 1, Math.Max(0, close - i - 1));
                        i = close + 1;
                    }
                    if (typeName == "inactive")
                    {
                        node.m_ActiveSelf = false;
                        continue;
                    }
                    if (typeName.StartsWith("layer="))
                    {
                        node.layer = LayerMask.NameToLayer(typeName.Substring(6));
                        continue;
                    }
                    Type type = Player.FindType(typeName);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        Debug.LogWarning("View " + name + ": no component type " + typeName);
                        continue;
                    }
                    Component c = node.GetComponent(type) ?? node.AddComponent(type);
                    if (args == null) continue;
                    foreach (string pair in args.Split(','))
                    {
                        int eq = pair.IndexOf('=');
                        if (eq < 0) continue;
                        string field = pair.Substring(0, eq).Trim(), value = pair.Substring(eq + 1).Trim();
                        refs.Add(() => SetMember(root, c, field, value));
                    }
                }
            }
            foreach (System.Action set in refs) set();
            return root;
        }

        /// <summary>The node at a path under root ("." is root), made (empty) when missing and create is set.</summary>
        private static GameObject Node(GameObject root, string path, bool create)
        {
            Transform t = root.transform;
            if (path == "." || path.Length == 0) return root;
            foreach (string part in path.Split('/'))
            {
                if (part == "." || part.Length == 0) continue;
                Transform next = t.Find(part);
                if (next == null)
                {
                    if (!create) return null;
                    next = new GameObject(part, false).transform;
                    next.SetParent(t, false);
                }
                t = next;
            }
            return t.gameObject;
        }

        private static void SetMember(GameObject root, Component c, string name, string text)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(c, Parse(root, f.FieldType, text)); return; }
                PropertyInfo p = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) { p.SetValue(c, Parse(root, p.PropertyType, text)); return; }
            }
            Debug.LogWarning("View " + root.name + ": " + c.GetType().Name + " has no field " + name);
        }

        private static object Parse(GameObject root, Type type, string text)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Node(root, text, false);
                if (go == null || type == typeof(GameObject)) return go;
                return go.GetComponent(type);
            }
            if (type == typeof(string)) return text;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // a list field (an NGUI popup's items) is written as an array is
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (object item in (Array)Parse(root, type.GetGenericArguments()[0].MakeArrayType(), text)) list.Add(item);
                return list;
            }
            if (type == typeof(Object))
            {
                // a field of the base type takes the object at the path, as the editor sets it
                GameObject node = Node(root, text, false);
                if (node != null) return node;
            }
            if (type.IsArray)
            {
                string[] items = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int k = 0; k < items.Length; k++) array.SetValue(Parse(root, type.GetElementType(), items[k]), k);
                return array;
            }
            if (typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                // art named in a view (a clip, a texture, a material) is a blank placeholder of that name
                Object art = (Object)Activator.CreateInstance(type);
                int end = text.IndexOf('>');
                art.name = end < 0 ? text : text.Substring(0, end);
                if (art is AnimationClip clip && end >= 0) clip.endEvent = text.Substring(end + 1);
                return art;
            }
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                string[] p = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                float F(int k) { return k < p.Length ? float.Parse(p[k], CultureInfo.InvariantCulture) : 0f; }
                if (type == typeof(Vector2)) return new Vector2(F(0), F(1));
                return new Vector3(F(0), F(1), F(2));
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
