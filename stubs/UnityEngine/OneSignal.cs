// Substituto do plug-in de notificacoes OneSignal: imprime o que recebe.
using System;

public class OneSignal
{
    public enum OSInFocusDisplayOption { InAppAlert, Notification }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public static OSInFocusDisplayOption inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;

    public static UnityBuilder StartInit(string appId) => new UnityBuilder { appId = appId };

    public class UnityBuilder
    {
        internal string appId;
        internal NotificationOpened aoAbrir;

        public UnityBuilder HandleNotificationOpened(NotificationOpened acao) { aoAbrir = acao; return this; }

        public void EndInit() => Console.WriteLine("[OneSignal] iniciado " + appId);
    }
}

public class OSNotificationOpenedResult { }
