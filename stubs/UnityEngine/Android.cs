// Stands in for Unity's Android Java bridge: static fields answered from a host dictionary.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // Set by the host: GetStatic<T>(name) returns the value stored under the field's name.
        public static Dictionary<string, object> hostStatics = new Dictionary<string, object>();

        static AndroidJavaObject() { Engine.onReset += () => hostStatics.Clear(); }

        public AndroidJavaObject(string className, params object[] args) { }

        public T GetStatic<T>(string fieldName)
        {
            object v;
            if (!hostStatics.TryGetValue(fieldName, out v)) return default(T);
            return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T));
        }
    }
}
