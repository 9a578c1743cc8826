// Stands in for Unity's AndroidJNI, AndroidJNIHelper, AndroidJavaObject, AndroidJavaClass and jvalue: there is no Java VM here, so every call throws.
using System;
#pragma warning disable CS8981

namespace UnityEngine
{
    public struct jvalue { }

    static class NoJavaVM
    {
        public static Exception Error(string what) => new Exception("JNI: no Java VM, not running on an Android device (" + what + ")");
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name) => throw NoJavaVM.Error(name);
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) => throw NoJavaVM.Error("CallObjectMethod");
        public static string CallStringMethod(IntPtr obj, IntPtr methodID, jvalue[] args) => throw NoJavaVM.Error("CallStringMethod");
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) => throw NoJavaVM.Error(methodName);
    }

    public class AndroidJavaObject : IDisposable
    {
        protected AndroidJavaObject() { }
        public T GetStatic<T>(string fieldName) => throw NoJavaVM.Error(fieldName);
        public IntPtr GetRawObject() => throw NoJavaVM.Error("GetRawObject");
        /// <summary>
        /// Dispose does nothing here, unlike Unity's, which frees the Java object reference it
        /// holds.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => throw NoJavaVM.Error(className);
    }
}
