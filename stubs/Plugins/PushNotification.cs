// Stand-in for the Plugin.FirebasePushNotification package (not served by any registry): only the members the
// app calls, plus IssueToken/Receive/Open/Act/Delete, through which the host plays the push service.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public string Token { get; set; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public IDictionary<string, object> Data { get; set; }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
        public IDictionary<string, object> Data { get; set; }
        public string Identifier { get; set; }
    }

    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);
    public delegate void FirebasePushNotificationDataEventHandler(object source, FirebasePushNotificationDataEventArgs e);
    public delegate void FirebasePushNotificationResponseEventHandler(object source, FirebasePushNotificationResponseEventArgs e);

    public sealed class PushService
    {
        public string Token { get; private set; }

        public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        public event FirebasePushNotificationDataEventHandler OnNotificationReceived;
        public event FirebasePushNotificationResponseEventHandler OnNotificationOpened;
        public event FirebasePushNotificationResponseEventHandler OnNotificationAction;
        public event FirebasePushNotificationDataEventHandler OnNotificationDeleted;

        public void IssueToken()
        {
            // The token is a new GUID held only in memory, where the plugin reports the
            // registration token that Firebase issues for the device.
            Token = Guid.NewGuid().ToString();
            OnTokenRefresh?.Invoke(this, new FirebasePushNotificationTokenEventArgs { Token = Token });
        }

        public void Receive(IDictionary<string, object> data) =>
            OnNotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs { Data = data });

        public void Open(IDictionary<string, object> data, string identifier = "") =>
            OnNotificationOpened?.Invoke(this, new FirebasePushNotificationResponseEventArgs { Data = data, Identifier = identifier });

        public void Act(string identifier, IDictionary<string, object> data) =>
            OnNotificationAction?.Invoke(this, new FirebasePushNotificationResponseEventArgs { Data = data, Identifier = identifier });

        public void Delete(IDictionary<string, object> data) =>
            OnNotificationDeleted?.Invoke(this, new FirebasePushNotificationDataEventArgs { Data = data });
    }

    public static class CrossFirebasePushNotification
    {
        public static PushService Current { get; } = new PushService();
    }
}
