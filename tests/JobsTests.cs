/*
 * Drives a fresh Game through its text actions and checks the resulting scene objects, component
 * fields and console output. xUnit builds a new instance for each test, so each test gets its own
 * Game and its own log capture. The Game constructor reloads the scene, which destroys the
 * previous test's roots. Static state, such as the Host clock, carries over between tests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobsTests
{
    readonly Game game = new();
    readonly StringWriter log = new();

    /// <summary>
    /// Everything later written with Console.WriteLine, including Debug.Log, goes to log instead of
    /// the terminal.
    /// </summary>
    public JobsTests() => Console.SetOut(log);

    [Fact]
    public void SettingsOpensAndBackReturnsToMainMenu()
    {
        game.Run("settings");
        Assert.Equal((false, true), (game.menu.mainMenu.activeSelf, game.menu.settingsMenu.activeSelf));
        game.Run("back");
        Assert.Equal((true, false), (game.menu.mainMenu.activeSelf, game.menu.settingsMenu.activeSelf));
    }

    [Fact]
    public void VolumeSliderSetsMasterVolumeInDecibelsAndClampsZero()
    {
        game.Run("volume 0.5");
        // 20·log10(0.5) ≈ -6.02 dB, checked to two decimals; a 0 slider gives -80 dB instead of
        // log10(0), which is minus infinity.
        Assert.Equal(-6.02f, game.Volume(), 2);
        game.Run("volume 0");
        Assert.Equal(-80f, game.Volume(), 2);
    }

    [Fact]
    public void MuteIgnoresSliderAndSoundRestoresVolumeFromBeforeMute()
    {
        game.Run("volume 0.5");
        // While muted the mixer stays at -80 even when the slider moves; unmuting restores the
        // -6.02 set before muting, not the 0.9 set during it.
        game.Run("sound 1");
        Assert.Equal(-80f, game.Volume());
        game.Run("volume 0.9");
        Assert.Equal(-80f, game.Volume());
        game.Run("sound 0");
        Assert.Equal(-6.02f, game.Volume(), 2);
    }

    [Theory]
    [InlineData("ball", "Ball(Clone)")]
    [InlineData("pins", "Pins(Clone)")]
    public void SpawnAtSpawnPointReplacesThePrevious(string action, string name)
    {
        game.Run(action);
        game.Run(action);
        // Exactly one root clone must remain after two spawns, and it must stand at its spawn
        // point.
        var spawned = Assert.Single(game.Roots(name));
        var spawnPoint = action == "ball" ? game.ballSpawner.spawnPoint : game.pinSpawner.spawnPoint;
        Assert.Equal(spawnPoint.position, spawned.transform.position);
    }

    [Fact]
    public void FallenPinsAreLoggedOnlyWhenTheCountChanges()
    {
        game.Run("knock 0 1 2");
        game.Run("wait 1");
        game.Run("knock 3");
        game.Run("wait 1");
        // Across both 64-frame waits only two fall messages are logged: three pins, then four
        // after one more.
        Assert.Equal(new[] { "Упало кеглей: 3", "Упало кеглей: 4" }, log.ToString().Split('\n').Where(l => l.StartsWith("Упало")));
    }

    [Fact]
    public void PinIsDownWhenTiltedOrLiftedAndStaysDownOnceCounted()
    {
        var pin = game.pins[0].GetComponent<Pin>();
        Assert.False(pin.IsDown());
        game.Run("knock 0");
        Assert.True(pin.IsDown());
        // Standing upright again but raised by 0.3 still counts as down; after lowering it back,
        // MarkCounted alone keeps it down.
        pin.transform.rotation = Quaternion.identity;
        pin.transform.position += new Vector3(0, 0.3f, 0);
        Assert.True(pin.IsDown());
        pin.transform.position -= new Vector3(0, 0.3f, 0);
        pin.MarkCounted();
        Assert.True(pin.IsDown());
    }

    [Fact]
    public void OnlyPinsReachingHitPathScoreAndAreRemoved()
    {
        game.Run("reset");
        // The Floor collider keeps the default Untagged tag, so pin 1 is not scored and survives,
        // while pins 0 and 4 hit the HitPath zone and are destroyed.
        game.pins[1].SendMessage("OnTriggerEnter", new GameObject("Floor").AddComponent<Collider>());
        game.Run("hit 0 4");
        Assert.Contains("Кегля попала в зону!", log.ToString());
        Assert.False(game.pins[0] || game.pins[4]);
        Assert.True(game.pins[1]);
        Assert.Equal("Выбито: 2 из 15", game.display.scoreText.text);
    }

    [Fact]
    public void ResetZeroesTheScore()
    {
        game.Run("hit 0");
        game.Run("reset");
        Assert.Contains("Счёт сброшен!", log.ToString());
        Assert.Equal("Выбито: 0 из 15", game.display.scoreText.text);
    }

    [Fact]
    public void HoverMakesTheObjectHeavierUntilUnhover()
    {
        var body = game.grabbable.GetComponent<Rigidbody>();
        game.Run("hover");
        // Rigidbody defaults are mass 1 and damping 0, which unhover must restore.
        Assert.Equal((5f, 2f), (body.mass, body.linearDamping));
        game.Run("unhover");
        Assert.Equal((1f, 0f), (body.mass, body.linearDamping));
    }

    [Fact]
    public void HoverEnlargesTheObjectUntilUnhover()
    {
        game.Run("hover");
        Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), game.grabbable.transform.localScale);
        game.Run("unhover");
        Assert.Equal(new Vector3(1, 1, 1), game.grabbable.transform.localScale);
    }

    [Fact]
    public void GrabColoursTheObjectGreenUntilRelease()
    {
        var material = game.grabbable.GetComponent<Renderer>().material;
        // New materials start white, RGBA(1, 1, 1, 1).
        var original = material.color;
        game.Run("grab");
        Assert.Equal(Color.green, material.color);
        game.Run("release");
        Assert.Equal(original, material.color);
    }

    [Fact]
    public void ColorButtonGivesTheCubeANewColour()
    {
        var before = game.colorChanger.cubeRenderer.material.color;
        game.Run("color");
        Assert.NotEqual(before, game.colorChanger.cubeRenderer.material.color);
    }

    [Fact]
    public void BoxDropsAtSpawnPointWithPhysicsAndColour()
    {
        game.Run("box");
        var box = Assert.Single(game.Roots("Cube"));
        Assert.Equal(game.createBox.spawnPoint.position, box.transform.position);
        Assert.Equal(new Vector3(0.2f, 0.2f, 0.2f), box.transform.localScale);
        Assert.Equal(1f, box.GetComponent<Rigidbody>().mass);
        Assert.NotEqual(new Material().color, box.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void TeleportPutsTheCameraOverTheTarget()
    {
        game.Run("teleport");
        var camera = game.teleport.xrOrigin.GetComponentInChildren<Camera>().transform.position;
        // Only x and z must match, to three decimals; the camera's height is not checked.
        Assert.Equal(game.teleport.targetPoint.position.x, camera.x, 3);
        Assert.Equal(game.teleport.targetPoint.position.z, camera.z, 3);
    }

    [Fact]
    public void TeleportWithoutTargetMovesNothing()
    {
        var before = game.teleport.xrOrigin.transform.position;
        game.teleport.targetPoint = null;
        game.teleport.TeleportPlayer();
        Assert.Equal(before, game.teleport.xrOrigin.transform.position);
    }

    [Fact]
    public void HelloShowsTheMessagePanels()
    {
        game.Run("hello");
        game.Run("hello1");
        Assert.True(game.hello.messagePanel.activeSelf && game.hello1.messagePanel.activeSelf);
    }

    [Fact]
    public void TemporaryMessageIsShownUntilItsTimeHasPassed()
    {
        // At 1 second into a 2-second message the panel is still on; after 2.5 seconds in all it
        // has been hidden.
        game.Run("hello1 2");
        game.Run("wait 1");
        Assert.True(game.hello1.messagePanel.activeSelf);
        game.Run("wait 1.5");
        Assert.False(game.hello1.messagePanel.activeSelf);
    }

    [Fact]
    public void PlayLoadsTheLabsScene()
    {
        game.Run("play");
        Assert.Equal("Labs", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitEndsTheApplication()
    {
        game.Run("quit");
        // Application.quitting sets game.quit through the handler registered in the Game
        // constructor.
        Assert.Contains("Выход из приложения...", log.ToString());
        Assert.True(game.quit);
    }
}
