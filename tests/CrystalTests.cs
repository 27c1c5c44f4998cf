/*
 * Drives the crystal economy through host commands: continuing a full board by video or for
 * crystals, the crystal video reward, the undo, swap and delete boosts, and the order of banner
 * and interstitial at game over. Most tests resume a saved board through Start, drop the hand
 * piece with Drag, then click menu3D handlers. They then read back mapArray3D fields, PlayerPrefs
 * and the printed ad log. Crystal tallies are put into PlayerPrefs before Load so the loaded scene
 * starts from them.
 */
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class CrystalTests : HostTest
{
    /// <summary>Resumes a full board with (4,4) free and a rank-3 hand; the board is full once dropped.</summary>
    void StartFull(int crystals)
    {
        // Set before Start so the scene loads this tally.
        PlayerPrefs.SetInt("CristalCount", crystals);
        Start(FullBoard((4, 4)), 3);
    }

    /// <summary>
    /// Text of the crystal continue button, read as the current price.
    /// </summary>
    string Price { get { return Map.buttomRevertext.text; } }

    [Fact]
    public void ContinueByVideoClearsFifteenCellsAndDeals()
    {
        StartFull(0);
        Drag(0, 4, 4);
        Assert.True(Map.buttomReverAds.activeInHierarchy);

        Run("click menu3D onclickContinue");

        // Continuing empties fifteen of the 25 cells, so 10 occupied cells remain, and a new hand
        // is dealt.
        Assert.Equal(10, Map.countNodeRangNotNull());
        Assert.NotEmpty(Map.thisCube);
        Assert.False(Map.continueButtom.activeSelf);
        Assert.False(Map.GameOver.activeSelf);

        // The watched video's reward is not carried to a crystal video closed early.
        RewardBasedVideoAd.Instance.watchedToEnd = false;
        // Even after the short wait the tally stays 0, because watchedToEnd is false for this
        // video.
        Run("click menu3D UserOptToWatchAdCristal", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("CristalCount"));
    }

    [Fact]
    public void ContinueForCrystalsAfterCrystalVideoClearsAndCostsFive()
    {
        StartFull(0);
        // The crystal video uses up the one video, so the game over offers crystals instead.
        Run("click menu3D UserOptToWatchAdCristal");
        Drag(0, 4, 4);
        Assert.True(Map.buttomReverKiastal.activeInHierarchy);
        Assert.Equal("5", Price);

        Run("click menu3D onclickContinue");

        Assert.Equal(10, Map.countNodeRangNotNull());
        Assert.NotEmpty(Map.thisCube);
        // The video gave 15 crystals and the continue took 5: 0 + 15 - 5 = 10.
        Assert.Equal(10, PlayerPrefs.GetInt("CristalCount"));
    }

    [Fact]
    public void CrystalVideoAddsFifteenAndSavesThem()
    {
        PlayerPrefs.SetInt("CristalCount", 4);
        Load();

        Run("click menu3D UserOptToWatchAdCristal");

        // 4 saved crystals plus the video's 15 give 19, written to PlayerPrefs.txt as a
        // tab-separated key and value.
        Assert.Equal(19, Map.CristalCount);
        Assert.Contains("CristalCount\t19", File.ReadAllText(Path.Combine(dataPath, "PlayerPrefs.txt")));
        // The hand still holds its one piece, so the video does not deal.
        Assert.Single(Map.thisCube);
    }

    [Fact]
    public void BoostsUndoSwapAndDeleteForTenEach()
    {
        PlayerPrefs.SetInt("CristalCount", 30);
        Start(new[] { 3 }, (0, 0, 2));
        Drag(0, 4, 4);

        // Undo empties (4,4), puts the rank-3 piece back in hand and costs 10: 30 becomes 20.
        Run("click menu3D cancelMove");
        Assert.Equal(0, Map.Map[4, 4].Rang);
        Assert.Equal(2, Map.Map[0, 0].Rang);
        Assert.Equal(3, Map.thisCube[0].GetComponent<cube>().Rang);
        Assert.Equal(20, Map.CristalCount);

        Drag(0, 4, 4);
        GameObject dealt = Map.thisCube[0];
        // The swap destroys the dealt piece, which Unity's == then reports as null, and deals a
        // new one for another 10.
        Run("click menu3D cancelMoveActive");
        Assert.True(dealt == null);
        Assert.NotEmpty(Map.thisCube);
        Assert.Equal(10, Map.CristalCount);

        // World point (2,2) is cell (4,4), since saved cell (i, j) is placed at (i-2, j-2); the
        // delete spends the last 10 and its button hides at zero.
        Run("click menu3D deleteNode reycastCamera3D", "press 2 2", "release");
        Assert.Equal(0, Map.Map[4, 4].Rang);
        Assert.Equal(2, Map.Map[0, 0].Rang);
        Assert.Equal(0, PlayerPrefs.GetInt("CristalCount"));
        Assert.False(Map.buttomDeleteNode.activeSelf);
    }

    [Fact]
    public void BannerShownAtStartIsRemovedWithGameOverInterstitial()
    {
        string start = Printed(() => Load());
        Assert.Contains("ad: banner shown", start);
        Assert.DoesNotContain("banner removed", start);

        string text = Printed(() => Run("click menu3D openMenuGameover"));
        Assert.Contains("ad: banner removed", text);
        // The banner must be removed before the interstitial is printed.
        Assert.True(text.IndexOf("ad: banner removed") < text.IndexOf("ad: interstitial shown"));
        Assert.True(Map.GameOver.activeSelf);
    }

    [Fact]
    public void CrystalContinuePriceRisesByFiveEachUse()
    {
        StartFull(60);
        Drag(0, 4, 4);
        // The first continue goes by video and takes no crystals, so the tally still counts from
        // 60.
        Run("click menu3D onclickContinue");
        int crystals = 60;
        // Each round pays 10 for the undo plus the rising price: 60 to 45, to 25, to 0.
        foreach (int price in new[] { 5, 10, 15 })
        {
            // Undo back to the board before the last drop, then fill it again.
            Run("click menu3D cancelMove");
            Drag(0, 4, 4);
            Assert.Equal(price.ToString(), Price);
            Run("click menu3D onclickContinue");
            crystals -= 10 + price;
            Assert.Equal(crystals, Map.CristalCount);
            Assert.Equal(10, Map.countNodeRangNotNull());
        }
    }

    [Fact]
    public void BoostButtonsHideAtZeroCrystalsAndBoostsStopThere()
    {
        PlayerPrefs.SetInt("CristalCount", 10);
        Load();
        Drag(0, 2, 2);
        // With 10 crystals the boost buttons show after the first move.
        Assert.True(Map.buttomRemoveNode.activeSelf);

        // The swap spends the only 10; the undo that follows finds no crystals and leaves the
        // piece at (2,2).
        Run("click menu3D cancelMoveActive");
        Run("click menu3D cancelMove");
        Assert.Equal(1, Map.Map[2, 2].Rang);
        Assert.Equal(0, Map.CristalCount);

        // The next deal leaves them hidden too.
        Drag(0, 0, 0);
        // More than one occupied cell shows the drop went through.
        Assert.True(Map.countNodeRangNotNull() > 1);
        foreach (GameObject button in new[] { Map.GameObjectCristl, Map.buttomRemoveNode, Map.buttomDeleteNode, Map.buttomRemovePublcNode })
            Assert.False(button.activeSelf);
    }

    [Fact]
    public void DeleteTapOffTheBoardOrOnAnEmptyCellCostsNothing()
    {
        PlayerPrefs.SetInt("CristalCount", 20);
        Start(new[] { 3 }, (0, 2, 1), (2, 0, 2));

        // Just left of (0,2), just below (2,0), then the empty (2,2); a tap right of the board throws (original behaviour).
        Run("click menu3D deleteNode reycastCamera3D", "press -2.9 0", "release", "press 0 -2.9", "release", "press 0 0", "release");

        // No charge and both cells kept; delete mode stays armed afterwards, as deleteNodeCristal
        // shows.
        Assert.Equal(20, Map.CristalCount);
        Assert.Equal(2, Map.countNodeRangNotNull());
        Assert.True(Host.Find<reycastCamera3D>().deleteNodeCristal);
    }
}
