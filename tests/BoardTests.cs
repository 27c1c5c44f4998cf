using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : HostTest
{
    [Fact]
    public void GroupingCollectsJoinedCellsOfOneRankOnly()
    {
        Load();
        // A bent line of rank 2 through (0,0), a rank-2 cell joined only diagonally, and a rank 3 beside it.
        foreach (var (i, j, rang) in new[] { (0, 0, 2), (1, 0, 2), (1, 1, 2), (1, 2, 2), (2, 3, 2), (2, 2, 3) })
            Map.Map[i, j].Rang = rang;

        Map.aStar.opneAStar(Map.Map[0, 0]);

        Assert.Equal(new[] { "(0.0, 0.0)", "(1.0, 0.0)", "(1.0, 1.0)", "(1.0, 2.0)" }, Map.aStar.aStarArray.Select(n => n.LocalPos.ToString()).OrderBy(s => s));
        Assert.Empty(Map.aStar.aStarArrayOpen);
    }
}
