/*
 * Runs the game's ads through the Google Mobile Ads API. Start shows a bottom banner, preloads a
 * game-over interstitial and loads two rewarded videos: one clears part of the board and one
 * grants crystals. A rewarded event only sets a flag, and the matching close handler reads that
 * flag, grants the reward or falls back, and then clears it. Both rewarded fields hold the same
 * singleton, so every event reaches both handler pairs, and plussCristal and OptToWatchAd decide
 * which reward applies. All game state is read from a mapArray3D component on the same GameObject.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class admobBox : MonoBehaviour
{


    private InterstitialAd ad;
    private BannerView bannerV;
    /// <summary>
    /// After Start this and rewardBasedVideoCristal both refer to RewardBasedVideoAd.Instance, one
    /// shared object.
    /// </summary>
    public RewardBasedVideoAd rewardBasedVideo;
    public RewardBasedVideoAd rewardBasedVideoCristal;
    /// <summary>
    /// Set by the rewarded events, read and then reset when the matching video closes; true means
    /// the viewer earned the reward.
    /// </summary>
    public bool userPrizent = false;
    public bool userPrizentCristal = false;
    /// <summary>
    /// plussCristal is cleared when the board-clear video is chosen, and OptToWatchAd when the
    /// crystal video is chosen, so only the chosen reward is granted. Choosing the board-clear video
    /// sets OptToWatchAd again; menu3D sets plussCristal again when the crystal video is chosen.
    /// </summary>
    public bool plussCristal = true;
    public bool OptToWatchAd = true;
    private string bannerKey = "YOUR_BANNER_AD_UNIT_ID";
    private string gameOverAd = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
    private string adUnitIdCristal = "YOUR_REWARDED_CRYSTAL_AD_UNIT_ID";


    /// <summary>
    /// Detaches the handlers so the singleton stops calling into this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        bannerV.Hide();
        bannerV.Destroy();
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideoCristal.OnAdRewarded -= HandleRewardBasedVideoRewardedCristal;
        rewardBasedVideoCristal.OnAdClosed -= HandleRewardBasedVideoClosedCristal;
    }

    void Start()
    {
        bannerV = new BannerView(bannerKey, AdSize.Banner, AdPosition.Bottom);
        AdRequest bannerRequest = new AdRequest.Builder().Build();
        bannerV.LoadAd(bannerRequest);
        bannerV.Show();

        ad = new InterstitialAd(gameOverAd);
        AdRequest request = new AdRequest.Builder().Build();
        ad.LoadAd(request);
        #region rewardVideoAds
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Both events are needed: rewarded only marks the flag, and closed acts on it.
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

        AdRequest requestAd = new AdRequest.Builder().Build();
        this.rewardBasedVideo.LoadAd(requestAd, this.adUnitId);
        #endregion

        #region cristal
        // This is the same singleton as above, so a second handler pair is added to the same
        // events and a second load request is made on the same object.
        this.rewardBasedVideoCristal = RewardBasedVideoAd.Instance;
        this.rewardBasedVideoCristal.OnAdRewarded += this.HandleRewardBasedVideoRewardedCristal;
        this.rewardBasedVideoCristal.OnAdClosed += this.HandleRewardBasedVideoClosedCristal;
        AdRequest requestAdCristal = new AdRequest.Builder().Build();
        this.rewardBasedVideoCristal.LoadAd(requestAdCristal, this.adUnitIdCristal);
        #endregion
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // Closed without earning the reward, so the game-over panel is shown instead.
        if (userPrizent == false)
        {
            gameObject.GetComponent<mapArray3D>().GameOver.SetActive(true);
        }
        else
        {
            // False after the crystal video was chosen, so closing that video skips the board
            // clear here.
            if (OptToWatchAd == true)
            {
                gameObject.GetComponent<mapArray3D>().RewardBanerCristalCount++;
                // Clears exactly 15 of the 25 cells: countCube counts cleared cells, and dopCount
                // counts the cells visited before the current one.
                int countCube = 0;
                int dopCount = 0;
                for (int x = 0; x < 5; x++)
                {
                    for (int y = 0; y < 5; y++)
                    {
                        if (countCube < 15)
                        {
                            // When the cells left, current one included, are no more than the
                            // clears still needed, every remaining cell must go. Example: after 20
                            // cells with 10 cleared, 5 remain and 5 are needed, so all 5 are
                            // cleared.
                            if (25 - dopCount <= 15 - countCube)
                            {
                                countCube++;
                                // Resets the cell's Rang, plays cubeDead on the node's first
                                // child, then drops the node reference.
                                gameObject.GetComponent<mapArray3D>().Map[x, y].Rang = 0;
                                gameObject.GetComponent<mapArray3D>().Map[x, y].GameObjektNode.transform.GetChild(0).GetComponent<animatorCube>().cubeDead();
                                gameObject.GetComponent<mapArray3D>().Map[x, y].GameObjektNode = null;
                            }
                            else
                            {
                                // With int bounds the maximum is excluded, so rew is 0 or 1 and
                                // each optional cell is cleared at even odds.
                                int rew = Random.Range(0, 2);
                                if (rew == 0)
                                {
                                    countCube++;
                                    gameObject.GetComponent<mapArray3D>().Map[x, y].Rang = 0;
                                    gameObject.GetComponent<mapArray3D>().Map[x, y].GameObjektNode.transform.GetChild(0).GetComponent<animatorCube>().cubeDead();
                                    gameObject.GetComponent<mapArray3D>().Map[x, y].GameObjektNode = null;
                                }
                            }
                        }
                        dopCount++;
                    }
                }
                gameObject.GetComponent<mapArray3D>().newChips();
            }

        }
        // Reset on every close so the next video starts unrewarded.
        userPrizent = false;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        userPrizent = true;
    }

    public void LoadAdGemeOverAd()
    {
        // The banner is destroyed first; if the interstitial has not loaded yet, removing the
        // banner is all that happens.
        bannerV.Hide();
        bannerV.Destroy();
        if (ad.IsLoaded())
        {
            ad.Show();
        }
    }

    public void UserOptToWatchAd()
    {
        // Does nothing until the video has loaded.
        if (rewardBasedVideo.IsLoaded())
        {
            // Clearing plussCristal stops the crystal close handler, which also receives this
            // video's events, from adding crystals.
            plussCristal = false;
            OptToWatchAd = true;
            rewardBasedVideo.Show();

            // Removing each handler before adding it again keeps it attached once; new requests
            // then load the next videos.
            this.rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
            this.rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;

            this.rewardBasedVideoCristal.OnAdRewarded -= this.HandleRewardBasedVideoRewardedCristal;
            this.rewardBasedVideoCristal.OnAdClosed -= this.HandleRewardBasedVideoClosedCristal;

            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
            AdRequest requestAd = new AdRequest.Builder().Build();
            this.rewardBasedVideo.LoadAd(requestAd, this.adUnitId);

            rewardBasedVideoCristal = RewardBasedVideoAd.Instance;
            rewardBasedVideoCristal.OnAdRewarded += this.HandleRewardBasedVideoRewardedCristal;
            rewardBasedVideoCristal.OnAdClosed += this.HandleRewardBasedVideoClosedCristal;
            AdRequest requestAdCristal = new AdRequest.Builder().Build();
            this.rewardBasedVideoCristal.LoadAd(requestAdCristal, this.adUnitIdCristal);
        }
    }

    public void HandleRewardBasedVideoClosedCristal(object sender, System.EventArgs args)
    {
        // Closed unrewarded: swap the crystal offer panel for its off state and save the current
        // count.
        if (userPrizentCristal == false)
        {
            gameObject.GetComponent<mapArray3D>().GameOverABSCristal.SetActive(false);
            gameObject.GetComponent<mapArray3D>().GameOverABSCristalOff.SetActive(true);
            PlayerPrefs.SetInt("CristalCount", gameObject.GetComponent<mapArray3D>().CristalCount);
        }
        else
        {
            // False when the board-clear video was shown, so that video's reward adds no crystals
            // here.
            if (plussCristal == true)
            {
                // Adds 15 crystals and stores the total under the "CristalCount" key in
                // PlayerPrefs.
                gameObject.GetComponent<mapArray3D>().CristalCount += 15;
                gameObject.GetComponent<mapArray3D>().GameOverABSCristal.SetActive(false);
                gameObject.GetComponent<mapArray3D>().GameOverABSCristalOff.SetActive(true);
                PlayerPrefs.SetInt("CristalCount", gameObject.GetComponent<mapArray3D>().CristalCount);
           }
        }
        userPrizentCristal = false;
    }

    public void HandleRewardBasedVideoRewardedCristal(object sender, Reward args)
    {
        userPrizentCristal = true;
    }
    public void UserOptToWatchAdCristal()
    {
        // Unlike UserOptToWatchAd, this neither re-subscribes handlers nor requests another video.
        if (rewardBasedVideoCristal.IsLoaded())
        {
            // Stops the board-clear close handler from clearing cells when this video's events
            // reach it.
            OptToWatchAd = false;
            rewardBasedVideoCristal.Show();
        }
    }

    void Update()
    {
        
    }
}
