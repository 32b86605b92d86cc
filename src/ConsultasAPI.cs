/*
 * Sends the mail typed in inputMail as a JSON body of the form {"mail": ...} by POST to url,
 * inside a coroutine that POSTQuery starts. On an error the error panel opens. Otherwise the reply
 * is read as an int registration id and handed to MailManager, its saved settings are checked, and
 * the confirm panel opens.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the mail typed in inputMail on the server. The answer is the registration id.
/// </summary>
public class ConsultasAPI : MonoBehaviour
{
    public string url;
    public InputField inputMail;
    public MailManager mailManager;

    public GameObject confirmPanel;
    public GameObject errorPanel;

    public void POSTQuery()
    {
        StartCoroutine(RutinaRegistro());
    }

    IEnumerator RutinaRegistro()
    {
        MailRegistro registro = new MailRegistro();
        registro.mail = inputMail.text;

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");

        WWW www = new WWW(url, Encoding.UTF8.GetBytes(JsonUtility.ToJson(registro)), headers);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("Error registro: " + www.error);
            errorPanel.SetActive(true);
        }
        else
        {
            Debug.Log("id registro " + www.text);
            // int.Parse throws on a reply that is not a whole number, which ends the coroutine
            // before either panel opens.
            mailManager.SetIdRegisterMail(int.Parse(www.text));
            mailManager.CheckSavedSettings();
            confirmPanel.SetActive(true);
        }
    }
}

[System.Serializable]
public class MailRegistro
{
    public string mail;
}
