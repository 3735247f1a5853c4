using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the scene's UI and sound objects that MainScript reaches through ui_script.
/// </summary>
public class UIScript : MonoBehaviour
{
    public GameObject pauseBut;
    public Button useFuelBtn;
    public GameObject bg_Sound, crash_Sound, click_Sound;
    public GameObject goverPage;
    public Text retry_govertxt;
    public GameObject MainCam;
    public Button videoBtn;
}
