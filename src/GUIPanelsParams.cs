using System;

namespace TimeManagerEngine
{
    /// <summary>
    /// What the message and confirm windows show and call; set before opening them.
    /// </summary>
    public static class GUIPanelsParams
    {
        public static string messageTitle;
        public static string messageBody;
        public static Action OnMessageOk;

        public static string confirmTitle;
        public static string confirmBody;
        public static Action OnConfirmYes;
        public static Action OnConfirmNo;
    }
}
