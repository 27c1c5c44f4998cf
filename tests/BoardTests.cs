/*
 * Plays the board game through the console host and checks the outcome. Each test sets up a game
 * with Load or Start, passing Start the hand's ranks and (i, j, rank) cells to preset. Pointer
 * input goes to Run as text commands or through Drag and Tap, and timed effects are waited out
 * with "wait". The tests then read Map.Map's cells, the hand in Map.thisCube, the score texts and
 * PlayerPrefs. Deal and Hand act on Map.thisCube directly, to sample many hands without playing
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : HostTest
{
    /// <summary>
    /// Rest point of a dealt piece; refused pieces fly back here, and a pair's halves sit 0.5 to
    /// either side of it.
    /// </summary>
    static readonly Vector3 spawn = new Vector3(7f, 0.04f, -7f);

    int[] Hand() { return Map.thisCube.Select(c => c.GetComponent<cube>().Rang).ToArray(); }

    /// <summary>Throws the hand away and deals a new one.</summary>
    void Deal()
    {
        // Clearing the list after destroying the pieces keeps the old ones out of the hand
        // Map.newChips deals.
        foreach (GameObject c in Map.thisCube) UnityEngine.Object.Destroy(c);
        Map.thisCube.Clear();
        Map.newChips();
    }

    [Fact]
    public void DragPreviewsTheCellUnderThePieceAndReleasePlacesIt()
    {
        Load();
        Run("press 7 -7", "move 2 -2");
        Assert.StartsWith("preview", Map.Map[2, 2].GameObjektNode.name);

        Run("release");

        Assert.Equal(1, Map.Map[2, 2].Rang);
        Assert.Equal(new Vector3(0, 0, 0), Map.Map[2, 2].GameObjektNode.transform.position);
        Assert.Equal(1, Map.countNodeRangNotNull());
    }

    [Fact]
    public void PieceReleasedOffTheBoardFliesBackWithTheErrorSound()
    {
        Load();
        // Column 6 is past the board's last index, 4, so the drop is refused: the error clip is
        // set at once and the piece is back at spawn after 0.5 s.
        Drag(0, 6, 2);
        Assert.Equal(Map.audioBloakCloaseError, Map.audioBloak.clip);
        Run("wait 0.5");

        Assert.Equal(spawn, Map.thisCube[0].transform.position);
        Assert.False(Map.thisCube[0].GetComponent<cube>().home);
        Assert.Equal(0, Map.countNodeRangNotNull());
    }

    [Fact]
    public void PairIsPlacedOnlyWhenBothHalvesAreOverEmptyCells()
    {
        Start(new[] { 1, 2 }, (1, 0, 3));
        // Rank 3 fills [1, 0], the cell under the second half, so the whole pair is refused though
        // [0, 0] is free, and it flies back.
        Drag(0, 0, 0);
        Run("wait 0.5");
        Assert.Equal(1, Map.countNodeRangNotNull());
        Assert.Equal(spawn - new Vector3(0.5f, 0, 0), Map.thisCube[0].transform.position);

        Drag(0, 0, 1);

        Assert.Equal(1, Map.Map[0, 1].Rang);
        Assert.Equal(2, Map.Map[1, 1].Rang);
    }

    [Fact]
    public void TapRotatesThePairThroughFourPositions()
    {
        Start(new[] { 1, 2 });
        // The first half starts 0.5 left of spawn, so taps turn it a quarter at a time to +z, +x,
        // −z and back to −x, with the second half mirrored through spawn.
        Vector3[] first = { new Vector3(0, 0, 0.5f), new Vector3(0.5f, 0, 0), new Vector3(0, 0, -0.5f), new Vector3(-0.5f, 0, 0) };
        foreach (Vector3 offset in first)
        {
            Tap(0);
            Assert.Equal(spawn + offset, Map.thisCube[0].transform.position);
            Assert.Equal(spawn - offset, Map.thisCube[1].transform.position);
        }
        Assert.Equal(0, Map.countNodeRangNotNull());
    }

    [Fact]
    public void ThreeJoinedPiecesMergeOnThePlacedCellAndChainsMergeAgain()
    {
        Start(new[] { 1 }, (0, 0, 1), (1, 0, 1), (3, 0, 2), (4, 0, 2));
        // Rank 1 on [2, 0] makes three rank-1 cells, which merge into rank 2 there; that joins the
        // rank 2s at [3, 0] and [4, 0], so a second merge leaves rank 3 alone.
        Drag(0, 2, 0);
        Run("wait 1.2");

        Assert.Equal(3, Map.Map[2, 0].Rang);
        Assert.Equal(1, Map.countNodeRangNotNull());
        Assert.StartsWith("cube3", Map.Map[2, 0].GameObjektNode.name);
        Assert.True(Map.Map[2, 0].GameObjektNode.GetComponent<marge3D>().enabled);
        // 1 × 3 for the first merge, 2 × 3 for the chain.
        Assert.Equal("9", Map.CountBounsText.text);
        Assert.NotEmpty(Map.thisCube);
    }

    [Fact]
    public void TwoJoinedPiecesDoNotMerge()
    {
        Start(new[] { 1 }, (0, 0, 1));
        Drag(0, 1, 0);
        Run("wait 1");

        Assert.Equal(2, Map.countNodeRangNotNull());
        Assert.Equal(0, Map.CountBouns);
        Assert.NotEmpty(Map.thisCube);
    }

    [Fact]
    public void MergePastRankSevenLeavesNothingAndPaysFiveCrystalsACellWithAnExplosion()
    {
        // Three rank 7s merge past the top rank: all three cells empty and 3 × 5 = 15 crystals are
        // paid.
        Start(new[] { 7 }, (0, 0, 7), (1, 0, 7));
        Drag(0, 2, 0);
        GameObject boom = Engine.Find("fishNodeBoom(Clone)");

        Assert.Equal(0, Map.countNodeRangNotNull());
        Assert.Equal("15", Map.countAlmaz.text);
        Assert.Equal(15, PlayerPrefs.GetInt("CristalCount"));
        Assert.True(boom.GetComponent<ParticleSystem>().isPlaying);
        // [2, 2] sits at the world origin, so [2, 0] is two units down z, and the explosion plays
        // on the placed cell.
        Assert.Equal(new Vector3(0, 0, -2), boom.transform.position);
        Run("wait 1");
        Assert.NotEmpty(Map.thisCube);
        Run("wait 1.1");
        Assert.True(boom == null);
    }

    [Fact]
    public void DealNeverExceedsTheTopRankAndPairsNeverHoldOneRank()
    {
        Start(new[] { 1 }, (0, 0, 3), (4, 4, 1));
        bool pairs = false;
        // With ranks 3 and 1 on the board, 60 deals must stay within ranks 1 to 3, include a pair,
        // and never give a pair one rank twice.
        for (int n = 0; n < 60; n++)
        {
            Deal();
            int[] hand = Hand();
            Assert.All(hand, r => Assert.InRange(r, 1, 3));
            pairs |= hand.Length == 2;
            if (hand.Length == 2) Assert.NotEqual(hand[0], hand[1]);
        }
        Assert.True(pairs);
    }

    [Fact]
    public void OnlySinglesAreDealtWhenNoTwoEmptyCellsAreJoined()
    {
        // The open cells [0, 0] and [2, 2] share no side, so no pair fits and every deal is a
        // single piece.
        Start(FullBoard((0, 0), (2, 2)), 1);
        for (int n = 0; n < 30; n++)
        {
            Deal();
            Assert.Single(Map.thisCube);
        }
    }

    [Fact]
    public void PositionsLeftOfOrBelowTheBoardAreOffIt()
    {
        Load();
        // Points past the left or bottom edge give (−1, −1), the off-board result, while (0.3,
        // −1.2) lies on cell [2, 1].
        Assert.Equal(new Vector2(-1, -1), Map.matrixPos(new Vector2(-2.6f, 0.3f)));
        Assert.Equal(new Vector2(-1, -1), Map.matrixPos(new Vector2(0.3f, -2.6f)));
        Assert.Equal(new Vector2(2, 1), Map.matrixPos(new Vector2(0.3f, -1.2f)));
    }

    [Fact]
    public void GameIsSavedEveryStepAndResumesBehindThePausedContinuePrompt()
    {
        Start(new[] { 1 }, (0, 0, 1), (1, 0, 1));
        Drag(0, 2, 0);
        Run("wait 1");
        int[] hand = Hand();

        Load();
        Assert.True(Map.Continuegame.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Input while paused is ignored: this drag fills nothing.
        Run("press 7 -7", "move 2 -2", "release");
        Assert.Equal(0, Map.Map[2, 2].Rang);
        Resume();

        Assert.Equal(1f, Time.timeScale);
        Assert.False(Map.Continuegame.activeSelf);
        // The merge's rank 2, the saved hand and the bonus of 3 all come back.
        Assert.Equal(2, Map.Map[2, 0].Rang);
        Assert.Equal(1, Map.countNodeRangNotNull());
        Assert.Equal(hand, Hand());
        Assert.Equal("3", Map.CountBounsText.text);
    }

    [Fact]
    public void SaveAppendsOnlyTheNewStepOnceTheFileExists()
    {
        node3D[,] Step(int rang)
        {
            node3D[,] step = new node3D[5, 5];
            // Rank sits only at cell 7, [7 / 5, 7 % 5] = [1, 2], whose GlobalPos is (1 − 2, 2 − 2)
            // = (−1, 0).
            for (int i = 0; i < 25; i++) step[i / 5, i % 5] = new node3D(new Vector2(i / 5 - 2, i % 5 - 2), new Vector2(i / 5, i % 5), i == 7 ? rang : 0, null);
            return step;
        }
        saveXML save = new saveXML();
        save.Save(new List<node3D[,]> { Step(1) });
        // With one step already stored, only this list's last step, rank 2, is appended, so rank 5
        // never reaches the file; the piece lists below follow the same rule.
        save.Save(new List<node3D[,]> { Step(5), Step(2) });
        save.SaveCoub(new List<List<int>> { new List<int> { 0 } });
        save.SaveCoub(new List<List<int>> { new List<int> { 6 }, new List<int> { 1, 3 } });

        List<node3D[,]> steps = save.Load();
        Assert.Equal(new[] { 1, 2 }, steps.Select(s => s[1, 2].Rang));
        Assert.Equal(new Vector2(-1, 0), steps[1][1, 2].GlobalPos);
        Assert.Equal(new[] { new List<int> { 0 }, new List<int> { 1, 3 } }, save.LoadCoub());
    }

    [Fact]
    public void FullBoardEndsInTheContinueOfferAndSavesTheRecord()
    {
        // This game's bonus of 12 becomes the record CountBouns once the board fills.
        PlayerPrefs.SetInt("ThisGameCountBouns", 12);
        Start(FullBoard((4, 4)), 3);
        Drag(0, 4, 4);

        Assert.Empty(Map.thisCube);
        Assert.True(Map.continueButtom.activeSelf && Map.buttomReverAds.activeSelf);
        Assert.Equal(12, PlayerPrefs.GetInt("CountBouns"));
        Run("click menu3D StartGameover");
        Assert.True(Map.GameOver.activeSelf);

        Load();
        Assert.Equal("12", Map.recordCountBoun.GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Map.recordCountBoun.activeSelf);
    }

    [Fact]
    public void FullBoardWithNoContinueToPayForShowsTheGameOverPanel()
    {
        Start(FullBoard((4, 4)), 3);
        // With RewardBanerCristalCount at 1 no continue is offered, so the game ends at once with
        // no record saved.
        Map.RewardBanerCristalCount = 1;
        Drag(0, 4, 4);

        Assert.True(Map.GameOver.activeSelf);
        Assert.False(Map.continueButtom.activeSelf);
        Assert.False(PlayerPrefs.HasKey("CountBouns"));
    }

    [Fact]
    public void GroupingCollectsJoinedCellsOfOneRankOnly()
    {
        Load();
        // A bent line of rank 2 through (0,0), a rank-2 cell joined only diagonally, and a rank 3 beside it.
        foreach (var (i, j, rang) in new[] { (0, 0, 2), (1, 0, 2), (1, 1, 2), (1, 2, 2), (2, 3, 2), (2, 2, 3) })
            Map.Map[i, j].Rang = rang;

        // From [0, 0] the group takes side-joined rank 2s only: [2, 3] meets [1, 2] only at a
        // corner and [2, 2] is rank 3.
        Map.aStar.openAStar(Map.Map[0, 0]);

        // Comparing sorted strings makes the check independent of the order cells are visited.
        Assert.Equal(new[] { "(0.0, 0.0)", "(1.0, 0.0)", "(1.0, 1.0)", "(1.0, 2.0)" }, Map.aStar.aStarArray.Select(n => n.LocalPos.ToString()).OrderBy(s => s));
        Assert.Empty(Map.aStar.aStarArrayOpen);
    }
}
