// Compile-only stand-ins for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy, AndroidJavaRunnable). There is no Java VM here; the game's non-Android
// branches are the ones that run, and any call on these throws.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { throw new PlatformNotSupportedException("no Java VM"); }
        protected AndroidJavaObject() { }
        public void Call(string method, params object[] args) { throw new PlatformNotSupportedException("no Java VM"); }
        public T GetStatic<T>(string field) { throw new PlatformNotSupportedException("no Java VM"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new PlatformNotSupportedException("no Java VM"); }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }
}
