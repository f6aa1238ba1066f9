/*
 * Reads W, A, S and D key releases and turns each into a move on the GameManager found by tag, but
 * only while that manager allows input.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameManager gm;

    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        if (gm.CanTheUserMove())
        {
            if (Input.GetKeyUp("d"))
            {
                MoveBlocksAndStuff(1);
            }
            else if (Input.GetKeyUp("s"))
            {
                MoveBlocksAndStuff(2);
            }
            else if (Input.GetKeyUp("a"))
            {
                MoveBlocksAndStuff(3);
            }
            else if (Input.GetKeyUp("w"))
            {
                MoveBlocksAndStuff(4);
            }
        }
    }

    // Called in Update() to keep code clean and also so this code can be used by the mobile buttons.
    public void MoveBlocksAndStuff(int direction)
    {
        // Three passes let a block cross a whole four-slot row at one slot per pass; only the
        // first pass's result decides whether a block spawns before the music and game-over
        // checks.
        bool movementMade = gm.MoveBlocks(direction);
        gm.MoveBlocks(direction);
        gm.MoveBlocks(direction);
        gm.SpawnNewBlock(movementMade);
        gm.CheckForMusicChange();
        gm.CheckForGameOver();
    }

}
