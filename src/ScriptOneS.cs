/*
 * Registers the device with the OneSignal push service at startup and sends a push to one other
 * device on request. Start initialises the SDK. When the service reports IDs, Start stores this
 * device's user id in id_device, which another player can use as a target. EnviarNotificacion
 * starts a coroutine that builds the notification, serializes it to JSON and posts it to
 * notificationsUrl, sending id_auth as a Basic authorization header. The reply is only written to
 * the log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class ScriptOneS : MonoBehaviour
{
    #region OneSignal Variables 
    static string oneSignalDebugMessage = "Mensaje";
    public string id_device;
    public string id_app;
    public string id_auth;
    public string notificationsUrl = "https://onesignal.com/api/v1/notifications";

    #endregion

    #region Unity

    // Start is called before the first frame update
    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
      .HandleNotificationOpened(HandleNotificationOpened)
      .EndInit();

        // Notifications that arrive while the app is in focus are shown as system notifications.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

        // The callback runs later and asynchronously, so id_device stays unset until the service
        // answers.
        OneSignal.IdsAvailable((userId, pushToken) =>
        {
            id_device = userId;
            oneSignalDebugMessage = "UserID:" + userId + "\n\nPushToken:\n" + pushToken;
            Debug.Log(oneSignalDebugMessage);
            Debug.Log("My id is " + id_device);
        });
    }


    #endregion

    #region OneSignal
    /// <summary>
    /// Opening a notification runs this empty handler, so nothing happens in the game.
    /// </summary>
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    public void EnviarNotificacion(string IdDestino, string Mensaje)
    {

            StartCoroutine(RutinaEnviarMensaje(IdDestino, Mensaje));

    }

    /// <summary>
    /// The request and its wait for the reply run as a coroutine, so the frame loop is not blocked.
    /// </summary>
    IEnumerator RutinaEnviarMensaje(string idDispositivo, string mensaje)
    {
        Debug.Log("Notificacion para: " + idDispositivo);

        Dictionary<string, string> headers = new Dictionary<string, string>();
        // The key in id_auth is sent exactly as stored, after the "Basic " prefix.
        headers.Add("authorization", "Basic " + id_auth);
        headers.Add("Content-Type", "application/json");

        // The app id picks the OneSignal app and include_player_ids limits delivery to the one
        // target device. JsonUtility escapes the message and the device id, so their quotes and
        // braces stay inside their strings.
        NotificacionOneSignal notificacion = new NotificacionOneSignal();
        notificacion.app_id = id_app;
        notificacion.headings = new TextoNotificacion { en = "Sunny Grain Co" };
        notificacion.subtitle = new TextoNotificacion { en = "Tienes una notificación de Sunny Grain Co " };
        notificacion.contents = new TextoNotificacion { en = mensaje };
        notificacion.include_player_ids = new string[] { idDispositivo };
        var postData = Encoding.UTF8.GetBytes(JsonUtility.ToJson(notificacion));

        // Passing postData makes WWW send a POST. The yield resumes only when the request
        // finishes, and failures show up only in the logged text.
        WWW www = new WWW(notificationsUrl, postData, headers);
        yield return www;

        Debug.Log(www.text);
        www.Dispose();
    }

    #endregion
}

/// <summary>
/// Field names are the JSON keys of the push service's notification.
/// </summary>
[System.Serializable]
public class NotificacionOneSignal
{
    public string app_id;
    public TextoNotificacion headings;
    public TextoNotificacion subtitle;
    public TextoNotificacion contents;
    public string[] include_player_ids;
}

[System.Serializable]
public class TextoNotificacion
{
    /// <summary>
    /// The en field is the English-language key of a localized text, so only English text is sent.
    /// </summary>
    public string en;
}
