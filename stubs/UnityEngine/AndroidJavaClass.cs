// Stand-in for UnityEngine.AndroidJavaClass: a Java class by name, here one of the C# stand-ins in
// stubs/Sdk.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        private static readonly Dictionary<string, Type> _classes = new Dictionary<string, Type>
        {
            { "com.lorviro.meltalia.manager.SDKManager", typeof(Sdk.SDKManager) },
            { "com.sdk.sogoVoice.SogoVoice", typeof(Sdk.SogoVoice) },
            { "com.u8.sdk.FourThreeSDK", typeof(Sdk.FourThreeSDK) },
            { "com.aldano.Util.RestartUtil", typeof(Sdk.RestartUtil) }
        };

        public AndroidJavaClass(string className) : base(FindClass(className), null)
        {
        }

        private static Type FindClass(string className)
        {
            Type type;
            if (!_classes.TryGetValue(className, out type))
            {
                // Only these four names resolve, and others throw InvalidOperationException, where
                // Unity throws AndroidJavaException.
                throw new InvalidOperationException("java.lang.ClassNotFoundException: " + className);
            }
            return type;
        }
    }
}
