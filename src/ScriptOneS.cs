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

        // Shows a system notification even while the app is in the foreground.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;

        // Stores this device's OneSignal user id. Another player passes it as IdDestino to reach
        // this device.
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
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    /// <summary>
    /// Runs as a coroutine, so this component must be active when called.
    /// </summary>
    public void EnviarNotificacion(string IdDestino, string Mensaje)
    {

            StartCoroutine(RutinaEnviarMensaje(IdDestino, Mensaje));

    }

    IEnumerator RutinaEnviarMensaje(string idDispositivo, string mensaje)
    {
        Debug.Log("Notificacion para: " + idDispositivo);

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("authorization", "Basic " + id_auth);
        headers.Add("Content-Type", "application/json");

        // The app id picks the OneSignal app and include_player_ids limits delivery to the one
        // target device. The message and the device id are escaped, so their quotes and
        // braces stay inside their strings.
        var postData = Encoding.UTF8.GetBytes("{\"app_id\": \"" + id_app + "\",\"headings\": {\"en\": \"Sunny Grain Co\" },\"subtitle\": {\"en\": \"Tienes una notificación de Sunny Grain Co \"},\"contents\": {\"en\": \"" + TextoJson(mensaje) + "\"},\"include_player_ids\": [\"" + TextoJson(idDispositivo) + "\"]}");

        WWW www = new WWW(notificationsUrl, postData, headers);
        // Waits for the request to finish, then logs the server response.
        yield return www;

        Debug.Log(www.text);
        www.Dispose();
    }

    /// <summary>
    /// The text as the inside of a JSON string: quotes, backslashes and control characters escaped.
    /// </summary>
    static string TextoJson(string texto)
    {
        StringBuilder json = new StringBuilder();
        foreach (char c in texto)
        {
            if (c == '"' || c == '\\')
            {
                json.Append('\\').Append(c);
            }
            else if (c < ' ')
            {
                json.Append("\\u").Append(((int)c).ToString("x4"));
            }
            else
            {
                json.Append(c);
            }
        }
        return json.ToString();
    }

    #endregion
}
