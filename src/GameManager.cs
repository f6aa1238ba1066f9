/*
 * Runs a 4x4 sliding and merging puzzle whose sixteen slots are tracked by two parallel lists,
 * isSlotFull and tileTier, indexed row by row so slot i sits in row i / 4 and column i % 4. Each
 * move scans the grid with MoveBlocks, which shifts or merges blocks one step through MoveOneBlock
 * and CombineBlocks. Every state change is redrawn through ChangeSprite. After a move,
 * SpawnNewBlock adds a tier-1 block, CheckForMusicChange advances the soundtrack and progression
 * display as new tiers appear, and CheckForGameOver ends play on a stuck full board or once tier
 * 10 is reached. userCanMove gates input, and Reset restores the starting state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// One generator is shared by every spawn, so successive spawn positions come from a single
    /// sequence.
    /// </summary>
    System.Random rnd = new System.Random();
    /// <summary>
    /// Holds the sixteen slot objects in index order; ChangeSprite draws tier sprites on their
    /// SpriteRenderer.
    /// </summary>
    public List<GameObject> allSlots;
    /// <summary>
    /// Parallel to tileTier: every method that writes both keeps tier 0 paired with not full, and a
    /// full slot with tier 1 or more.
    /// </summary>
    public List<bool> isSlotFull; 
    public List<int> tileTier; // 0 is an empty slot, 10 is highest. Index corresponds to slot index.
    void Start()
    {
        // allArtists must already hold ten entries, since List indexing cannot grow the list;
        // entry tier - 1 is then the sprite ChangeMusic shows for that tier.
        allArtists[0] = artist1;
        allArtists[1] = artist2;
        allArtists[2] = artist3;
        allArtists[3] = artist4;
        allArtists[4] = artist5;
        allArtists[5] = artist6;
        allArtists[6] = artist7;
        allArtists[7] = artist8;
        allArtists[8] = artist9;
        allArtists[9] = artist10;
        // tileTier, isSlotFull and allSlots must each hold at least sixteen entries for this loop.
        for (int i = 0; i < 16; i++)
        {
            isSlotFull[i] = false;
            tileTier[i] = 0;
            ChangeSprite(i, 0);
        }
        // Three tier-1 blocks start the game; passing true forces each spawn, and the board is
        // empty, so a free slot is always found.
        SpawnNewBlock(true);
        SpawnNewBlock(true);
        SpawnNewBlock(true);

        // Tier 1 is on the board from the start, so its song plays and its progression slot is
        // revealed at once.
        highestCurrentTier = 1;
        ChangeMusic(1);
        userCanMove = true;
    }
    // The Game Over and You Won Texts
    public UnityEngine.UI.Text gameOverText;
    public UnityEngine.UI.Text youWonText;
    public UnityEngine.UI.Button playAgainButton;

    // Called by Player, if this returns false, it prevents the player from moving
    public bool userCanMove;

    // Used for keeping track of music
    public int highestCurrentTier;
    public AudioClip songPlaying;
    public AudioSource audioSource;
    public List<AudioClip> allSongs;
    public List<GameObject> progressionBlocks;
    public List<GameObject> progressionTexts;
    public AudioClip transition;
    /// <summary>
    /// Player polls this every frame; GameOver and PlayerWon clear the flag, and Start and Reset
    /// set it.
    /// </summary>
    public bool CanTheUserMove()
    {
        if (userCanMove) { return true; }
        return false;
    }

    void Update()
    {
        
    }

    // Depending on the direction passed in, it iterates through the board the opposite way so it combines correctly.
    public bool MoveBlocks(int direction)
    {
        // Each call moves every block at most one slot: the scan starts at the edge the blocks
        // move toward, so a block that moves or merges lands on a slot already visited. Direction
        // 1 is right (i + 1), 2 down (i + 4), 3 left (i - 1) and 4 up (i - 4). The result is true
        // if any block moved or merged in this pass.
        bool movementMade = false;

        if (direction == 1)
        {
            for (int i = 15; i >= 0; i--)
            {
                if (isSlotFull[i])
                {
                    // Indexes 3, 7, 11 and 15 end each row; skipping them keeps i + 1 from
                    // wrapping into the next row.
                    if (i != 3 && i != 7 && i != 11 && i != 15) // Not at the right edge of the grid.
                    {
                        if (isSlotFull[i + 1] == false)
                        {
                            MoveOneBlock(i, i + 1);
                            movementMade = true;
                        }
                        else
                        {
                            // A full neighbour merges only on an equal tier, otherwise the block
                            // stays put. Example: tier 2 at slot 1 and tier 2 at slot 2 give tier
                            // 3 at slot 2 and an empty slot 1.
                            if (tileTier[i] == tileTier[i + 1])
                            {
                                CombineBlocks(i, i + 1);
                                movementMade = true;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("Block at right edge");
                    }
                }
            }
        }

        if (direction == 2)
        {
            for (int i = 15; i >= 0; i--)
            {
                if (isSlotFull[i])
                {
                    // The last row has nothing below it; i + 4 from these slots would pass index
                    // 15.
                    if (i != 12 && i != 13 && i != 14 && i != 15) // Not at the bottom edge of the grid.
                    {
                        if (isSlotFull[i + 4] == false)
                        {
                            MoveOneBlock(i, i + 4);
                            movementMade = true;
                        }
                        else
                        {
                            if (tileTier[i] == tileTier[i + 4])
                            {
                                CombineBlocks(i, i + 4);
                                movementMade = true;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("Block at bottom edge");       
                    }
                }
            }
        }

        if (direction == 3)
        {
            for (int i = 0; i < 16; i++)
            {
                if (isSlotFull[i])
                {
                    if (i != 0 && i != 4 && i != 8 && i != 12) // Not at the left edge of the grid.
                    {
                        if (isSlotFull[i - 1] == false)
                        {
                            MoveOneBlock(i, i - 1);
                            movementMade = true;
                        }
                        else
                        {
                            if (tileTier[i] == tileTier[i - 1])
                            {
                                CombineBlocks(i, i - 1);
                                movementMade = true;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("Block at left edge");
                    }
                }
            }
        }

        if (direction == 4)
        {
            for (int i = 0; i < 16; i++)
            {
                if (isSlotFull[i])
                {
                    // The first row has nothing above it; i - 4 from these slots would fall below
                    // 0.
                    if (i != 0 && i != 1 && i != 2 && i != 3) // Not at the top edge of the grid.
                    {
                        if (isSlotFull[i - 4] == false)
                        {
                            MoveOneBlock(i, i - 4);
                            movementMade = true;
                        }
                        else
                        {
                            if (tileTier[i] == tileTier[i - 4])
                            {
                                CombineBlocks(i, i - 4);
                                movementMade = true;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("Block at top edge");
                    }
                }
            }
        }

        return movementMade;
    }

    public void MoveOneBlock(int index1, int index2)
    {
        // The tier is copied before the source is cleared; reversing the order would carry 0 into
        // the target.
        tileTier[index2] = tileTier[index1];
        isSlotFull[index1] = false;
        tileTier[index1] = 0;
        isSlotFull[index2] = true;

        ChangeSprite(index1, tileTier[index1]);
        ChangeSprite(index2, tileTier[index2]);
    }

    /// <summary>
    /// Finds the highest tier on the board and steps the music up to it.
    /// </summary>
    public void CheckForMusicChange()
    {
        int highestTileTier = 0; 
        
        for (int i = 0; i < 16; i++)
        {
            // Slot 0 seeds the maximum, so the result is the highest tier on the board, or 0 on an
            // empty board.
            if (i == 0)
            {
                highestTileTier = tileTier[i];
            }
            else
            {
                if (tileTier[i] > highestTileTier)
                {
                    highestTileTier = tileTier[i];
                }
            }
        }

        // Music only steps up, one tier at a time so that no slot is skipped, and stops at tier 10,
        // the last song, though a cascade can merge past it; a lower maximum never switches back.
        while (highestTileTier > highestCurrentTier && highestCurrentTier < 10)
        {
            // Example: with highestCurrentTier at 3 and a board maximum of 5, the loop calls
            // ChangeMusic(4) and then ChangeMusic(5), so the skipped tier's progression slot is
            // still revealed.
            highestCurrentTier += 1;
            ChangeMusic(highestCurrentTier);
        }
    }

    /// <summary>
    /// tier is 1 to 10. The progression lists, allArtists and allSongs are all indexed tier - 1,
    /// so allSongs holds ten clips, one per artist.
    /// </summary>
    public void ChangeMusic(int tier)
    {
        // The transition clip plays as a one-shot over the switch; then this tier's progression
        // slot gets its artist sprite and label, and its song replaces the current clip.
        audioSource.PlayOneShot(transition);
        progressionBlocks[tier - 1].GetComponent<SpriteRenderer>().sprite = allArtists[tier -1];
        progressionTexts[tier - 1].gameObject.SetActive(true);
        songPlaying = allSongs[tier - 1];
        audioSource.clip = songPlaying;
        audioSource.Play();
        Debug.Log("SONG CHANGING! --- " + tier);
        
    }

    public void CheckForGameOver()
    {
        // The game can only be stuck when all sixteen slots are full; while any slot is empty, the
        // merge search is skipped.
        bool gameCanContinue = false; 

        bool isBoardFull = true; 
        for (int i = 0; i < 16; i++)
        {
            if (isSlotFull[i] == false)
            {
                isBoardFull = false;
            }
        }

        if (isBoardFull)
        {
            for (int i = 0; i < 16; i++)
            {   
                // Horizontal pairs pair each slot with its right-hand neighbour, skipping row ends
                // so that no pair spans two rows.
                if (i != 3 && i != 7 && i != 11 && i != 15) // Not at the right edge of the grid.
                {
                    if (CanBlocksBeCombined(i, i + 1))
                    {
                        gameCanContinue = true;
                    }
                }
                else
                {
                    Debug.Log("Useless Debug.Log");
                }
            }
            // Vertical pairs set slots 0 to 11 against the slot below; on a full board, any equal
            // pair means a move is still possible.
            for (int i = 0; i < 12; i++)
            {
                if (CanBlocksBeCombined(i, i + 4))
                {
                    gameCanContinue = true;
                }
            }

            if (gameCanContinue == false)
            {
                GameOver();
            }
        }
        // This is tested apart from the full-board check, and highestCurrentTier only reaches 10
        // through CheckForMusicChange.
        if (highestCurrentTier >= 10)
        {
            PlayerWon();
        }
    }

     public void PlayerWon()
    {
        // Shows the result and the replay button, then clears userCanMove so that Player stops
        // reading keys.
        youWonText.gameObject.SetActive(true);
        playAgainButton.gameObject.SetActive(true);
        userCanMove = false;
    }

    public void GameOver()
    {
        gameOverText.gameObject.SetActive(true);
        playAgainButton.gameObject.SetActive(true);
        userCanMove = false;
    }

    public void QuitTheGame()
    {
        Application.Quit();
    }
    
    /// <summary>
    /// Repeats the Start setup and also hides the end-of-game UI and re-covers the progression
    /// slots, which Start does not do.
    /// </summary>
    public void Reset()
    {
        Debug.Log("Resetting Game");
        gameOverText.gameObject.SetActive(false);
        youWonText.gameObject.SetActive(false);
        playAgainButton.gameObject.SetActive(false);
        for (int i = 0; i < 16; i++)
        {
            isSlotFull[i] = false;
            tileTier[i] = 0;
            ChangeSprite(i, 0);
        }
        SpawnNewBlock(true);
        SpawnNewBlock(true);
        SpawnNewBlock(true);
        userCanMove = true;
        highestCurrentTier = 1;
        ChangeMusic(1);
        // Starts at 1 because ChangeMusic(1) above has just revealed slot 0 with the tier-1
        // artist; the other nine go back to the question mark.
        for (int i = 1; i < 10; i++)
        {
            progressionBlocks[i].GetComponent<SpriteRenderer>().sprite = questionMark;
            progressionTexts[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Indexed by tier - 1 and filled from artist1 to artist10 in Start.
    /// </summary>
    public List<Sprite> allArtists;
    public Sprite questionMark;
    public Sprite blankSlot;
    public Sprite artist1;
    public Sprite artist2;
    public Sprite artist3;
    public Sprite artist4;
    public Sprite artist5;
    public Sprite artist6;
    public Sprite artist7;
    public Sprite artist8;
    public Sprite artist9;
    public Sprite artist10;

    // Changing tiers and sprites
    public void ChangeSprite(int index, int tier)
    {
        // Tier 0 shows blankSlot and tiers 1 to 10 show the matching artist; any other value
        // matches no case and leaves the slot's current sprite in place.
        SpriteRenderer spriteR = allSlots[index].GetComponent<SpriteRenderer>();
        switch (tier)
        {
            case 0:
            spriteR.sprite = blankSlot;
            break;
            case 1:
            spriteR.sprite = artist1;
            break;
            case 2:
            spriteR.sprite = artist2;
            break;
            case 3:
            spriteR.sprite = artist3;
            break;
            case 4:
            spriteR.sprite = artist4;
            break;
            case 5:
            spriteR.sprite = artist5;
            break;
            case 6:
            spriteR.sprite = artist6;
            break;
            case 7:
            spriteR.sprite = artist7;
            break;
            case 8:
            spriteR.sprite = artist8;
            break;
            case 9:
            spriteR.sprite = artist9;
            break;
            case 10:
            spriteR.sprite = artist10;
            break;
        }
    }

    // Checks
    public bool CanBlocksBeCombined(int index1, int index2)
    {              
        // Compares tiers only, not fullness, so two empty slots also match; CheckForGameOver calls
        // it only on a full board.
        if (tileTier[index1] == tileTier[index2])
        {
            return true;
        }
        return false;
    }

    // Combining Blocks 
    public void CombineBlocks(int index1, int index2)
    {
        Debug.Log("COMBINE");

        // index1 is the block moving onto index2. It is emptied and index2 rises one tier, so two
        // blocks of tier n become one block of tier n + 1.
        isSlotFull[index1] = false;
        tileTier[index1] = 0;
        ChangeSprite(index1, tileTier[index1]);

        isSlotFull[index2] = true;
        tileTier[index2] += 1;
        ChangeSprite(index2, tileTier[index2]);
    }

    // Spawning new blocks
    public void SpawnNewBlock(bool blockMoved)
    {
        // False means the move changed nothing, so no block is added.
        if (blockMoved)
        {
            // Next(0, 16) returns 0 to 15, and the loop retries until it hits an empty slot. After
            // a pass that moved or merged a block, one exists, because a move leaves its source
            // empty and a merge removes a block.
            int position = rnd.Next(0,16);
            while (isSlotFull[position])
            {
                position = rnd.Next(0,16);
            }
            ChangeSprite(position, 1);
            isSlotFull[position] = true;
            tileTier[position] = 1;
        }
    }
}
