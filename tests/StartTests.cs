/*
 * Checks a new level-2 game: empty board, one rank-1 piece at its spawn point with the spawn
 * animation flag set, the stored CountBouns shown as the record, and no continue prompt.
 */
using UnityEngine;
using Xunit;

public class StartTests : HostTest
{
    [Fact]
    public void NewGameShowsEmptyBoardAndFirstPieceAtSpawn()
    {
        PlayerPrefs.SetInt("CountBouns", 42);
        Load();

        Assert.Equal(0, Map.countNodeRangNotNull());
        Assert.Single(Map.thisCube);
        Assert.Equal(1, Map.thisCube[0].GetComponent<cube>().Rang);
        Assert.Equal(new Vector3(7f, 0.04f, -7f), Map.thisCube[0].transform.position);
        Assert.True(Map.thisCube[0].transform.GetChild(0).GetComponent<Animator>().GetBool("cubeSpawn"));
        Assert.True(Map.recordCountBoun.activeSelf);
        Assert.Equal("42", Map.recordCountBoun.GetComponent<UnityEngine.UI.Text>().text);
        Assert.False(Map.Continuegame.activeSelf);
    }
}
