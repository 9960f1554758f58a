// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject). It stands for the game's
// Android activity and its ad network, which are not rebuilt: a call is printed and no ad is shown.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string name;
        public AndroidJavaObject(string name) { this.name = name; }
        public FieldType GetStatic<FieldType>(string fieldName) => (FieldType)(object)new AndroidJavaObject(fieldName);
        public void Call(string methodName, params object[] args) => Debug.Log($"{name}.{methodName}()");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
