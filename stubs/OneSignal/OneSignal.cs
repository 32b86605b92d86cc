// Stand-in for the OneSignal push SDK (not the real service): this device's ids, made new at EndInit.
using System;

public class OSNotificationOpenedResult { }

public class OneSignal
{
    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    public static OSInFocusDisplayOption inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;
    static string userId, pushToken;

    public static Builder StartInit(string appId) { return new Builder(); }

    public static void IdsAvailable(Action<string, string> callback)
    {
        if (callback != null) callback(userId, pushToken);
    }

    public class Builder
    {
        /// <summary>
        /// The handler is dropped and never runs; OneSignal calls it when a notification opens.
        /// </summary>
        public Builder HandleNotificationOpened(Action<OSNotificationOpenedResult> handler) { return this; }

        public void EndInit()
        {
            userId = Guid.NewGuid().ToString();
            pushToken = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
        }
    }
}
