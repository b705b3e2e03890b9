// Stand-in for UnityEngine.AndroidJavaObject (the JNI bridge): calls go by name to the C# stand-ins
// of the Java classes (stubs/Sdk).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly Type _type;
        private readonly object _instance;

        internal AndroidJavaObject(Type type, object instance)
        {
            _type = type;
            _instance = instance;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, false, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(Invoke(methodName, false, args));
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Convert<ReturnType>(Invoke(methodName, true, args));
        }

        /// <summary>
        /// Empty here, while Unity's Dispose frees the Java reference.
        /// </summary>
        public void Dispose()
        {
        }

        private object Invoke(string methodName, bool isStatic, object[] args)
        {
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            foreach (MethodInfo m in _type.GetMethods(flags))
            {
                // Matches by name and argument count only, not by the argument types that Unity's
                // JNI signature uses; an unknown name throws InvalidOperationException, where
                // Unity throws AndroidJavaException.
                if (m.Name == methodName && m.GetParameters().Length == args.Length)
                {
                    try
                    {
                        return m.Invoke(isStatic ? null : _instance, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        throw e.InnerException;
                    }
                }
            }
            throw new InvalidOperationException("java.lang.NoSuchMethodError: " + _type.Name + "." + methodName);
        }

        private static ReturnType Convert<ReturnType>(object result)
        {
            if (typeof(ReturnType) == typeof(AndroidJavaObject))
            {
                return (ReturnType)(object)(result == null ? null : new AndroidJavaObject(result.GetType(), result));
            }
            return (ReturnType)result;
        }
    }
}
