/*
 * Drives the main menu's two-language text and which of its first two panels is shown. The
 * language lives in PlayerPrefs "Lang" as "English" or "Spanish" and mirrors a slider, with 1 for
 * English and 0 for Spanish. "PlayedOnce" and "PlayerName", written by SaveName, decide whether
 * the name-entry panel or the welcome-back panel appears. Start restores the slider and panel,
 * then the slider listener routes each later change through ChangeLangCheck into changeLangInUI.
 * That method rewrites the menu, instruction and score texts and swaps the instruction video clip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class MenuManagerScript : MonoBehaviour
{
    #region Variables




    /// <summary>
    /// Language switch; Start and ChangeLangCheck treat only the exact values 1 and 0 as languages.
    /// </summary>
    public Slider slider;

    public GameObject inputField;
    public GameObject dudeNameGO;


    public GameObject WelcomeMessage;
    public GameObject FirstPanel;
    public GameObject SecondPanel;



    /// <summary>
    /// Fetched from dudeNameGO in Start, so it is null until Start has run.
    /// </summary>
    Text dudeName;
    [Header("Menu Texts")]
    public Text welcomeText;
    public Text welcomeText2;
    public Text dudeText;
    public Text startButtonText;
    public Text InstruccionsButtonText;
    public Text ScoresButtonText;
    public Text ExitButtonText;
    public Text startButton2Text;


    public Text escribeturnombre;
    public Text inputFieldPLaceHolder;
    public Text seleccionaIdioma;

    public Text txt_hi;
    public Text txt_PanelMail;
    public Text txt_BtnCanel;
    public Text txt_BtnSubmit;
    public Text txt_PanelMailConfirm_1;
    public Text txt_PanelMailConfirm_2;
    public Text text_BtnGetIt;
    public Text txt_Run;
    public Text text_BtnRun;
    public Text text_UserName;

    public Text text_Error;
    public Text text_WrongMail;
    /// <summary>
    /// Each English string here pairs with a Spanish one in the next block and is copied into the
    /// matching Text by changeLangInUI.
    /// </summary>
    [Header("Strings English Menu")]
    public string welcomeString;
    public string welcomeString2;
    public string AlternateWelcomeString;
    public string startString;
    public string continuetoVideoENG;
    public string instruccionString;
    public string scoresString;
    public string exitString;



    public string escribetunombreStringEng;
    public string inputFieldHolderStringEng;
    public string seleccionaIdiomaStringEng;

    public string txt_hi_Eng;
    public string txt_PanelMail_Eng;
    public string txt_BtnCanel_Eng;
    public string txt_BtnSubmit_Eng;
    public string txt_PanelMailConfirm_1_Eng;
    public string txt_PanelMailConfirm_2_Eng;
    public string text_BtnGetIt_Eng;
    public string txt_Run_Eng;
    public string text_BtnRun_Eng;

    public string errorConnection_Eng;

    public string errorMail_Eng;
    [Header("Strings Español Menu")]
    public string bienvenidaString;
    public string bienvenidaString2;
    public string ALternaBienvenidaString;
    public string empezarString;
    public string continuetoVideoESP;
    public string instruccionesString;
    public string scoresspaString;
    public string salirString;


    public string escribetunombreStringSpa;
    public string inputFieldHolderStringSpa;
    public string seleccionaIdiomaStringSpa;

    public string txt_hi_Esp;
    public string txt_PanelMail_Esp;
    public string txt_BtnCanel_Esp;
    public string txt_BtnSubmit_Esp;
    public string txt_PanelMailConfirm_1_Esp;
    public string txt_PanelMailConfirm_2_Esp;
    public string text_BtnGetIt_Esp;
    public string txt_Run_Esp;
    public string text_BtnRun_Esp;

    public string errorConnection_Esp;
    public string errorMail_Esp;


    [Header("Panel Instructions Texts")]
    public GameObject giraRuedaGO;
    public GameObject newButtonPlayGO;

    public Text instructionsTitle;
    public Text backButtonText;
    public Text GiralaRueda;
    public VideoPlayer videoPlayer;
    public VideoClip EspVId;
    /// <summary>
    /// Clips swapped into videoPlayer by changeLangInUI: EspVId for Spanish, ENgVId for English.
    /// </summary>
    public VideoClip ENgVId;
    public Text panelInicioText;
    public Text butonPlayVideo;
    public Text newButtonPlayInstru;


    [Header("Panel Scores Texts")]
    public Text ScoresTitle;
    public Text backButtonTextScore;
    public Text volverInicio; //es el que se va a cambiar de texto.
    public Text volverJugar;

    public Text unlockTextFR;
    public Text unlockTextCG;
    public Text unlockTextGla;
    public Text unlockTextCR;
    public Text unlockTextCN;
    /// <summary>
    /// Every entry receives the same records string for the current language.
    /// </summary>
    public Text[] recordsTexts;





    [Header("Panel Instructions Texts Eng")]
    public string instructionsTitleStringEng;
    public string backButtonTextStringEng;

    public string giraRuendaStringEng;

    public string panelInicioTextStringEng;
    public string buttonplayvideTextEng;
    public string newbuttonplayStringEng;




    [Header("Panel Instructions Texts Spa")]
    public string instructionsTitleStringSpa;
    public string backButtonTextStringSpa;


    public string giraRuendaStringSpa;

    public string panelInicioTextStringSpa;
    public string buttonplayvideTextSpa;
    public string newbuttonplayStringSpa;




    [Header("Panel Scores Texts Eng")]
    public string ScoresTitleStringEng;
    public string blockedFRStringEng;
    public string blockedCNStringEng;
    public string blockedGLStringEng;
    public string blockedCGStringEng;
    public string blockedCRStringEng;

    public string volverJugarStringEng;
    public string backButtonTextScoreStringEng;
    public string recordsStringsEng;

    [Header("Panel Scores Texts Spa")]
    public string ScoresTitleStringSpa;
    public string blockedFRStringSPa;
    public string blockedCNStringSpa;
    public string blockedGLStringSpa;
    public string blockedCGStringSpa;
    public string blockedCRStringSpa;
    public string volverJugarStringSpa;
    public string backButtonTextScoreStringSpa;
    public string recordsStringsSpa;





    [Header("Sprites transition ")]
    public Image transitioncanvasImage;
    public Sprite trans0;
    public Sprite trans1;
    public Sprite trans2;
    public Sprite trans3;
    public Sprite trans4;


    #endregion

    UIManager manager;
    // Start is called before the first frame update
    void Start()
    {
        manager = FindObjectOfType<UIManager>();


        // Slider value 1 means English and 0 means Spanish. Any other or missing "Lang" starts the
        // slider on Spanish and saves "Lang" as Spanish.
        if (PlayerPrefs.GetString("Lang") == "English")
        {
            slider.value = 1;
        }
        else
        {
            slider.value = 0;
            PlayerPrefs.SetString("Lang", "Spanish");
        }


        dudeName = dudeNameGO.GetComponent<Text>();
        // The instruction panel starts with giraRuedaGO shown and the new play button hidden;
        // changeLangInUI does not touch either object.
        giraRuedaGO.SetActive(true);
        newButtonPlayGO.SetActive(false);

        //slider code
        slider.onValueChanged.AddListener((float a) =>
        {


            ChangeLangCheck();
        });

        // PlayedOnce 1 means a name was saved and shows the second panel with that name; an absent
        // key reads as 0 and shows the first panel. Any other stored number skips changeLangInUI,
        // leaving panels and texts as they are in the scene.
        if (PlayerPrefs.GetInt("PlayedOnce") == 1)
        {
            if (PlayerPrefs.HasKey("PlayerName"))
            {
                dudeName.text = PlayerPrefs.GetString("PlayerName");
            }
            else
            {
                Debug.LogWarning("no name in playerprefs");
            }

            changeLangInUI(1);
        }

        else if (PlayerPrefs.GetInt("PlayedOnce") == 0)
        {//PlayedOnce = 0
            Debug.Log("no dudes name ");
            changeLangInUI(0);
        }
        // An absent PlayerName reads as an empty string, so this label is blank on a first run.
        text_UserName.text = PlayerPrefs.GetString("PlayerName");

    }

    /// <summary>
    /// Keeps the name typed on the first panel, so the next start shows the second panel with it.
    /// </summary>
    public void SaveName()
    {
        // An empty field saves nothing and keeps PlayedOnce as it was; a saved name only changes
        // the shown panel the next time Start or a language change calls changeLangInUI.
        string typedName = inputField.GetComponent<InputField>().text;
        if (typedName != "")
        {
            PlayerPrefs.SetString("PlayerName", typedName);
            PlayerPrefs.SetInt("PlayedOnce", 1);
        }
    }

    public void ChangeLangCheck()
    {

        // The language is saved first because changeLangInUI reads it back from PlayerPrefs rather
        // than from the slider. Example: moving the slider to 1 with PlayedOnce 1 stores "English"
        // and shows the second panel in English. A value that is neither 0 nor 1 changes nothing.
        if (slider.value == 1)
        {//english

            Debug.Log("eng " + slider.value);

            PlayerPrefs.SetString("Lang", "English");

            if (PlayerPrefs.GetInt("PlayedOnce") == 1)
            {

                changeLangInUI(1);
            }
            else if (PlayerPrefs.GetInt("PlayedOnce") == 0)
            { //this will be when u first start the game so no name has been imputted
                changeLangInUI(0);
            }

        }
        else if (slider.value == 0)
        {//spanish

            Debug.Log("spa " + slider.value);
            PlayerPrefs.SetString("Lang", "Spanish");
            if (PlayerPrefs.GetInt("PlayedOnce") == 1)
            {

                changeLangInUI(1);
            }
            else if (PlayerPrefs.GetInt("PlayedOnce") == 0)
            { //this will be when u first start the game so no name has been imputted
                changeLangInUI(0);
            }
        }
    }

    /// <summary>
    /// playedOnce selects the panel: 1 shows SecondPanel, 0 shows FirstPanel, and any other number
    /// leaves both panels as they are while still rewriting the texts.
    /// </summary>
    public void changeLangInUI(int playedOnce)
    {   //main menu
        // The language is read from PlayerPrefs, so callers must store it first; a value other
        // than "Spanish" or "English" leaves the whole UI untouched.
        if (PlayerPrefs.GetString("Lang") == "Spanish")
        {
            Debug.Log("cambiando todo....");
            if (playedOnce == 1)
            {

                SecondPanel.SetActive(true);
                FirstPanel.SetActive(false);
            }
            else if (playedOnce == 0)
            {
                FirstPanel.SetActive(true);
                SecondPanel.SetActive(false);
            }

            //menu texts
            welcomeText.text = bienvenidaString;

            startButtonText.text = empezarString;
            InstruccionsButtonText.text = instruccionesString;
            ScoresButtonText.text = scoresspaString;
            ExitButtonText.text = salirString;
            welcomeText2.text = bienvenidaString2;

            startButton2Text.text = continuetoVideoESP;



            //get your name panel texts
            escribeturnombre.text = escribetunombreStringSpa;
            inputFieldPLaceHolder.text = inputFieldHolderStringSpa;
            seleccionaIdioma.text = seleccionaIdiomaStringSpa;




            txt_hi.text = txt_hi_Esp;
            txt_PanelMail.text = txt_PanelMail_Esp;
            txt_BtnCanel.text = txt_BtnCanel_Esp;
            txt_BtnSubmit.text = txt_BtnSubmit_Esp;
            txt_PanelMailConfirm_1.text = txt_PanelMailConfirm_1_Esp;
            txt_PanelMailConfirm_2.text = txt_PanelMailConfirm_2_Esp;
            text_BtnGetIt.text = text_BtnGetIt_Esp;
            txt_Run.text = txt_Run_Esp;
            text_BtnRun.text = text_BtnRun_Esp;


            text_Error.text = errorConnection_Esp;
            text_WrongMail.text = errorMail_Esp;






            instructionsTitle.text = instructionsTitleStringSpa;
            backButtonText.text = backButtonTextStringSpa;

            GiralaRueda.text = giraRuendaStringSpa;

            panelInicioText.text = panelInicioTextStringSpa;
            butonPlayVideo.text = buttonplayvideTextSpa;
            newButtonPlayInstru.text = newbuttonplayStringSpa;

            // Assigns the Spanish instruction video so it matches the Spanish texts.
            videoPlayer.clip = EspVId;




            //scores
            ScoresTitle.text = ScoresTitleStringSpa;
            volverInicio.text = backButtonTextScoreStringSpa;
            backButtonTextScore.text = backButtonTextStringSpa;
            volverJugar.text = volverJugarStringSpa;


            unlockTextFR.text = blockedFRStringSPa;
            unlockTextCG.text = blockedCGStringSpa;
            unlockTextCN.text = blockedCNStringSpa;
            unlockTextCR.text = blockedCRStringSpa;
            unlockTextGla.text = blockedGLStringSpa;

            foreach (Text rec in recordsTexts)
            {
                rec.text = recordsStringsSpa;
            }

            // Ends the Spanish update; the English block below runs only when the stored language
            // is exactly "English".
            return;


        }

        if (PlayerPrefs.GetString("Lang") == "English")
        {

            Debug.Log("changing all....");

            if (playedOnce == 1)
            {

                SecondPanel.SetActive(true);
                FirstPanel.SetActive(false);
            }
            else if (playedOnce == 0)
            {
                FirstPanel.SetActive(true);
                SecondPanel.SetActive(false);
            }

            welcomeText.text = welcomeString;
            welcomeText2.text = welcomeString2;
            startButtonText.text = startString;
            startButton2Text.text = continuetoVideoENG;

            InstruccionsButtonText.text = instruccionString;
            ScoresButtonText.text = scoresString;
            ExitButtonText.text = exitString;

            //get your name panel texts
            escribeturnombre.text = escribetunombreStringEng;
            inputFieldPLaceHolder.text = inputFieldHolderStringEng;
            seleccionaIdioma.text = seleccionaIdiomaStringEng;


            txt_hi.text = txt_hi_Eng;
            txt_PanelMail.text = txt_PanelMail_Eng;
            txt_BtnCanel.text = txt_BtnCanel_Eng;
            txt_BtnSubmit.text = txt_BtnSubmit_Eng;
            txt_PanelMailConfirm_1.text = txt_PanelMailConfirm_1_Eng;
            txt_PanelMailConfirm_2.text = txt_PanelMailConfirm_2_Eng;
            text_BtnGetIt.text = text_BtnGetIt_Eng;
            txt_Run.text = txt_Run_Eng;
            text_BtnRun.text = text_BtnRun_Eng;
            text_Error.text = errorConnection_Eng;
            text_WrongMail.text = errorMail_Eng;

            instructionsTitle.text = instructionsTitleStringEng;
            backButtonText.text = backButtonTextStringEng;

            GiralaRueda.text = giraRuendaStringEng;

            panelInicioText.text = panelInicioTextStringEng;
            butonPlayVideo.text = buttonplayvideTextEng;
            newButtonPlayInstru.text = newbuttonplayStringEng;



            // The English clip replaces whatever clip the player held, matching the English texts
            // set above.
            videoPlayer.clip = ENgVId;




            //scores
            ScoresTitle.text = ScoresTitleStringEng;
            volverInicio.text = backButtonTextScoreStringEng;
            backButtonTextScore.text = backButtonTextStringEng;
            volverJugar.text = volverJugarStringEng;

            unlockTextFR.text = blockedFRStringEng;
            unlockTextCG.text = blockedCGStringEng;
            unlockTextCN.text = blockedCNStringEng;
            unlockTextCR.text = blockedCRStringEng;
            unlockTextGla.text = blockedGLStringEng;

            foreach (Text rec in recordsTexts)
            {
                rec.text = recordsStringsEng;
            }
        }








    }

    //we will protect the game memory so it doesnt open to the results panel
    private void OnApplicationQuit()
    {
        // MusicManager.changescreens sets "Scores" to 2; putting it back to 0 here keeps that
        // value from carrying into the next launch.
        PlayerPrefs.SetInt("Scores", 0);
        // Save writes PlayerPrefs to storage right away rather than relying on a later save.
        PlayerPrefs.Save();
    }

    private void OnApplicationPause(bool pause)
    {
        // Unity calls this both when the app is paused and when it resumes, so the flag is cleared
        // and saved on either event, which also covers an app closed while in the background.
        PlayerPrefs.SetInt("Scores", 0);
        PlayerPrefs.Save();
    }



}
