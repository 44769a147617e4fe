// Stand-in for the Android bridge (UnityEngine.AndroidJavaClass/AndroidJavaObject) and the
// activity behind it, with no ad SDKs: the activity prints each call with its arguments, runs
// runOnUiThread's runnable, answers UBackPressed with false, and reports every rewarded video
// (UShowReward) as watched; android.widget.Toast prints its text.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject("currentActivity");
        readonly string className;
        readonly object[] state;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            state = args;
        }

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            if (className == "android.widget.Toast" && methodName == "show")
            {
                Console.WriteLine("toast: " + state[1]);
            }
            else if (methodName == "runOnUiThread")
            {
                ((AndroidJavaRunnable)args[0])();
            }
            else if (this == activity)
            {
                Console.WriteLine("activity: " + methodName + "(" + string.Join(", ", args) + ")");
                if (methodName == "UShowReward")
                {
                    // No video plays: it is reported watched, then closed.
                    var sdk = GameObject.Find("SDKManager");
                    sdk.SendMessage("onAdClick", args[0].ToString());
                    sdk.SendMessage("onAdClose", args[0].ToString());
                }
            }
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            object value = fieldName == "currentActivity" ? activity : (object)0;
            return (T)value;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className, args);
        }

        public override string ToString() { return className; }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
