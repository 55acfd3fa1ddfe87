// Stands in for the Unity engine's assets that code loads: TextAsset (a text or binary file),
// ScriptableObject (a data object) and AssetBundle (a downloaded bundle whose main asset is its data).
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }

        internal TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }

        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }

        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public sealed class AssetBundle : Object
    {
        private readonly Object m_MainAsset;

        private AssetBundle(Object mainAsset) { m_MainAsset = mainAsset; }

        /// <summary>A bundle made from downloaded bytes: its main asset is those bytes as a TextAsset.</summary>
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return binary == null ? null : new AssetBundle(new TextAsset(binary) { name = "mainAsset" });
        }

        public Object mainAsset { get { return m_MainAsset; } }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && m_MainAsset != null) Destroy(m_MainAsset);
        }
    }
}
