// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject): a stand-in phone that answers getPhoneInfo; every other call, the pay requests among them, is recorded and never answered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Stand-in only: the calls made on the activity, "Method arg1 arg2...".</summary>
        public static readonly List<string> Calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            Calls.Add((methodName + " " + string.Join(" ", args)).Trim());
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            object answer = methodName == "getPhoneInfo" ? "StandIn_Phone_860000000000000_460000000000000_8613800000000_CMCC" : null;
            return (T)answer;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();

        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject { return (T)activity; }
    }
}
