// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass) and the Android activity behind it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public virtual void Call(string methodName, params object[] args) { }
        public virtual T Call<T>(string methodName, params object[] args) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string m_className;
        public AndroidJavaClass(string className) { m_className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (m_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)AndroidActivity.Current;
            return default(T);
        }
    }

    /// <summary>
    /// The game's Android activity: logs each call. isAdReady and openAd answer "1#key" through
    /// AndroidAdCheck and JavaAdCallBack on the object named UnityCallJava on the next frame; a
    /// payment is never reported; every other call answers the default value.
    /// </summary>
    public sealed class AndroidActivity : AndroidJavaObject
    {
        internal static readonly AndroidActivity Current = new AndroidActivity();
        public static readonly List<string> Calls = new List<string>();

        public override void Call(string methodName, params object[] args)
        {
            Log(methodName, args);
            if (methodName == "isAdReady") EngineHost.SendMessageNextFrame("UnityCallJava", "AndroidAdCheck", "1#" + args[0]);
            if (methodName == "openAd") EngineHost.SendMessageNextFrame("UnityCallJava", "JavaAdCallBack", "1#" + args[0]);
        }

        public override T Call<T>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return default(T);
        }

        private static void Log(string methodName, object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log("[Android] " + call);
        }
    }
}
