// Stand-in for the Unity engine's AndroidJavaObject and AndroidJavaClass as they are on a desktop
// player: there is no Java VM, so making one fails as the engine's does there.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new Exception("JNI: Init'd " + GetType().Name + " with null ptr!");
        }

        public void Call(string methodName, params object[] args)
        {
            throw new Exception("JNI: Init'd " + GetType().Name + " with null ptr!");
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            throw new Exception("JNI: Init'd " + GetType().Name + " with null ptr!");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
