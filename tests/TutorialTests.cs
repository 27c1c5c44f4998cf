/*
 * Walks the tutorial from a level-1 load. It starts because rules is unset in the fresh data
 * folder and refuses drops outside marked cells. It shows tap and swipe hints for the pair, and
 * once done it sets rules to 1 so the next load skips it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : HostTest
{
    [Fact]
    public void TutorialTakesOnlyMarkedCellsTeachesThePairAndIsSavedWhenDone()
    {
        Load(1);
        Run("click menu3D loadScen 2");
        Assert.True(Map.RulesScens);
        // (2,1) is not yet marked, so the drop is refused and the piece stays in hand.
        Drag(0, 2, 1);
        Run("wait 1");
        Assert.Equal(0, Map.Map[2, 1].Rang);
        Drag(0, 2, 2);
        Run("wait 1");
        // The 4 merged with (1, 2) and (3, 2); the second step opens (2, 1) and (2, 2).
        Assert.Equal(12, Map.CountBouns);
        Assert.Equal(new[] { 5, 5, 0, 0 }, new[] { Map.Map[1, 2].Rang, Map.Map[3, 2].Rang, Map.Map[2, 2].Rang, Map.Map[2, 1].Rang });
        Assert.Equal(new[] { 5, 2 }, new[] { Map.Map[2, 2].RulesRang, Map.Map[2, 1].RulesRang });
        Assert.Equal(new[] { 5, 2 }, Map.thisCube.Select(c => c.GetComponent<cube>().Rang));
        Animator hint = Map.cursor.GetComponent<Animator>();
        Assert.True(hint.GetBool("Cklik"));
        // Side by side the 2 fits its cell (2, 1), but the 5 lands on the blocked (1, 1).
        Drag(0, 1, 1);
        Run("wait 1");
        Assert.Equal(2, Map.thisCube.Count);
        // The swipe hint shows on the first and fifth tap, the click hint on the three between.
        foreach (bool swipe in new[] { true, false, false, false, true })
        {
            Tap(0);
            Assert.Equal(swipe, hint.GetBool("Svipe"));
            Assert.Equal(!swipe, hint.GetBool("Cklik"));
        }
        Drag(0, 2, 2);
        Run("wait 1");
        // (2,2) ends at rank 6, which finishes the tutorial.
        Assert.Equal(6, Map.Map[2, 2].Rang);
        Assert.True(Map.rulesPanel.activeSelf);
        Assert.False(Map.cursor.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("rules"));
        Run("click menu3D loadScen 2");
        Assert.False(Map.RulesScens);
    }
}
