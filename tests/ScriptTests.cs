/*
 * Drives the turret, turtle, vending machine and cheat button scripts through the stub engine and
 * checks their effects in stub state: rotation, play flags, leg motor speeds, dropped clones and
 * the active scene. xUnit makes a new instance per test, so the constructor reloads "Level",
 * emptying the static object list, and places a hero at (0, 5, 0). Helpers build the object under
 * test and run frames by sending Update, so elapsed time is the frame count times 0.25 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the tests take the static scene in turn.
public class ScriptTests
{
    private readonly GameObject hero;
    private readonly Collider2D heroCollider;

    public ScriptTests()
    {
        SceneManager.LoadScene("Level");
        hero = new GameObject("hero");
        hero.AddComponent<HeroScript>();
        heroCollider = hero.AddComponent<Collider2D>();
        hero.transform.position = new Vector3(0, 5, 0);
        Time.deltaTime = 0.25f;
    }

    private static void Frames(GameObject o, int count)
    {
        for (int i = 0; i < count; i++) o.SendMessage("Update");
    }

    private static GameObject Turret()
    {
        var turret = new GameObject("turret");
        turret.AddComponent<ParticleSystem>();
        turret.AddComponent<AudioSource>();
        turret.AddComponent<TurretScript>();
        turret.SendMessage("Start");
        return turret;
    }

    [Fact]
    public void TurretTurnsTowardHeroAndFiresBursts()
    {
        var turret = Turret();
        var ps = turret.GetComponent<ParticleSystem>();
        Frames(turret, 7);
        // Seven frames are 1.75 s: already aimed, not yet firing.
        Assert.Equal(-0.707, turret.transform.rotation.z, 3); // -90 degrees
        Assert.False(ps.isPlaying);
        Frames(turret, 1); // 2 s
        Assert.True(ps.isPlaying && ps.emission.enabled && turret.GetComponent<AudioSource>().isPlaying);
        Frames(turret, 1); // past the 0.08 s burst
        Assert.False(ps.isPlaying || ps.emission.enabled);
    }

    [Fact]
    public void TurretOutOfRangeHoldsFireAndTurnsBack()
    {
        var turret = Turret();
        Frames(turret, 1);
        // Fourteen units up, the hero is out of reach; nine more frames exceed the 2 s that made
        // the other turret fire.
        hero.transform.position = new Vector3(0, 14, 0);
        Frames(turret, 9);
        Assert.False(turret.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1, turret.transform.rotation.w, 3);
    }

    // A turtle after one frame with the hero at x (and z), and its leg motor speeds.
    private (GameObject turtle, float left, float right) Turtle(float x, float z = 0)
    {
        hero.transform.position = new Vector3(x, 0, z);
        var turtle = new GameObject("turtle");
        turtle.AddComponent<AudioSource>();
        turtle.AddComponent<TurtleScript>();
        var left = new GameObject("turtle_leg_left").AddComponent<HingeJoint2D>();
        var right = new GameObject("turtle_leg_right").AddComponent<HingeJoint2D>();
        // The chained assignment hands turtle.transform to both setters, so both legs become
        // children findable with Transform.Find.
        left.transform.parent = right.transform.parent = turtle.transform;
        turtle.SendMessage("Start");
        Frames(turtle, 1);
        return (turtle, left.motor.motorSpeed, right.motor.motorSpeed);
    }

    [Fact]
    public void TurtleWalksTowardHeroAndKillsItOnContact()
    {
        var (turtle, left, right) = Turtle(5);
        Assert.Equal((-500f, -500f), (left, right));
        Assert.True(turtle.GetComponent<AudioSource>().isPlaying);
        turtle.SendMessage("OnTriggerEnter2D", heroCollider);
        // Reloading empties the object list, so finding no hero shows the contact reloaded the
        // level.
        Assert.Null(GameObject.Find("hero")); // the level was reloaded
    }

    [Fact]
    public void TurtleMotorFollowsHeroSideAndIgnoresOtherColliders()
    {
        Assert.Equal(500, Turtle(-5).left);
        var (turtle, left, _) = Turtle(0, 10);
        Assert.Equal(0, left);
        turtle.SendMessage("OnTriggerEnter2D", new GameObject("crate").AddComponent<Collider2D>());
        Assert.Same(hero, GameObject.Find("hero"));
    }

    // What a new machine drops while the visitor stays in its trigger that many frames.
    private static GameObject Vending(Collider2D visitor, int frames)
    {
        var machine = new GameObject("vending");
        machine.AddComponent<VendingMachineScript>().vendingPrefab = new GameObject("can");
        for (int i = 0; i < frames; i++) machine.SendMessage("OnTriggerStay2D", visitor);
        // Gives the newest clone in the scene, or null if none has been dropped since the
        // constructor's reload.
        return GameObject.Find("can(Clone)");
    }

    [Fact]
    public void VendingMachineDropsPrefabAboveHeroAfterDelay()
    {
        // Five stays of 0.25 s are 1.25 s, past the delay; the can appears at y 7, two above the
        // hero.
        Assert.Equal(7, Vending(heroCollider, 5).transform.position.y);
    }

    [Fact]
    public void VendingMachineWaitsOutDelayAndIgnoresOtherColliders()
    {
        Assert.Null(Vending(heroCollider, 4)); // 1 s is not past the delay
        // Eight frames are 2 s, so time is not what withholds the can.
        Assert.Null(Vending(new GameObject("crate").AddComponent<Collider2D>(), 8));
    }

    [Fact]
    public void CheatButtonOpensCheatMenuFromTheFifthClick()
    {
        var button = new GameObject("cheat");
        button.AddComponent<cheats>();
        for (int i = 0; i < 4; i++) button.SendMessage("OnMouseDown");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        button.SendMessage("OnMouseDown");
        Assert.Equal("CheatMenu", SceneManager.GetActiveScene().name);
        // The reload clears the object list, but the button and its script live on in this local,
        // so the sixth click opens the menu at once.
        SceneManager.LoadScene("Level");
        button.SendMessage("OnMouseDown");
        Assert.Equal("CheatMenu", SceneManager.GetActiveScene().name);
    }
}
