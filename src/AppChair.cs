using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * 
 * 
 * Usage:
 * AppChair.Instance.ShowAd(); If ads are enabled, the XXXB ad will be shown without any restriction
 * AppChair.Instance.ShowAdSafely(); If ads are enabled, they will still implement a security margin (currently 5 seconds) before shown again
 * 
 * 
 */

public class AppChair : MonoBehaviour
{
    /// <summary>
    /// Counts down from safetyTimerTime to zero while SafetyTimerOn is true; reset to 0 when the
    /// countdown ends.
    /// </summary>
    public float safetyTimer;
    public bool SafetyTimerOn;
    public float safetyTimerTime = 5f;
    public float firstAdDelay = 3f;
    public static AppChair Instance;
    public string prevScene;
    public string currentScene;
    bool firstShown;

	// Use this for initialization
	void Awake () {
        // Only the first instance survives scene loads; later copies destroy themselves, so ads
        // initialize once.
        if (Instance == null)
        {
            Instance = this;

            DontDestroyOnLoad(gameObject);

            //Initialize ads
            AdMediator.initAdNetworksWithKey(1, true);
        }
        else if (Instance != this)
            Destroy(gameObject);
	}
	
    IEnumerator WaitFirstAd()
    {
        firstShown = false;
        yield return new WaitForSeconds(firstAdDelay);
        firstShown = true;
        ShowAdSafely();
    }

	void Start () {
        StartCoroutine(WaitFirstAd());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SafetyTimerStart()
    {
        // Stops every coroutine on this object, including WaitFirstAd, so an ad shown within
        // firstAdDelay cancels the delayed first ad.
        StopAllCoroutines();
        firstShown = true;
        StartCoroutine(SafetyTimer());
    }

    IEnumerator SafetyTimer()
    {
        SafetyTimerOn = true;

        safetyTimer = safetyTimerTime;
        while (safetyTimer > 0)
        {
            safetyTimer -= Time.deltaTime;
            // Counts down by frame time, so with the default 5 seconds roughly 300 frames pass at
            // 60 fps.
            yield return new WaitForEndOfFrame();
        }

        SafetyTimerOn = false;
        safetyTimer = 0;
    }

    void OnLevelWasLoaded()
    {
        //Save previous scene name, save current scene name
        prevScene = currentScene;
        // Set before the early returns, so MainMenu and MainGameIntro still become prevScene for
        // the next load.
        currentScene = Application.loadedLevelName;


        if(Application.loadedLevelName == "MainMenu")
            return;

        if (Application.loadedLevelName == "MainGameIntro")
            return;

        //If the scenes are the same, it's a refresh
        if (currentScene == prevScene)
        {
            ShowAd();
        }

        //Level to Map = Same scene (Level)
        else if (currentScene == "LevelScene" && prevScene != "MainMenu" && prevScene != "CubIntro")
        {
            ShowAd();
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Resume ads wait until the first ad has been shown, so startup is not interrupted
        // twice.
        if (!firstShown)
            return;

        if (pause)
        {
            //App Paused
        }
        else
        {
            //App resumed
            ShowAdSafely();
        }
    }

    public void ShowAd()
    {
        // ShowAd ignores the cooldown but always restarts it.
        SafetyTimerStart();
        Debug.Log("Showing appchair ad!");
        AdMediator.showInterstitial();
    }

    public void ShowAdSafely()
    {
        if (SafetyTimerOn)
        {
            Debug.Log("Won't show ad. Safety first!");
            return;
        }

        ShowAd();
    }
}
