/*
 * Chooses which of two buttons shows its image from a saved "MailSend" value, and checks a typed
 * address before sending through ConsultasAPI. With no saved value the resend button is shown and
 * its click handlers run at start; an address that fails the check plays the "Show" animation
 * instead of posting.
 */
using UnityEngine;
using UnityEngine.UI;


public class MailManager : MonoBehaviour
{
    public Button buttonResend;

    public Button buttonWallpaper;

    public Animator animatorWrongMail;


    public ConsultasAPI mailQuery;

    void Start()
    {
        CheckSavedSettings();
    }

    public bool CheckIfUserHasRegisterMail()
    {

        return PlayerPrefs.HasKey("MailSend");
    }

    public void SetIdRegisterMail(int index)
    {
        PlayerPrefs.SetInt("MailSend", index);
    }


    [ContextMenu("Delete player prefs")]
    public void DeleteRegisters()
    {
        PlayerPrefs.DeleteAll();
    }

    public void CheckSavedSettings()
    {
        if (CheckIfUserHasRegisterMail())
        {
            // A stored 0 shows the resend image and any other stored value shows the wallpaper
            // image; the two images are always opposite.
            buttonResend.image.enabled = PlayerPrefs.GetInt("MailSend") == 0;
            buttonWallpaper.image.enabled = !buttonResend.image.enabled;


        }
        else
        {
            buttonResend.image.enabled = true;
            buttonWallpaper.image.enabled = false;
            buttonResend.onClick.Invoke();
        }
    }



    public void CheckMail(InputField inputMail)
    {
        if (MailManager.VerifyEmailAddress(inputMail.text))
        {

            mailQuery.POSTQuery();
        }
        else
        {

            animatorWrongMail.Play("Show");
        }


    }

    public static bool VerifyEmailAddress(string address)
    {
        //Check if a valid address has been entered 
        string[] mailSplitted = address.Split(new char[] { '@' });

        if (mailSplitted.Length == 2)
        {

            string[] dotSplitted = mailSplitted[1].Split(new char[] { '.' });

            if (dotSplitted.Length >= 2)
            {

                if (dotSplitted[dotSplitted.Length - 1].Length == 0)
                {
                    return false;
                }

                return true;
            }
            return false;

        }
        else
            return false;
    }
}
