/*
 * Receives anti-addiction results from the Java callback interface and passes each one, as an int
 * code and a string, to the delegate given at construction.
 */
using System;
using UnityEngine;

namespace AntiAddiction.StandAlone
{
    class AntiAddictionHandler : AndroidJavaProxy
    {
        Action<int, string> onAntiAddictionResult;
        public AntiAddictionHandler(Action<int, string> onAntiAddictionResult) : base("com.taptap.antisdk.AntiAddictionKit$AntiAddictionCallback")
        {
            this.onAntiAddictionResult = onAntiAddictionResult;
        }

        public override AndroidJavaObject Invoke(string methodName, object[] args)
        {
            // Calls for any other interface method are ignored, and every call returns null to
            // Java.
            if (methodName.Equals("onAntiAddictionResult"))
            {
                this.onAntiAddictionResult((int)args[0], (string)args[1]);
            }
            return null;
        }
    }
}
