/*
 * Plays the game end to end through the host. Before each case the prefs are wiped and the host
 * restarts at scene 0. Each case then feeds semicolon-separated commands to Game.Handle and checks
 * the scene index, prefs, positions, velocities and texts. Every command runs real frames of 0.02
 * s, so the time checks come down to frame counts.
 */
using System;
using System.Linq;
using NUnit.Framework;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The game's jobs, played through the host as `dotnet run --project example` plays them.
public class JobTests
{
    /// <summary>
    /// Each click runs two frames, the second in the scene it loads, so the level has had one frame
    /// when these scripts end. The trailing semicolon lets more commands follow; left alone, the
    /// empty last piece falls to the host's default and runs no frame.
    /// </summary>
    private const string Level0 = "click StartGame;click StartOriginalLevel;", Level1 = "click StartGame;click StartLevel1;";

    [SetUp]
    public void StartClean()
    {
        PlayerPrefs.DeleteAll();
        Game.Start();
    }

    private static void Play(string lines)
    {
        foreach (string line in lines.Split(';')) Game.Handle(line);
    }

    private static int Scene => SceneManager.GetActiveScene().buildIndex;
    private static int Pref(string key) => PlayerPrefs.GetInt(key);
    private static bool Shown(string name) => GameObject.Find(name) != null;
    private static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    private static Vector3 At(string name) => GameObject.Find(name).transform.position;
    private static string Checks() => Get<TMP_Text>("SaveTimeCheck").text + Get<TMP_Text>("SaveDeathsCheck").text;

    [Test]
    public void MainMenu()
    {
        Play("wait 1");
        // 51 frames have run in the menu (Start's one plus 50), and at 6 units a second from -20
        // that is -20 + 6 × 1.02 = -13.88.
        Assert.That((Get<Rigidbody2D>("Runner").velocity.x, At("Runner").x), Is.EqualTo((6f, -13.88f)).Within(0.01f));
        Play("wait 6;click QuitGame");
        Assert.That((At("Runner").x < -10f, Engine.quit), Is.EqualTo((true, true)));
        Play("click StartGame");
        // StartGame opens level select, scene 3.
        Assert.That(Scene, Is.EqualTo(3));
    }

    [Test]
    public void Settings()
    {
        Play("click openSettings");
        Assert.That((Shown("SettingsButton"), Shown("SettingsMenu")), Is.EqualTo((false, true)));
        Play("click closeSettings;click SaveTimeOn;click SaveDeaths");
        Assert.That((Shown("SettingsMenu"), Pref("saveTime"), Pref("saveDeaths"), Checks()), Is.EqualTo((false, 1, 1, "XX")));
        // Counts for both levels are planted so that the next clicks, which turn both settings
        // off, can be seen clearing them.
        PlayerPrefs.SetInt("Player Deaths", 3);
        PlayerPrefs.SetInt("Player Deaths1", 2);
        Play("click SaveTimeOn;click SaveDeaths");
        Assert.That((Pref("saveTime"), Pref("saveDeaths"), Pref("Player Deaths") + Pref("Player Deaths1"), Checks()), Is.EqualTo((0, 0, 0, "")));
    }

    [Test]
    public void LevelSelectStartsOnlyOpenLevels()
    {
        Play("click StartGame;click StartLevel2;click StartLevel3");
        // Locked buttons do nothing: the scene stays 3 and Level 2 keeps the Locked colour.
        Assert.That((Scene, Get<Image>("Level 2").color), Is.EqualTo((3, Get<LevelsUnlocked>("Levels").Locked)));
        Play("click StartLevel1");
        Assert.That((Scene, Pref("level")), Is.EqualTo((4, 1)));
        Play("click Quit;" + Level0);
        Assert.That((Scene, Pref("level")), Is.EqualTo((1, 0)));
    }

    [Test]
    public void PlayerRunsFlipsJumpsOnlyOnTheGroundStopsAndIsThrownUp()
    {
        Play(Level0 + "key D;wait 0.5");
        Rigidbody2D rb = Get<Rigidbody2D>("PlayerObj");
        // At 8 units a second the player can cover at most 27 frames × 0.02 × 8 = 4.32, so beyond
        // 3.5 allows a frame or two of start-up.
        Assert.That((rb.velocity.x, At("PlayerObj").x > 3.5f), Is.EqualTo((8f, true)));
        Play("key A");
        Assert.That((rb.velocity.x, GameObject.Find("PlayerObj").transform.localScale.x), Is.EqualTo((-8f, -1f)));
        Play("touch Stop;key Space");
        // Stop zeroes the run, and a jump from the ground sets 12 upward, checked before gravity
        // has acted on it.
        Assert.That(rb.velocity, Is.EqualTo(new Vector2(0f, 12f)));
        Play("wait 1.5;key Space");
        // Gravity alone takes the 12 down to about 12 − 9.81 × 1.5 ≈ −2.7, so a value below −2
        // shows that the mid-air Space did not jump again.
        Assert.That(rb.velocity.y, Is.LessThan(-2f), "a jump in the air");
        Play("touch Up");
        // Up sets 30, then the frame that touch runs takes off one step of gravity: 30 − 9.81 ×
        // 0.02 = 29.8038.
        Assert.That(rb.velocity.y, Is.EqualTo(30f - 9.81f * 0.02f).Within(0.001f));
    }

    [Test]
    public void CameraFollowsSmoothlyTenBehind()
    {
        Play(Level0 + "key D;wait 1");
        Assert.That(At("Main Camera").x, Is.InRange(1f, At("PlayerObj").x - 1f));
        Play("touch Stop;wait 3");
        // Three seconds after the player stops, the damping has settled the camera at the player
        // plus the -10 z offset.
        Assert.That((At("Main Camera") - At("PlayerObj") - new Vector3(0f, 0f, -10f)).magnitude, Is.LessThan(0.01f));
    }

    [Test]
    public void DeathIsCountedOnlyWhenSavedAndWinLoadsTheWinScreen()
    {
        Play(Level0 + "touch Death");
        // Without the deaths setting, a death reloads scene 1 and stores no count.
        Assert.That((Scene, Pref("Player Deaths")), Is.EqualTo((1, 0)));
        Play("click Quit;click SaveDeaths;" + Level0 + "key D;wait 0.5;touch Death");
        // With the setting on, the death puts the player back at x 0, stores 1 and shows it.
        Assert.That((Scene, At("PlayerObj").x, Pref("Player Deaths"), Get<Text>("DeathsText").text), Is.EqualTo((1, 0f, 1, "Deaths: 1")));
        Play("touch Win");
        Assert.That(Scene, Is.EqualTo(2));
    }

    [Test]
    public void DeathInLevelOneIsCountedApart()
    {
        Play("click SaveDeaths;" + Level1 + "key D;wait 0.5;touch Death");
        // Level one keeps its own count under Player Deaths1, leaving Player Deaths at 0.
        Assert.That((Scene, At("PlayerObj").x, Pref("Player Deaths1"), Pref("Player Deaths")), Is.EqualTo((4, 0f, 1, 0)));
        Play("touch Win");
        Assert.That(Scene, Is.EqualTo(2));
    }

    [Test]
    public void TimerIsTakenUpAgainOnlyWhenSaved()
    {
        Play(Level0 + "wait 1;touch Death");
        Assert.That((Get<Timer>("Timer").val < 0.1f, PlayerPrefs.GetFloat("Timer")), Is.EqualTo((true, 0f)));
        Play("click Quit;click SaveTimeOn;" + Level0 + "wait 1");
        float time = Get<Timer>("Timer").val;
        // Scene 1 has had one frame from Level0 and 50 from the wait: 51 × 0.02 = 1.02, which is
        // also stored as Timer.
        Assert.That((time, PlayerPrefs.GetFloat("Timer")), Is.EqualTo((1.02f, time)).Within(0.001f));
        // The shown text is the time rounded to two places, in the current culture's format.
        Assert.That(Get<Text>("TimeText").text, Is.EqualTo(Math.Round(time, 2).ToString()));
        Play("touch Death");
        float taken = Get<Timer>("Timer").val;
        Play("click Reset");
        // After a saved death the timer takes up the stored time instead of restarting, and Reset
        // brings it back to zero.
        Assert.That((taken > time, Get<Timer>("Timer").val < 0.05f), Is.EqualTo((true, true)));
    }

    [Test]
    public void LevelOneTimerIsAlwaysSaved()
    {
        Play(Level1 + "wait 1;touch Death");
        float time = Get<Level1Timer>("Timer").val1;
        Play("click ResetLevel1");
        // Level one's time carries over a death with no setting turned on, and ResetLevel1 clears
        // its stored Timer1.
        Assert.That((time > 1f, PlayerPrefs.GetFloat("Timer1") < 0.05f), Is.EqualTo((true, true)));
    }

    [Test]
    public void PauseHoldsTimeAndTheFallingPlatform()
    {
        Play(Level0 + "touch FallingPlatform;key Escape");
        float time = Get<Timer>("Timer").val;
        Play("wait 2");
        // With timeScale 0 every scaled step is 0, so two seconds add nothing to the timer.
        Assert.That((Time.timeScale, Get<Timer>("Timer").val, Shown("PauseMenu")), Is.EqualTo((0f, time, true)));
        Play("key Escape;wait 0.8");
        // Delays count scaled time, so only about 0.86 s has passed since the touch. That is under
        // the second after which the platform falls, so it still hangs.
        Assert.That((Shown("PauseMenu"), Get<Rigidbody2D>("FallingPlatform").bodyType), Is.EqualTo((false, RigidbodyType2D.Kinematic)));
        Play("focus off");
        Assert.That(Time.timeScale, Is.Zero);
        Play("click Restart1");
        // Restart1 reloads scene 1 with time running and the timer back at zero; Restart2 below
        // does the same for scene 4.
        Assert.That((Scene, Time.timeScale, Get<Timer>("Timer").val < 0.05f), Is.EqualTo((1, 1f, true)));
        Play("click Quit;" + Level1 + "wait 1;key Escape;click Restart2");
        Assert.That((Scene, Time.timeScale, Get<Level1Timer>("Timer").val1 < 0.05f), Is.EqualTo((4, 1f, true)));
        Play("key Escape;click Quit;wait 1");
        // Quitting from pause must restore time: the runner reaches the same -13.88 as in MainMenu
        // after the same 51 frames.
        Assert.That(At("Runner").x, Is.EqualTo(-13.88f).Within(0.01f));
    }

    [Test]
    public void WinScreenShowsTheScoresAndClearsThoseOfTheLevelPlayed()
    {
        Play("click SaveDeaths;click SaveTimeOn;" + Level0 + "touch Death;wait 1;touch Win");
        Assert.That((Get<Text>("DeathsText").text, Get<Text>("TimeText").text), Is.EqualTo(("Deaths: 1", PlayerPrefs.GetFloat("Timer").ToString())));
        Play("click Again");
        // Again restarts scene 1 and clears that level's stored scores.
        Assert.That((Scene, Pref("Player Deaths"), PlayerPrefs.GetFloat("Timer") < 0.1f), Is.EqualTo((1, 0, true)));
        Play("touch Death;touch Win;click Levels");
        Assert.That((Scene, Pref("Player Deaths")), Is.EqualTo((3, 0)));
        Play("click StartLevel1;touch Death;touch Win;click Again");
        Assert.That((Scene, Pref("Player Deaths1"), PlayerPrefs.GetFloat("Timer1") < 0.1f), Is.EqualTo((4, 0, true)));
        Play("touch Death;touch Win;click Quit");
        Assert.That((Engine.quit, Pref("Player Deaths1")), Is.EqualTo((true, 0)));
    }

    [Test]
    public void LevelOneUnlockOpensLevelTwo()
    {
        Play(Level1 + "touch Level1Unlock;click Quit;click StartGame");
        // Touching the unlock point stores levelOneBeat, and level select then shows Level 2
        // unlocked.
        Assert.That((Pref("levelOneBeat"), Get<Image>("Level 2").color), Is.EqualTo((1, Get<LevelsUnlocked>("Levels").Unlocked)));
        Play("click StartLevel2");
        Assert.That((Scene, Pref("level")), Is.EqualTo((5, 2)));
    }

    [Test]
    public void FallingPlatformFallsASecondAfterTheTouchAndIsGoneTwoLater()
    {
        Play(Level0 + "touch FallingPlatform;wait 0.9");
        Rigidbody2D rb = Get<Rigidbody2D>("FallingPlatform");
        // The touch plus 0.9 s is 46 frames, or 0.92 s, so the platform still hangs; ten frames
        // later, at 1.12 s, it is dynamic and falling.
        Assert.That((rb.bodyType, At("FallingPlatform").y), Is.EqualTo((RigidbodyType2D.Kinematic, 3f)));
        Play("wait 0.2");
        Assert.That((rb.bodyType, At("FallingPlatform").y < 3f), Is.EqualTo((RigidbodyType2D.Dynamic, true)));
        Play("wait 1.8");
        bool there = Shown("FallingPlatform");
        Play("wait 0.2");
        // At 146 frames (2.92 s) it is still there, and at 156 frames (3.12 s) it is gone.
        Assert.That((there, Shown("FallingPlatform")), Is.EqualTo((true, false)));
    }

    [Test]
    public void EnemyIsDestroyedByThePlayer()
    {
        Play(Level0 + "touch Enemy");
        Assert.That(Shown("Enemy"), Is.False);
    }

    [Test]
    public void EnemyAiPatrolsChasesAndFiresOncePerCooldown()
    {
        Play(Level0 + "wait 0.5");
        EnemyAiTutorial ai = Get<EnemyAiTutorial>("EnemyAI");
        Assert.That(At("EnemyAI"), Is.Not.EqualTo(new Vector3(15f, 0f, 0f)));
        Play("key D");
        // Runs right one frame at a time until the AI sees the player, giving up after 300 frames.
        for (int i = 0; i < 300 && !ai.playerInSightRange; i++) Play("wait 0.02");
        Play("touch Stop");
        float distance = (At("EnemyAI") - At("PlayerObj")).magnitude;
        for (int i = 0; i < 100 && !ai.playerInAttackRange; i++) Play("wait 0.02");
        Vector3 stand = At("EnemyAI");
        Play("wait 0.5");
        Vector3[] shots = Engine.Objects.Where(o => o.name == "Projectile(Clone)").Select(o => o.GetComponent<Rigidbody>().velocity).ToArray();
        // Once in attack range, the AI has closed in by over a unit, stops where it stands and has
        // fired exactly once.
        Assert.That(((stand - At("PlayerObj")).magnitude < distance - 1f, At("EnemyAI"), shots.Length), Is.EqualTo((true, stand, 1)));
        // Each shot is an impulse of 8 up and 32 along the AI's facing; with unit mass these
        // become its velocity.
        Assert.That((shots[0].y, new Vector3(shots[0].x, 0f, shots[0].z).magnitude), Is.EqualTo((8f, 32f)).Within(0.001f));
        Play("wait 0.6");
        // 1.1 s after the first shot, the one-second cooldown has passed and a second shot is out.
        Assert.That(Engine.Objects.Count(o => o.name == "Projectile(Clone)"), Is.EqualTo(2));
    }

    [Test]
    public void EnemyAiDrawsItsRangesAndDiesHalfASecondAfterItsHealthRunsOut()
    {
        System.IO.StringWriter output = new System.IO.StringWriter();
        Console.SetOut(output);
        Play(Level0 + "select EnemyAI;click TakeDamage 2;wait 1;click TakeDamage 1;wait 0.4");
        // Attack range 4 in red comes before sight range 10 in yellow.
        Assert.That(output.ToString(), Does.Match(@"RGBA\(1.00, 0.00, 0.00, 1.00\) at .* radius 4\n.*RGBA\(1.00, 1.00, 0.00, 1.00\) at .* radius 10"));
        bool there = Shown("EnemyAI");
        Play("wait 0.2");
        // Damage of 2 and then 1 uses up health 3; the AI is still there 0.4 s later and gone by
        // 0.6 s.
        Assert.That((there, Shown("EnemyAI")), Is.EqualTo((true, false)));
    }
}
