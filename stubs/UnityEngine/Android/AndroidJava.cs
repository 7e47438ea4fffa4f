// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy, AndroidJavaRunnable):
// a Java class name is served by the C# class of the same full name under the namespace Java (Java/Plugins.cs);
// Call/CallStatic/GetStatic/Set reach its members by name through reflection, as JNI reaches Java's.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        internal readonly object obj;
        internal AndroidJavaObject(object o) { obj = o; }
        public AndroidJavaObject(string className, params object[] args) { obj = Activator.CreateInstance(Class(className), args.Select(Unwrap).ToArray()); }

        internal static Type Class(string name)
        {
            return typeof(AndroidJavaObject).Assembly.GetType("Java." + name) ?? throw new Exception("java.lang.ClassNotFoundException: " + name);
        }
        static object Unwrap(object a) { return a is AndroidJavaObject j ? j.obj : a; }
        static T As<T>(object r)
        {
            if (r == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(r);
            return r is T t ? t : (T)Convert.ChangeType(r, typeof(T));
        }
        object Invoke(string name, object[] args)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy; // Java finds inherited statics too
            Type type = obj as Type ?? obj.GetType();
            MethodInfo m = type.GetMethods(all).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + type.Name + "." + name);
            object[] a = args.Select(Unwrap).Select((v, i) => v is IConvertible && m.GetParameters()[i].ParameterType != typeof(object)
                ? Convert.ChangeType(v, m.GetParameters()[i].ParameterType) : v).ToArray();
            try { return m.Invoke(m.IsStatic ? null : obj, a); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
        MemberInfo Field(string name) { return (obj as Type ?? obj.GetType()).GetMember(name).First(); }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args)); }
        public T GetStatic<T>(string fieldName) { return As<T>(((FieldInfo)Field(fieldName)).GetValue(null)); }
        public void Set<T>(string fieldName, T val) { ((FieldInfo)Field(fieldName)).SetValue(obj, val); }
        public void Dispose() { }
    }

    /// <summary>A Java class: its static members.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Class(className)) { }
    }

    /// <summary>A C# object handed to Java as an implementation of the named Java interface.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        /// <summary>What Java calls: the method of this name, found by reflection as Unity does.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, args);
            return null;
        }
    }
}
