/*
 * Runs the game's ads through Heyzap as a single object that survives scene loads: a top banner,
 * an interstitial on every sixth ShowAd call, and rewarded videos that let the player skip the
 * current mission. Awake starts the SDK, fetches the first rewarded video and registers listeners
 * for all three ad kinds. The rewarded flow goes from the static Rewarded button action, through a
 * confirm dialog, to ShowRewarded, which stores a callback in RewardHandler. The incentivized
 * listener runs that callback only when a video completes. Static counter and lastRewarded are
 * shared by all instances, and BackBone.adsDisabled stops banners and interstitials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using Spine;
using Heyzap;

public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Counts ShowAd calls. Calls 1 to 5 only show the banner; call 6 resets it to 0 and shows an
	/// interstitial instead.
	/// </summary>
	public static int counter;
	private bool _bannerShouldBeVisible = false;
	public System.Action RewardHandler;
    /// <summary>
    /// Set when a rewarded video is shown. Until then it holds DateTime.MinValue, so the
    /// three-minute cooldown in rewardedAvailable does not block the first video.
    /// </summary>
    public static System.DateTime lastRewarded;
    private bool? prevLandscape;
  
	public static AdManager instance = null;

	[Button.Action]
	public static void Rewarded(Button button, string parameter)
	{
		// Confirm reports the index of the pressed button, so 0 means "Yes".
		DialogWrapper.Confirm("Skip Mission", "Do you want to watch a video ad and skip this mission?", "Yes", "No", (int b)=>{
      if (b == 0)
      {
        if (rewardedAvailable) 
        {
          // The skip coroutine is stored as RewardHandler and runs only when the incentivized
          // listener sees "incentivized_result_complete".
          instance.ShowRewarded(()=>
          {
            instance.StartCoroutine (instance.DoSkip());
          });
        }
        else
          DialogWrapper.Alert("Sorry", "There are currently no videos available. Please try again later.", "Ok");
      }
    });
	}

  public IEnumerator DoSkip()
  {
    
    if (Mission.current != null)
    {
      Mission.current.Skip();
      Unlockable.CheckAll();
      Achievement.CheckAll();
      yield return new WaitForSeconds(0.05f);
      HomeScreen.instance.missionBox.gc.SetActive(false);
      yield return 0;
      HomeScreen.instance.missionBox.gc.SetActive(true);
    }
  }

	public bool bannerShouldBeVisible
	{
		get{ return _bannerShouldBeVisible; }
		set{ _bannerShouldBeVisible = value; }
	}

	void Awake()
	{
		// A second copy, for example after a scene reload, destroys itself so instance stays the
		// first one.
		if (instance != null)
		{
			Destroy(gameObject);
			return;
		}

		// DontDestroyOnLoad works only on root objects, so the object is detached from any parent
		// first.
		transform.parent = null;
		DontDestroyOnLoad(gameObject);

		instance = this;
    
    HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
    HZIncentivizedAd.Fetch();

    HZInterstitialAd.SetDisplayListener((string adState, string adTag) => 
    {
      Debug.Log("HZ "+adState);
      if (adState.Equals("hide")) 
      {
      }
      
      if (adState.Equals("click")) 
      {
      }

      if (adState.Equals("failed"))
      {

      }

      if (adState.Equals("audio_starting"))
      { 
      }
    });

    // Every finished, hidden or failed video triggers a new Fetch so the next one is ready. A
    // failed fetch retries after BackBone.Delay(300) rather than at once.
    HZIncentivizedAd.SetDisplayListener((string adState, string adTag) => 
    {
      if (adState.Equals("incentivized_result_complete")) 
      {
        // fetch the next one
        HZIncentivizedAd.Fetch();
        if (RewardHandler != null)
          RewardHandler.Invoke();
      }

      if (adState.Equals("incentivized_result_incomplete")) 
      {
        // fetch the next one
        HZIncentivizedAd.Fetch();
      }
      
      if (adState.Equals("hide")) 
      {
        // fetch the next one
        HZIncentivizedAd.Fetch();
      }
      
      if (adState.Equals("failed"))
      {
        // fetch the next one
        HZIncentivizedAd.Fetch();
      }
      
      if (adState.Equals("fetch_failed")) 
      {
        BackBone.Delay(300, ()=>{
          HZIncentivizedAd.Fetch();
        });
      }

    });

    HZBannerAd.SetDisplayListener((string adState, string adTag) =>
    {
      Debug.Log("HZ banner "+adState);

      // A banner can finish loading after HideBanner was called; it is removed again unless it is
      // still wanted.
      if (adState == "loaded" && !bannerShouldBeVisible)
      {
        HideBanner();
      }
    });
	}

	void Start()
	{
    bannerShouldBeVisible = true;
    ShowBanner();
	}

	public bool ShowAd()
	{
    if (BackBone.adsDisabled)
      return false;

		counter++;
		if (counter >= 6)
		{
			counter = 0;

      HZInterstitialAd.Show();
      return true;
		}

    bannerShouldBeVisible = true;
    ShowBanner();
    return false;
	}

  public static bool rewardedAvailable
  {
    get
    {
      if (!HZIncentivizedAd.IsAvailable())
        return false;

      // Even with a video loaded, rewarded ads are refused for 3 minutes after the last one was
      // shown.
      if ((System.DateTime.Now - lastRewarded).TotalMinutes < 3)
        return false;
      
      return true;
    }
  }

	public void ShowRewarded(System.Action handler)
	{
    // Only the SDK's availability is checked here; the cooldown is applied by callers such as
    // Rewarded through rewardedAvailable.
    if (HZIncentivizedAd.IsAvailable())
    {
      RewardHandler = handler;
      lastRewarded = System.DateTime.Now;
      HZIncentivizedAd.Show();
    }
    else
    {
      EtceteraAndroid.showToast("No videos available.", true);
      HZIncentivizedAd.Fetch();
    }
	}


	public void ShowBanner()
	{
    if (BackBone.adsDisabled)
      return;

    HZBannerShowOptions o = new HZBannerShowOptions();
    o.Position = "top";
    bannerShouldBeVisible = true;
    HZBannerAd.ShowWithOptions(o);
	}

	public void HideBanner()
	{
    bannerShouldBeVisible = false;
    // The banner is destroyed, not hidden, so a later ShowBanner creates a new one.
    HZBannerAd.Destroy();
	}

  public void Update()
  {
    // The back key is passed to the SDK so it can handle an ad that is on screen.
    if (Input.GetKeyUp(KeyCode.Escape)) 
    {
      HeyzapAds.OnBackPressed();
    }
  }

}
