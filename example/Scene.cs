using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the example and the tests: builds the scene that the scripts'
/// fields call for and starts it, turns a typed line into a key release or a click, and shows the
/// screen as text. Sprites and songs are blank placeholders named as the screen shows them.
/// </summary>
public class Scene
{
    List<GameObject> objects = new List<GameObject>();
    public GameManager gm;

    public Scene()
    {
        Application.isPlaying = true;
        GameObject manager = Add("GameManager");
        manager.tag = "GameManager";
        gm = manager.AddComponent<GameManager>();
        gm.audioSource = manager.AddComponent<AudioSource>();

        gm.blankSlot = new Sprite { name = "." };
        gm.questionMark = new Sprite { name = "?" };
        gm.artist1 = new Sprite { name = "1" };
        gm.artist2 = new Sprite { name = "2" };
        gm.artist3 = new Sprite { name = "3" };
        gm.artist4 = new Sprite { name = "4" };
        gm.artist5 = new Sprite { name = "5" };
        gm.artist6 = new Sprite { name = "6" };
        gm.artist7 = new Sprite { name = "7" };
        gm.artist8 = new Sprite { name = "8" };
        gm.artist9 = new Sprite { name = "9" };
        gm.artist10 = new Sprite { name = "10" };
        gm.allArtists = new List<Sprite>(new Sprite[10]);

        gm.allSlots = new List<GameObject>();
        gm.isSlotFull = new List<bool>(new bool[16]);
        gm.tileTier = new List<int>(new int[16]);
        for (int i = 0; i < 16; i++)
        {
            GameObject slot = Add("Slot " + i);
            slot.AddComponent<SpriteRenderer>();
            slot.AddComponent<Block>().slotIndex = i;
            gm.allSlots.Add(slot);
        }

        gm.transition = new AudioClip { name = "transition" };
        gm.allSongs = new List<AudioClip>();
        gm.progressionBlocks = new List<GameObject>();
        gm.progressionTexts = new List<GameObject>();
        for (int i = 1; i <= 10; i++)
        {
            gm.allSongs.Add(new AudioClip { name = "song " + i });
            GameObject block = Add("Progression " + i);
            block.AddComponent<SpriteRenderer>().sprite = gm.questionMark;
            gm.progressionBlocks.Add(block);
            gm.progressionTexts.Add(Hidden("Progression text " + i));
        }

        gm.gameOverText = Hidden("Game Over").AddComponent<Text>();
        gm.youWonText = Hidden("You Won").AddComponent<Text>();
        gm.playAgainButton = Hidden("Play Again").AddComponent<Button>();
        Add("Player").AddComponent<Player>();

        Send("Start");
    }

    GameObject Add(string name)
    {
        GameObject o = new GameObject(name);
        objects.Add(o);
        return o;
    }

    GameObject Hidden(string name)
    {
        GameObject o = Add(name);
        o.SetActive(false);
        return o;
    }

    void Send(string message)
    {
        foreach (GameObject o in objects)
        {
            o.SendMessage(message);
        }
    }

    /// <summary>
    /// w, a, s or d is one frame in which that key is released; p clicks Play Again while it is
    /// shown; q clicks Quit. Any other line does nothing.
    /// </summary>
    public void Type(string line)
    {
        if (line == "w" || line == "a" || line == "s" || line == "d")
        {
            Input.releasedKey = line;
            Send("Update");
            Input.releasedKey = null;
        }
        else if (line == "p" && gm.playAgainButton.gameObject.activeSelf)
        {
            gm.Reset();
        }
        else if (line == "q")
        {
            gm.QuitTheGame();
        }
    }

    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        for (int i = 0; i < 16; i++)
        {
            screen.Append(gm.allSlots[i].GetComponent<SpriteRenderer>().sprite.name.PadLeft(3));
            screen.Append(i % 4 == 3 ? "\n" : "");
        }
        screen.Append("Progression:");
        foreach (GameObject block in gm.progressionBlocks)
        {
            screen.Append(block.GetComponent<SpriteRenderer>().sprite.name.PadLeft(3));
        }
        screen.Append("\nSong: " + gm.audioSource.clip.name + "\n");
        screen.Append(gm.gameOverText.gameObject.activeSelf ? "GAME OVER\n" : "");
        screen.Append(gm.youWonText.gameObject.activeSelf ? "YOU WON\n" : "");
        screen.Append(gm.playAgainButton.gameObject.activeSelf ? "[Play Again]\n" : "");
        return screen.ToString();
    }
}
