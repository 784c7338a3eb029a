/*
 * Drives the example game through Program.Open and Program.Play just as standard input would, then
 * checks scene names, positions, script fields and the text written to the console. Console output
 * goes to a StringWriter, so logged sounds and label changes can be searched. Open loads a scene
 * and runs one frame, so the scene is built and every Start has run before a test looks at it.
 * Engine state is static, and each Open replaces the previous scene.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs run through the example's scenes and frame loop, as the start runs them.
public class GameTests {
    /// <summary>
    /// xUnit makes a new instance for each test, so each test's output starts empty.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    void Open(string scene) {
        Console.SetOut(output);
        Program.Open(scene);
        Program.Play("1");
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static PlayerController Player => Find("Player").GetComponent<PlayerController>();
    static float TimeLeft => Find("timerGameObject").GetComponent<UITimer>().timeLeft;

    static void PlacePlayer(float x) => Find("Player").transform.position = new Vector3(x, 0.5f, 0);

    [Theory]
    [InlineData("MainMenu", "IntroStory")]
    [InlineData("IntroStory", "Level1")]
    [InlineData("StoryAfterLevel1", "Level2")]
    [InlineData("StoryAfterLevel2", "Level3")]
    [InlineData("StoryAfterLevel3", "MainMenu")]
    public void ButtonsOpenTheNextScene(string scene, string next) {
        Open(scene);
        // The click counts on this frame only; the next frame applies the load it triggers.
        Program.Play("click 390 410");
        Program.Play("1");
        Assert.Equal(next, Application.loadedLevelName);
    }

    [Fact]
    public void AAndDMoveThePlayerAndTurnIt() {
        Open("Level1");
        Program.Play("10 D");
        // -30 to -29 in 10 frames of 0.02 s is 5 units a second.
        Assert.Equal(-29f, Find("Player").transform.position.x, 3);
        Assert.Equal(1, Find("Player").transform.localScale.x);
        Program.Play("5 A");
        Assert.Equal(-29.5f, Find("Player").transform.position.x, 3);
        Assert.Equal(-1, Find("Player").transform.localScale.x);
    }

    [Fact]
    public void SpaceJumpsOnlyWhenGrounded() {
        Open("Level1");
        Program.Play("Space");
        Assert.Contains("Playing jump", output.ToString());
        Program.Play("10");
        Program.Play("Space");
        // 8 - 10 * 9.81 * 0.02 is about 6.04, the first jump's 8 less ten frames of gravity; a
        // lower value shows the airborne Space added nothing.
        Assert.True(Find("Player").GetComponent<Rigidbody2D>().velocity.y < 8 - 10 * 9.81f * 0.02f);
        Program.Play("200");
        // 200 frames is 4 s, enough to come down onto the ground top.
        Assert.Equal(0.5f, Find("Player").transform.position.y, 3);
    }

    [Fact]
    public void ReturnFiresABulletTheWayThePlayerFaces() {
        Open("Level1");
        Program.Play("Return");
        Program.Play("5");
        // The clone starts at shooterLocation, x -29 for a player at -30 facing right.
        Assert.True(Find("Bullet(Clone)").transform.position.x > -29);
        Program.Play("50");
        Assert.Null(Find("Bullet(Clone)"));
        // The bullet passed the Oxygen pickup at -25 without removing it.
        Assert.NotNull(Find("Oxygen"));

        // One frame of A turns the player, mirroring the muzzle to its left.
        Program.Play("A");
        Program.Play("Return");
        Program.Play("5");
        Assert.True(Find("Bullet(Clone)").transform.position.x < -31);
    }

    [Fact]
    public void ABulletKillsAnEnemyAndCountsIt() {
        Open("Level1");
        PlacePlayer(-13);
        Program.Play("Return");
        Program.Play("30");
        Assert.Null(Find("blob1"));
        Assert.Equal(1, Player.currentKills);
        Assert.Contains("killText: 1", output.ToString());
    }

    [Fact]
    public void AnEnemyPatrolsAndTurns() {
        Open("Level1");
        var enemy = Find("blob1");
        // blob1 is still heading right after 200 frames and turns on the next; 199 more bring it
        // back to its start at -10.
        Program.Play("200");
        Assert.Equal(1, enemy.transform.localScale.x);
        Assert.Equal(1, enemy.GetComponent<Rigidbody2D>().velocity.x);
        Program.Play("1");
        Assert.Equal(-1, enemy.transform.localScale.x);
        Assert.Equal(-1, enemy.GetComponent<Rigidbody2D>().velocity.x);
        Program.Play("199");
        Assert.Equal(1, enemy.transform.localScale.x);
        Assert.Equal(-10, enemy.transform.position.x, 1);
    }

    [Fact]
    public void TouchingAnEnemyCostsHealthAndAtZeroRestarts() {
        Open("Level1");
        for (int health = 2; health > 0; health--) {
            // Half a unit apart, the two 1-wide colliders overlap, giving a new collision.
            PlacePlayer(Find("blob2").transform.position.x - 0.5f);
            Program.Play("1");
            Assert.Equal(health, Player.currentHealth);
            Assert.Equal(Find("blob2").transform.position.x - 2.5f, Find("Player").transform.position.x, 1);
            Assert.Equal(1.5f, Find("Player").transform.position.y, 1);
            // This extra frame ends the pushed-back player's overlap, so the next placement sends
            // a fresh Enter.
            Program.Play("1");
        }
        Assert.Contains("Playing hit", output.ToString());
        Assert.Contains("healthText: 1", output.ToString());
        PlacePlayer(Find("blob2").transform.position.x - 0.5f);
        Program.Play("2");
        // Health back at 3 and the player back at -30 show the level started over.
        Assert.Equal(3, Player.currentHealth);
        Assert.Equal(-30, Find("Player").transform.position.x, 1);
    }

    [Fact]
    public void OxygenAndHealthPickups() {
        Open("Level1");
        float before = TimeLeft;
        PlacePlayer(-25);
        Program.Play("1");
        // Ten seconds added, less the 0.02 s the frame took.
        Assert.Equal(before + 10 - 0.02f, TimeLeft, 3);
        Assert.Null(Find("Oxygen"));

        PlacePlayer(-20);
        Program.Play("1");
        Assert.Equal(3, Player.currentHealth);
        Assert.NotNull(Find("Health"));
        // Stepping away to -22 ends the overlap, so returning gives a new trigger.
        PlacePlayer(-22);
        Player.currentHealth = 2;
        Program.Play("1");
        PlacePlayer(-20);
        Program.Play("1");
        Assert.Equal(3, Player.currentHealth);
        Assert.Null(Find("Health"));
    }

    [Fact]
    public void HighJumpAndSlowTimeLastTenTimerSeconds() {
        Open("Level1");
        // A second pickup while the first is active renews it and doubles nothing twice.
        UnityEngine.Object.Instantiate(Find("HighJump"), new Vector3(2, 0.5f, 0), new Quaternion());
        UnityEngine.Object.Instantiate(Find("SlowTime"), new Vector3(7, 0.5f, 0), new Quaternion());
        // 0 and 5 take the original pickups, 2 and 7 the clones, so each effect is picked up
        // twice.
        foreach (float x in new[] { 0, 5, 2, 7 }) {
            PlacePlayer(x);
            Program.Play("1");
        }
        // Doubling happened once: jumpHeight 8 to 16 and moveSpeed 1 to 0.5.
        Assert.Equal(16, Player.jumpHeight);
        Assert.Equal(0.5f, Find("blob1").GetComponent<EnemyMovement>().moveSpeed);
        Program.Play("490");
        Assert.Equal(16, Player.jumpHeight);
        Program.Play("20");
        Assert.Equal(8, Player.jumpHeight);
        Assert.Equal(1, Find("blob1").GetComponent<EnemyMovement>().moveSpeed);
    }

    [Fact]
    public void TheTimerShowsWholeSecondsAndRestartsTheLevel() {
        Open("Level1");
        Program.Play("10 D");
        Assert.Contains("timerText: 59", output.ToString());
        // 3000 frames is 60 s of 0.02 s frames, long enough to run the timer out.
        Program.Play("3000");
        Assert.Contains("timerText: 0", output.ToString());
        Assert.Equal(-30, Find("Player").transform.position.x, 1);
        Assert.True(TimeLeft > 59);
    }

    [Theory]
    [InlineData("Level1", "StoryAfterLevel1")]
    [InlineData("Level2", "StoryAfterLevel2")]
    [InlineData("Level3", "StoryAfterLevel3")]
    public void TheLevelsEdges(string level, string story) {
        Open(level);
        // Past the left edge the player is held at -33.5.
        PlacePlayer(-34.5f);
        Program.Play("1");
        Assert.Equal(-33.5f, Find("Player").transform.position.x, 3);
        PlacePlayer(36);
        // Two frames, because a load requested on one frame is applied at the start of the next.
        Program.Play("2");
        Assert.Equal(story, Application.loadedLevelName);
    }

    [Fact]
    public void TheCameraFollowsThePlayer() {
        Open("Level1");
        Program.Play("10 D");
        var player = Find("Player").transform.position;
        var camera = Find("Main Camera").transform.position;
        // The camera sits 3 ahead of the player, at y 1.5 and z -10.
        Assert.Equal(player.x + 3, camera.x, 3);
        Assert.Equal(1.5f, camera.y, 3);
        Assert.Equal(-10, camera.z);
    }
}
