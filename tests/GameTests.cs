/*
 * Plays the game end to end through the scenes that Scenes registers, sending text commands to
 * Host and reading the objects that PlayerLoop holds. Each test loads a scene with Load, advances
 * time with Wait, and moves or presses the mouse with Mouse, Drag and Host.Do, so every assertion
 * reads state after a known amount of time. Loose, NextBroken and Lose wait for a game state
 * rather than a fixed time, because the tests do not fix when a building needs rebuilding. Find
 * sees only active objects, so Assert.Null also stands for a screen that exists but is hidden.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays each part of the game through the scenes that example/ builds.
/// </summary>
public class GameTests
{
    static void Load(string scene)
    {
        // The flag is reset on every load so that a quit from an earlier test is not read by a
        // later one.
        PlayerLoop.quit = false;
        Scenes.Register();
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Gives null when no active object has the name, including when the object exists but is
    /// inactive.
    /// </summary>
    static GameObject Find(string name) => PlayerLoop.objects.Find(go => go.name == name && go.activeInHierarchy);

    /// <summary>
    /// The Invariant format keeps the decimal point a '.' in any current culture, so 0.02 is always
    /// sent as "wait 0.02".
    /// </summary>
    static void Wait(float seconds) => Host.Do(FormattableString.Invariant($"wait {seconds}"));

    static void Mouse(Vector3 point) => Host.Do(FormattableString.Invariant($"mouse {point.x} {point.y}"));

    /// <summary>
    /// The mouse is moved onto the block before "down" so that the press lands on it; it is then
    /// moved to the target before "up", so the drop happens there.
    /// </summary>
    static void Drag(Block block, Vector3 to)
    {
        Mouse(block.transform.position);
        Host.Do("down");
        Mouse(to);
        Host.Do("up");
    }

    /// <summary>
    /// Gives the first active building that still needs rebuilding, or null when there is none.
    /// </summary>
    static Building Loose() => Singleton.Instance.buildingManager.activeBuildings.FirstOrDefault(building => building.mustBeReconstructed && !building.isReconstructed);

    static Building NextBroken()
    {
        // The do-while always waits at least one 0.02 s step, even when a loose building already
        // exists.
        do
        {
            Wait(0.02f);
        }
        while (!Loose());
        return Loose();
    }

    static void Lose()
    {
        // The loop waits in 0.1 s steps until a GameOverScreen is active, for at most 600 steps
        // (60 s). The check each == 0 forces one wait first, so a screen that is still active from
        // earlier does not end the loop at once. The method asserts nothing.
        for (int each = 0; each < 600 && (each == 0 || !Find("GameOverScreen")); each++)
        {
            Wait(0.1f);
        }
    }

    [Fact]
    public void StartShowsTheIntroAndContinueLoadsGman()
    {
        Load("MainMenu");
        // One frame passes before the click so that the scene's components have started.
        Wait(0.02f);
        Assert.Null(Find("IntroScreen"));
        Host.Do("click StartButton");
        Assert.NotNull(Find("IntroScreen"));
        Host.Do("click ContinueButton");
        Assert.NotNull(Find("Gman"));
        Assert.Null(Find("StartButton"));
    }

    [Fact]
    public void QuitEndsThePlayer()
    {
        Load("MainMenu");
        Wait(0.02f);
        Host.Do("click QuitButton");
        Assert.True(PlayerLoop.quit);
    }

    [Fact]
    public void VolumeMutesAndResumes()
    {
        Load("MainMenu");
        Wait(0.02f);
        var label = Find("VolumeButton").GetComponent<TextMeshProUGUI>();
        Host.Do("click VolumeButton");
        Assert.True(AudioListener.pause);
        Assert.Equal(0f, AudioListener.volume);
        // After the first click the sound is paused at volume 0, and the label reads the opposite
        // of that state.
        Assert.Equal("volume: on", label.text);
        Host.Do("click VolumeButton");
        Assert.False(AudioListener.pause);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal("volume: off", label.text);
    }

    [Fact]
    public void GlobeTurnsAndBackgroundDrifts()
    {
        Load("MainMenu");
        Wait(1f);
        // After one second the globe is expected at 5 degrees (tolerance 0.05) and the background
        // at x = -0.04 (tolerance 0.001).
        Assert.Equal(5f, Find("Globe").transform.rotation.eulerAngles.z, 0.05);
        Assert.Equal(-0.04f, Find("Background").transform.position.x, 0.001);
    }

    [Fact]
    public void GameStartsAfterTheInstructions()
    {
        Load("Gman");
        var gman = Find("Gman").GetComponent<Gman>();
        // The Gman component is not initialised until the first frame has run.
        Assert.False(gman.initialised);
        Wait(0.02f);
        Assert.True(gman.initialised);
        Assert.NotNull(Find("InstructionsScreen"));
        // At 3.92 s the game has not started; by 4.12 s the UI is shown and minY has moved from 0
        // to -3, so the start falls between these two times.
        Wait(3.9f);
        Assert.Null(Find("IngameUI"));
        Assert.False(Singleton.Instance.buildingManager.initialised);
        Assert.Equal(0f, Singleton.Instance.gameManager.minY);
        Wait(0.2f);
        Assert.NotNull(Find("IngameUI"));
        Assert.True(Singleton.Instance.buildingManager.initialised);
        Assert.Equal(-3f, Singleton.Instance.gameManager.minY);
    }

    [Fact]
    public void GmanSpeedsUpAndTheCameraFollows()
    {
        Load("Gman");
        Wait(12f);
        var gman = Singleton.Instance.gman;
        var camera = Find("Main Camera").transform.position.x;
        Assert.InRange(gman.speed, 1.19f, 1.21f);
        Assert.InRange(gman.transform.position.x, 13.1f, 13.3f);
        // The camera sits exactly 4 units behind Gman, and the creator and destroyer sit 12.444
        // units to either side of the camera.
        Assert.Equal(gman.transform.position.x - 4f, camera);
        Assert.Equal(camera + 12.444f, Find("ObjectCreator").transform.position.x, 0.05);
        Assert.Equal(camera - 12.444f, Find("ObjectDestroyer").transform.position.x, 0.05);
    }

    [Fact]
    public void BuildingsSpawnFromThePoolAtTheCreator()
    {
        Load("Gman");
        // The wait skips the start of the game, which comes at about 4 s, before polling for the
        // first building.
        Wait(4f);
        var manager = Singleton.Instance.buildingManager;
        while (manager.activeBuildings.Count == 0)
        {
            Wait(0.02f);
        }
        var first = manager.activeBuildings[0];
        // Nine buildings are left in the pool once the first one is taken out.
        Assert.Equal(9, manager.buildingPool.Count);
        Assert.Equal(Find("ObjectCreator").transform.position.x, first.transform.position.x);
        Assert.InRange(manager.nextXPosition - first.transform.position.x, 2f, 5f);
        Wait(0.02f);
        // The scale is checked a frame after the spawn, where it falls between 0.8 and 1.2.
        Assert.InRange(first.transform.localScale.x, 0.8f, 1.2f);
        while (manager.activeBuildings.Count == 1)
        {
            Wait(0.02f);
        }
        Assert.NotEqual(first.name, manager.activeBuildings[1].name);
    }

    [Fact]
    public void LooseBlockIsOffsetEachTimeItsBuildingIsActivated()
    {
        Load("Gman");
        var broken = NextBroken();
        var roof = broken.childBlocks[1].transform;
        // The loop runs twice, so the roof's offset (|x| from 2 to 4, y = 3) is checked at spawn
        // and again after a deactivate and reactivate cycle.
        for (int each = 0; each < 2; each++)
        {
            Assert.InRange(Math.Abs(roof.localPosition.x), 2f, 4f);
            Assert.Equal(3f, roof.localPosition.y);
            broken.gameObject.SetActive(false);
            broken.gameObject.SetActive(true);
        }
    }

    [Fact]
    public void DragFollowsTheMouseAboveTheGroundAndDrops()
    {
        Load("Gman");
        var broken = NextBroken();
        var roof = broken.childBlocks[1];
        var gman = Singleton.Instance.gman;
        var laser = Find("LaserAudio").GetComponent<AudioSource>();
        Mouse(roof.transform.position);
        Host.Do("down");
        // The second "down" checks that a repeated press still leaves exactly one drag.
        Host.Do("down");
        Assert.True(roof.isDragging);
        Assert.Same(roof, Singleton.Instance.blockManager.currentBlock);
        Assert.True(gman.isDragging);
        Assert.True(laser.isPlaying && laser.loop);
        var below = roof.transform.position + new Vector3(0.5f, -10f, 0f);
        Mouse(below);
        // Moving the mouse 10 units down leaves the block's y at -3, the minY set when the game
        // starts, while its x still follows the mouse.
        Assert.Equal(-3f, roof.transform.position.y);
        Assert.Equal(below.x, roof.transform.position.x, 0.05);
        Assert.Equal(gman.hand.position.x, gman.lineRenderer.GetPosition(0).x, 0.05);
        Host.Do("up");
        // The block is dropped away from its parent, so the building stays unrebuilt and the
        // dragging state, laser sound and line end are all reset.
        Assert.False(roof.isDragging || gman.isDragging || laser.isPlaying || broken.isReconstructed);
        Assert.Equal(Vector3.zero, gman.lineRenderer.GetPosition(1));

        Mouse(broken.childBlocks[0].transform.position);
        Host.Do("down");
        // Pressing on the parent block, childBlocks[0], does not start a rebuild.
        Assert.False(Singleton.Instance.blockManager.isReconstructing);

        // A block already active when the scene loads starts before the block manager.
        Block first = null;
        PlayerLoop.AddScene("BlockFirst", () =>
        {
            new GameObject("Singleton").AddComponent<Singleton>();
            first = new GameObject("Block").AddComponent<Block>();
            first.collider2D = first.gameObject.AddComponent<BoxCollider2D>();
            first.body = first.gameObject.AddComponent<Rigidbody2D>();
            first.sprite = first.gameObject.AddComponent<SpriteRenderer>();
            new GameObject("BlockManager").AddComponent<BlockManager>();
        });
        Load("BlockFirst");
        Wait(0.02f);
        // The block registers before the manager exists, yet after one frame it is in the
        // manager's list.
        Assert.Contains(first, Singleton.Instance.blockManager.blocks);
    }

    [Fact]
    public void DroppingOnItsParentBlockRebuilds()
    {
        Load("Gman");
        var broken = NextBroken();
        var roof = broken.childBlocks[1];
        Drag(roof, broken.childBlocks[0].transform.position);
        Assert.True(broken.isReconstructed);
        // A drop onto the parent snaps the roof to local zero, turns off its collider, and sets
        // the counter to three digits: "001".
        Assert.Equal(Vector3.zero, roof.transform.localPosition);
        Assert.False(roof.collider2D.enabled);
        Assert.True(Find("PlacedAudio").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("001", Find("SavedCounter").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void BrokenBuildingLeavingLosesTheGame()
    {
        Load("Gman");
        var broken = NextBroken();
        var gameManager = Singleton.Instance.gameManager;
        while (broken.gameObject.activeSelf)
        {
            // The game stays initialised for as long as the broken building is active.
            Assert.True(gameManager.initialised);
            Wait(0.02f);
        }
        Assert.False(gameManager.initialised);
        Assert.Contains(broken, Singleton.Instance.buildingManager.buildingPool);
        // The game-over screen is absent after 0.66 s more and shown by 0.72 s.
        Wait(0.66f);
        Assert.Null(Find("GameOverScreen"));
        Wait(0.06f);
        Assert.NotNull(Find("GameOverScreen"));
    }

    [Fact]
    public void SixtySecondsWithEveryBuildingRebuiltWins()
    {
        Load("Gman");
        var gameManager = Find("GameManager").GetComponent<GameManager>();
        while (gameManager.currentGameTime < 59.9f)
        {
            Wait(0.02f);
            // Every loose building is rebuilt until 50 s, then left alone, so that a loose one
            // exists at 59.9 s for the press that follows.
            if (gameManager.currentGameTime < 50f && Loose())
            {
                Drag(Loose().childBlocks[1], Loose().childBlocks[0].transform.position);
            }
        }
        Mouse(Loose().childBlocks[1].transform.position);
        Host.Do("down");
        Assert.True(Singleton.Instance.blockManager.isReconstructing);
        Wait(0.2f);
        Assert.NotNull(Find("GameWonScreen"));
        Assert.False(Singleton.Instance.blockManager.isReconstructing);
        var x = Singleton.Instance.gman.transform.position.x;
        Wait(1f);
        // Once the game is won, Gman's x no longer changes.
        Assert.Equal(x, Singleton.Instance.gman.transform.position.x);
    }

    [Fact]
    public void RestartAndMainMenuLoadTheirScenes()
    {
        Load("Gman");
        Lose();
        var old = Singleton.Instance;
        Host.Do("click RestartButton");
        // The check uses == so that Unity's equality, which reports a destroyed object as null,
        // decides; Assert.Null would only check the reference itself.
        Assert.True(old == null);
        Assert.NotNull(Singleton.Instance);
        Assert.Same(Find("GameManager").GetComponent<GameManager>(), Singleton.Instance.gameManager);
        Lose();
        Host.Do("click MainMenuButton");
        Assert.NotNull(Find("StartButton"));
    }

    [Fact]
    public void PlayPlaysTheNamedSoundOnly()
    {
        var go = new GameObject("Sounds");
        go.SetActive(false);
        var sfx = go.AddComponent<sfxsounddesign>();
        sfx.sounds = new[] { new Sound { name = "laser", clip = new AudioClip() }, new Sound { name = "placed", clip = new AudioClip() } };
        go.SetActive(true);
        sfx.Play("placed");
        Assert.True(sfx.sounds[1].source.isPlaying);
        Assert.False(sfx.sounds[0].source.isPlaying);
    }
}
