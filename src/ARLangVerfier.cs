/*
 * Sets the scene's UI labels to English or Spanish once, when the scene starts. Start reads the
 * "Lang" value from PlayerPrefs. The exact value "English" picks the English strings, and any
 * other stored value picks the Spanish ones. Each Text field is paired by position with one
 * English and one Spanish string set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ARLangVerfier : MonoBehaviour
{
    /// <summary>
    /// Start writes to every one of these Text components without a null check, so each must be
    /// assigned.
    /// </summary>
    public Text RUReady, startButtonText, felicidadesText, volverJugarButton, terminarButton, searchingMarker, downloadMarker, ContiniaButtonInstrucciones, consiguerelojesText, timesupText, shareText;
    public string RUREsp, RUREng;
    
    public string felicidadesStringeng, volverJugarStringeng,startButtonTextEng, terminarStringeng,searchingMarkerStringeng,downloadMarkerStringeng,ContiniaButtonInstruccionesStringeng,consiguerelojesTextEng,timesupTextEng,shareTextEng;

    public string volverJugarStringspa, terminarStringspa, felicidadesStringspa, startButtonTextspa, searchingMarkerStringspa, downloadMarkerStringspa, ContiniaButtonInstruccionesStringspa, consiguerelojesTextSpa, timesupTextSpa, shareTextEsp;
    // Start is called before the first frame update
    void Start()
    {
        print(PlayerPrefs.GetString("Lang"));
        // The comparison is exact and case-sensitive, so a stored "english" falls through to the
        // Spanish branch.
        if (PlayerPrefs.GetString("Lang") == "English")
        {

            RUReady.text = RUREng;
            startButtonText.text = startButtonTextEng;
           felicidadesText.text = felicidadesStringeng;
            volverJugarButton.text = volverJugarStringeng;
            terminarButton.text = terminarStringeng;
            searchingMarker.text = searchingMarkerStringeng;
            downloadMarker.text = downloadMarkerStringeng;
            ContiniaButtonInstrucciones.text = ContiniaButtonInstruccionesStringeng;
            consiguerelojesText.text = consiguerelojesTextEng;
            timesupText.text = timesupTextEng;
            shareText.text = shareTextEng;


        }
        else
        {

            // Spanish is the fallback for any value other than "English".
            RUReady.text = RUREsp;
            startButtonText.text = startButtonTextspa;
            felicidadesText.text = felicidadesStringspa;
            volverJugarButton.text = volverJugarStringspa;
            terminarButton.text = terminarStringspa;
            searchingMarker.text = searchingMarkerStringspa;
            downloadMarker.text = downloadMarkerStringspa;
            ContiniaButtonInstrucciones.text = ContiniaButtonInstruccionesStringspa;
            consiguerelojesText.text = consiguerelojesTextSpa;
            timesupText.text = timesupTextSpa;
            shareText.text = shareTextEsp;
        }
        
    }

}
