// Unity engine stand-in: AndroidJavaClass and AndroidJavaObject, and behind them a stand-in for the phone's SDK.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        /// <summary>Calls on the current activity reach the phone SDK stand-in.</summary>
        public void Call(string methodName, params object[] args)
        {
            PhoneSdk.Handle(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>
    /// Stand-in for the phone's SDK: it answers by SendMessage to the object named CallbackObject, as the SDK does.
    /// A purchase answers unpaid unless a test's own call sets AnswerPaid.
    /// </summary>
    public static class PhoneSdk
    {
        public const string Separator = "IUU1024IUU";
        public static string CallbackObject = "TGameSDKCallBack";
        public static string PartnerId = "self";
        public static string OpenId = "player1";
        public static string SdkToken = "sdk-token";
        public static string SdkVersion = "1.0.1";
        public static bool AnswerPaid;

        internal static void Handle(string methodName, object[] args)
        {
            Debug.Log("PhoneSdk." + methodName);
            switch (methodName)
            {
                case "_initTGameSDK":
                    Send("SdkVersion", SdkVersion);
                    break;
                case "_loginTGameSDK":
                    Send("TokenArr", "start");
                    Send("TokenArr", "set" + Separator + "openid" + Separator + OpenId);
                    Send("TokenArr", "set" + Separator + "token" + Separator + SdkToken);
                    Send("TokenArr", "done");
                    Send("PartnerId", PartnerId);
                    break;
                case "_logoutTGameSDK":
                    Send("Logout", null);
                    break;
                case "_buyTGameSDK":
                    Send(AnswerPaid ? "PurchasedSuccess" : "PurchasedFail", null);
                    break;
            }
        }

        private static void Send(string methodName, string value)
        {
            GameObject target = GameObject.Find(CallbackObject);
            if (target != null)
            {
                target.SendMessage(methodName, value);
            }
        }
    }
}
