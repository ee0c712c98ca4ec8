/*
 * Wraps the native valdedor_sdk_4_game library in static methods that write a Debug.Log line and
 * then forward to the matching imported function. Exit-game callbacks are registered by handing
 * the caller's MonoBehaviour and method, together with the native setter, to
 * Yodo1Callback.SetCallback. The native setter takes an object name and a method name as strings.
 * ExitCallbackParams turns a callback string into a CancelExit or ConfirmExit result.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Yodo1SDK
{
    public class Valdedor4GameBasic
    {
        public class ExitCallbackParams : Yodo1CallbackParams
        {
            public enum Result
            {
                CancelExit = 0,
                ConfirmExit = 1
            }

            public Result result;

            public ExitCallbackParams(string s)
            {
                // The cast reads what only after ParseFromString has run. A what of 1 gives
                // ConfirmExit and 0 gives CancelExit; any other number casts to an unnamed Result
                // value.
                ParseFromString(s);
                result = (Result)what;
            }
        }

        [DllImport("valdedor_sdk_4_game")]
        private static extern String Valdedor4GameBasic_GetChannelName();
        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameBasic_ExitGame();
        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameBasic_SetExitGameCallback(string objName, string methodName);
        [DllImport("valdedor_sdk_4_game")]
        private static extern bool Valdedor4GameBasic_IsMusicAvailable();
        [DllImport("valdedor_sdk_4_game")]
        private static extern void Valdedor4GameBasic_Destroy();

        /// <summary>
        /// Init makes no native call and only writes a log line.
        /// </summary>
        public static void Init()
        {
            Debug.Log("valdedor sdk 4 game Init >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
        }

        public static string GetChannelName()
        {
            Debug.Log("valdedor sdk 4 get channel game >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            return Valdedor4GameBasic_GetChannelName();
        }

        public static void ExitGame()
        {
            Debug.Log("valdedor sdk 4 exit game >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            Valdedor4GameBasic_ExitGame();
        }
        
        public static void SetExitGameCallback(MonoBehaviour obj, Yodo1Callback.Callback callbackMethod)
        {
            Debug.Log("valdedor sdk 4 SetExitGameCallback >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            // The native setter is passed as a delegate, so registration goes through
            // Yodo1Callback rather than calling Valdedor4GameBasic_SetExitGameCallback directly.
            Yodo1Callback.SetCallback(obj, callbackMethod, Valdedor4GameBasic_SetExitGameCallback);
        }

        public static bool IsMusicAvailable()
        {
            Debug.Log("c# IsMusicAvailable");
            return Valdedor4GameBasic_IsMusicAvailable();
        }

        /// <summary>
        /// No managed state is cleared here because the class holds no fields.
        /// </summary>
        public static void Destroy()
        {
            Debug.Log("c# Destroy");
            Valdedor4GameBasic_Destroy();
        }
    }
}
