/*
 * Keeps one object across scene loads that signs the player in with Facebook and remembers their
 * name and email. Awake makes the first instance the shared one and starts the SDK if needed.
 * Start either loads the name and email saved by an earlier session or schedules a login two
 * seconds later. After login the Graph API is asked for name and email. The result callback stores
 * both values and writes them to PlayerPrefs under the keys Start checks, so later launches skip
 * the login.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour
{
    public static FacebookManager instance;
    public string userMail;
    public string userName;

    private void Awake()
    {
        // A second copy, such as one in a reloaded scene, removes itself so the static instance
        // keeps pointing at the object that survives scene loads.
        if(FacebookManager.instance != null) {
            Destroy(gameObject);
            return;
        }
        FacebookManager.instance = this;
        
        if (!FB.IsInitialized) {
            FB.Init(null, null);
        }

        DontDestroyOnLoad(gameObject);
    }

     /// <summary>
    /// Restetear las preferencias para la prueba en los dispositivos
    /// </summary>
    public void ResetParameters() {
        PlayerPrefs.DeleteAll();
    }

    // Start is called before the first frame update
    void Start()
    {   
        // Only the name key is checked; the mail is read alongside it because both are written
        // together at the end of UserInfoCallback.
        if (PlayerPrefs.HasKey("userName")  )
        {   
            userName = PlayerPrefs.GetString("userName");
            userMail = PlayerPrefs.GetString("userMail");
            Debug.Log("Facebook usernam: " + userName);
            Debug.Log("Facebook usermail: " + userMail);
        }
        else {
            // Invoke finds the method by its string name, so renaming FacebookLogin stops this
            // delayed login without a compile error.
            Invoke("FacebookLogin", 2f);
        }
    }

    /// <summary>
    /// Se llam por el boton login con Facebook en el panel manager
    /// </summary>
    public void FacebookLogin()
    {
        var permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");
        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }
    /// <summary>
    /// Solicitud de autorización
    /// </summary>
    /// <param name="result"></param>
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            //Lectura de datos
            var aToken = AccessToken.CurrentAccessToken;

            Debug.Log("/me?fields=name,email");
            FB.API("/me?fields=name,email&access_token=" + aToken.TokenString, HttpMethod.GET, UserInfoCallback);
            }
        else
        {
            Debug.Log("User cancelled login");
        }        
    }
    /// <summary>
    /// Datos que extren de la cuenta de Facebook
    /// </summary>
    /// <param name="result"></param>
    void UserInfoCallback(IGraphResult result)
    {
        Debug.Log(result.RawResult);

        if (result.Error != null)
        {
            Debug.Log("Error Response:\n" + result.Error);
        } 
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("Login cancelled by Player");
        }
        else {
            // MiniJSON turns the raw reply into a dictionary keyed by field name, from which
            // "name" and "email" are read below.
            System.Collections.IDictionary dict = Facebook.MiniJSON.Json.Deserialize(result.RawResult) as System.Collections.IDictionary;

            for (int i = 0; i < dict.Count; i++)
            {
                Debug.Log(dict[i]);
            }
            userName = dict["name"].ToString();
            userMail = dict["email"].ToString();
            Debug.Log("Facebook usernam: " + userName);
            Debug.Log("Facebook usermail: " + userMail);
            Debug.Log(userMail);
            PlayerPrefs.SetString("userName", userName);
            PlayerPrefs.SetString("userMail", userMail);
        }
    }

}
