/*
 * Sets up a level's weather and lighting from the chosen mode, then holds the game frozen behind a
 * start pop-up until an OK button resumes play and enables the level timer. The chosen control
 * scheme is read every frame and applied to the player's car controller. Pause, resume and the
 * end-of-level buttons change Time.timeScale and AudioListener.volume together. The next, replay
 * and menu buttons load another scene and show an ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class GamePlayButtons : MonoBehaviour
{

    /// <summary>
    /// Found again on every Update from the object tagged Player, so it follows whichever car
    /// currently carries that tag.
    /// </summary>
    RCCCarControllerV2 rcc;
    public Material WispySkyboxMat;
    public Material SkyEarlyDusk;
    public GameObject Rain;
    public GameObject Loading;
    public GameObject PausePanel;
    public GameObject PopUp;
    public GameObject PopUp2;

    int a;
    /// <summary>
    /// Static, so the ad rotation position persists across scene loads for the whole session.
    /// </summary>
    public static int Counter_Ad;

    // Use this for initialization
    void Start()
    {

        // Modes 1 to 4 are set by ModeSelection; any other value leaves the scene's own lighting,
        // skybox and rain untouched.
        if (GameManager.Instance.Mode == 1)
        {
            RenderSettings.ambientLight = new Color(1f, 1f, 1f, 1f);
            RenderSettings.skybox = WispySkyboxMat;

        }


        if (GameManager.Instance.Mode == 2)
        {
            RenderSettings.ambientLight = new Color(1f, 1f, 1f, 1f);
            RenderSettings.skybox = WispySkyboxMat;
            Rain.SetActive(true);
        }


        if (GameManager.Instance.Mode == 3)
        {
            // Night modes use a dimmed ambient light and switch off the scene object named
            // Directional Light.
            RenderSettings.ambientLight = new Color(0.25f, 0.25f, 0.25f, 1f);
            RenderSettings.skybox = SkyEarlyDusk;
            GameObject.Find("Directional Light").SetActive(false);
        }


        if (GameManager.Instance.Mode == 4)
        {
            RenderSettings.ambientLight = new Color(0.25f, 0.25f, 0.25f, 1f);
            RenderSettings.skybox = SkyEarlyDusk;
            GameObject.Find("Directional Light").SetActive(false);
            Rain.SetActive(true);
        }

        // Play starts frozen and silent; OKBtn undoes both and starts the timer on RCCCanvas.
        PopUp.SetActive(true);
        Time.timeScale = 0;
        AudioListener.volume = 0;



    }

    void Update()
    {
        rcc = GameObject.FindWithTag("Player").GetComponent<RCCCarControllerV2>();


        // Controls 1 (ButtonsControl) turns off both wheel and tilt steering, 2 (TiltControl) uses
        // the accelerometer, 3 (SteeringControl) uses the on-screen wheel; other values leave the
        // controller as it was.
        if (GameManager.Instance.Controls == 1)
        {
            rcc.steeringWheelControl = false;
            rcc.useAccelerometerForSteer = false;

        }

        if (GameManager.Instance.Controls == 2)
        {
            rcc.steeringWheelControl = false;
            rcc.useAccelerometerForSteer = true;

        }


        if (GameManager.Instance.Controls == 3)
        {
            rcc.steeringWheelControl = true;
            rcc.useAccelerometerForSteer = false;

        }


    }

    public void PauseBtn()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;
        PausePanel.SetActive(true);
    }

    public void ResumeBtn()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        PausePanel.SetActive(false);
    }

    public void NextBtn()
    {
        Application.LoadLevel("LevelsScene");
        Ad();
    }

    public void ReplayBtn()
    {
        Application.LoadLevel("LevelsScene");
        Ad();
    }

    public void MainMenuBtn()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");

        // Started on GameManager.Instance rather than on this component, so the coroutine is not
        // tied to this object's lifetime.
        GameManager.Instance.StartCoroutine(ShowAd());
    }

    public void OKBtn()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        PopUp.SetActive(false);
        GameObject.Find("RCCCanvas").GetComponent<timerscript>().enabled = true;
    }
    public void OK2Btn()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        PopUp2.SetActive(false);
        GameObject.Find("RCCCanvas").GetComponent<timerscript>().enabled = true;
    }

    public void ButtonsControl()
    {
        GameManager.Instance.Controls = 1;
    }

    public void TiltControl()
    {
        GameManager.Instance.Controls = 2;
    }

    public void SteeringControl()
    {
        GameManager.Instance.Controls = 3;
    }

    IEnumerator ShowAd()
    {
        // Polls once per frame until a Unity Ads ad is ready, then shows it.
        while (!Advertisement.IsReady())
            yield return null;

        Advertisement.Show();
    }
      /// <summary>
      /// Rotates across three ad networks by Counter_Ad: 0 shows Unity Ads if ready, otherwise an
      /// AdmobAds interstitial; 1 shows AdmobAds; 2 uses Chartboost and wraps to 0. For example,
      /// three calls in a row give Unity Ads or AdMob, then AdMob, then Chartboost.
      /// </summary>
      void Ad()
{


    if(Counter_Ad == 0)
	{
            
		
    if (Advertisement.IsReady())
    {
        {
            StartCoroutine(ShowAd());
        }
    }
	else
	{
		GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
	}
	Counter_Ad+=1;
	}
	
    else if (Counter_Ad == 1)
    {

        GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
		Counter_Ad+=1;
    }

    else if (Counter_Ad == 2)
    {
        if (Chartboost.hasInterstitial(CBLocation.locationFromName("LevelsScene")))
        {
            Chartboost.showInterstitial(CBLocation.locationFromName("LevelsScene"));
        }
        else
        {
            // When nothing is cached, this call only requests an interstitial, so no ad is shown
            // on this turn.
            Chartboost.cacheInterstitial(CBLocation.locationFromName("LevelsScene"));
        }
		 Counter_Ad = 0;
    }



}
}
