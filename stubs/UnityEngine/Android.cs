// Stands in for Unity's Android Java bridge: static fields answered from a host dictionary; calls only print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Set by the host: GetStatic<T>(name) returns the value stored under the field's name.
        public static Dictionary<string, object> hostStatics = new Dictionary<string, object>();
        protected string m_Class;

        static AndroidJavaObject() { Engine.onReset += () => hostStatics.Clear(); }

        public AndroidJavaObject(string className, params object[] args) { m_Class = className; }

        public T GetStatic<T>(string fieldName)
        {
            object v;
            if (!hostStatics.TryGetValue(fieldName, out v)) return default(T);
            return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T));
        }
        public T Get<T>(string fieldName) { return GetStatic<T>(fieldName); }
        public void SetStatic<T>(string fieldName, T value) { hostStatics[fieldName] = value; }

        public void Call(string methodName, params object[] args) { Debug.Log("android " + m_Class + "." + methodName); }
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { Call(methodName, args); return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
