using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the example's scene, started on building, with lines typed as in the example: key
/// releases through Input to the Player, and clicks. Where a job needs a given board, its tiers
/// are set directly.
/// </summary>
public class GameTests
{
    // A full board with no equal neighbours across or down; equal tiers stand only across the row
    // ends (3 and 4, 7 and 8, 11 and 12).
    static readonly int[] Stuck = { 1, 2, 3, 4, 4, 5, 6, 7, 7, 8, 9, 1, 1, 2, 3, 4 };

    readonly Scene scene = new Scene();
    readonly GameManager gm;

    public GameTests()
    {
        gm = scene.gm;
    }

    // Tiers from slot 0 on; the slots after them are empty.
    void SetBoard(params int[] tiers)
    {
        for (int i = 0; i < 16; i++)
        {
            gm.tileTier[i] = i < tiers.Length ? tiers[i] : 0;
            gm.isSlotFull[i] = gm.tileTier[i] > 0;
        }
    }

    bool Shown(Component component)
    {
        return component.gameObject.activeSelf;
    }

    // The jobs

    [Fact]
    public void StartPlacesThreeBlocksAndPlaysTheFirstSong()
    {
        Assert.Equal(3, gm.tileTier.Count(t => t == 1));
        Assert.Equal(3, gm.tileTier.Sum());
        Assert.Equal(3, gm.isSlotFull.Count(full => full));
        Assert.Same(gm.allSongs[0], gm.audioSource.clip);
        Assert.Same(gm.artist1, gm.progressionBlocks[0].GetComponent<SpriteRenderer>().sprite);
        Assert.True(gm.CanTheUserMove());
    }

    [Fact]
    public void AKeyReleaseSlidesMergesAndSpawns()
    {
        SetBoard(1, 1);
        scene.Type("d");
        Assert.Equal(2, gm.tileTier[3]);
        // The merged block and one new tier-1 block.
        Assert.Equal(3, gm.tileTier.Sum());
        Assert.Equal(2, gm.isSlotFull.Count(full => full));
    }

    [Fact]
    public void ANewHighestTierPlaysItsSongAndALowerOneNeverSwitchesBack()
    {
        SetBoard(3, 3);
        scene.Type("d");
        Assert.Same(gm.allSongs[3], gm.audioSource.clip);
        Assert.Same(gm.artist4, gm.progressionBlocks[3].GetComponent<SpriteRenderer>().sprite);
        Assert.True(gm.progressionTexts[3].activeSelf);

        SetBoard(2, 2);
        scene.Type("d");
        Assert.Same(gm.allSongs[3], gm.audioSource.clip);

        // Four tier-4 blocks in a row cascade to tier 6 in one turn; tier 5's slot still opens.
        SetBoard(4, 4, 4, 4);
        scene.Type("d");
        Assert.Same(gm.allSongs[5], gm.audioSource.clip);
        Assert.True(gm.progressionTexts[4].activeSelf);
    }

    [Fact]
    public void AFullBoardWithNoMergeIsGameOverAndStopsKeys()
    {
        SetBoard(Stuck);
        scene.Type("d");
        Assert.True(Shown(gm.gameOverText));
        Assert.True(Shown(gm.playAgainButton));

        SetBoard(1);
        scene.Type("d");
        Assert.Equal(1, gm.tileTier[0]);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(4)] // cascades on past tier 10 in the same turn
    public void MergingTierNineBlocksWins(int blocks)
    {
        SetBoard(Enumerable.Repeat(9, blocks).ToArray());
        scene.Type("d");
        Assert.Same(gm.allSongs[9], gm.audioSource.clip);
        Assert.True(Shown(gm.youWonText));
        Assert.True(Shown(gm.playAgainButton));
    }

    [Fact]
    public void PlayAgainStartsOver()
    {
        SetBoard(Stuck);
        gm.tileTier[9] = 10;
        scene.Type("d");
        scene.Type("p");
        Assert.False(Shown(gm.gameOverText));
        Assert.False(Shown(gm.youWonText));
        Assert.False(Shown(gm.playAgainButton));
        Assert.Equal(3, gm.tileTier.Count(t => t == 1));
        Assert.Equal(3, gm.tileTier.Sum());
        Assert.Same(gm.allSongs[0], gm.audioSource.clip);
        for (int i = 1; i < 10; i++)
        {
            Assert.Same(gm.questionMark, gm.progressionBlocks[i].GetComponent<SpriteRenderer>().sprite);
            Assert.False(gm.progressionTexts[i].activeSelf);
        }
    }

    [Fact]
    public void QuitEndsThePlayer()
    {
        scene.Type("q");
        Assert.False(Application.isPlaying);
    }

    // The rules that the jobs rest on

    [Fact]
    public void AKeyThatMovesNothingSpawnsNothing()
    {
        SetBoard(0, 0, 0, 1);
        scene.Type("d");
        Assert.Equal(1, gm.tileTier.Sum());
    }

    [Fact]
    public void ABlockAtAnEdgeDoesNotWrapOntoTheNextRow()
    {
        SetBoard(0, 0, 0, 2, 2);
        scene.Type("a");
        Assert.Equal(2, gm.tileTier[0]);
        Assert.Equal(2, gm.tileTier[4]);
    }

    [Theory]
    [InlineData(1)] // equal to slot 0 across
    [InlineData(4)] // equal to slot 0 down
    public void AFullBoardWithOneEqualPairLeftIsNotGameOver(int slot)
    {
        SetBoard(Stuck);
        gm.tileTier[slot] = 1;
        gm.CheckForGameOver();
        Assert.False(Shown(gm.gameOverText));
        Assert.True(gm.CanTheUserMove());
    }
}
