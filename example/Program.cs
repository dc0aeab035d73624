// Does the engine's part through the stand-in in stubs/: builds the level, plays its frames and
// prints what each script did.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Null until the sceneLoaded handler fills them, which the stub's LoadScene does within the call
// below.
GameObject hero = null, turret = null, turtle = null, vending = null, cheat = null;
GameObject[] all = null;

// The level as the editor would hold it: each load of "Level" builds it and sends Start.
SceneManager.sceneLoaded += scene =>
{
    Console.WriteLine($"scene loaded: {scene.name}");
    // Other scenes are only printed; a reload of "Level", as HeroScript.Die does, builds a fresh
    // set and reassigns these variables.
    if (scene.name != "Level") return;
    hero = new GameObject("hero");
    hero.AddComponent<HeroScript>();
    hero.AddComponent<Collider2D>().transform.position = new Vector3(-20, 0, 0);
    turret = new GameObject("turret");
    turret.AddComponent<ParticleSystem>();
    turret.AddComponent<AudioSource>();
    turret.AddComponent<TurretScript>().transform.position = new Vector3(0, 4, 0);
    turtle = new GameObject("turtle");
    turtle.AddComponent<Rigidbody2D>();
    turtle.AddComponent<AudioSource>();
    turtle.AddComponent<TurtleScript>().transform.position = new Vector3(20, 0, 0);
    foreach (var legName in new[] { "turtle_leg_left", "turtle_leg_right" })
        new GameObject(legName).AddComponent<HingeJoint2D>().transform.parent = turtle.transform;
    vending = new GameObject("vending_machine");
    vending.AddComponent<VendingMachineScript>().vendingPrefab = new GameObject("can");
    vending.transform.position = new Vector3(5, 0, 0);
    cheat = new GameObject("cheat_button");
    cheat.AddComponent<cheats>();
    all = new[] { hero, turret, turtle, vending, cheat };
    foreach (var o in all) o.SendMessage("Start");
};
SceneManager.LoadScene("Level");

// The hero walks right at 2 units a second, past the turret and the vending machine, into the turtle.
Time.deltaTime = 0.02f;
var ps = turret.GetComponent<ParticleSystem>();
GameObject can = null;
// At 0.04 a frame, the hero needs about (19 - -20) / 0.04 = 975 frames to reach x 19.
for (int frame = 0; hero.transform.position.x < 19; frame++)
{
    hero.transform.position += new Vector3(0.04f, 0, 0);
    // Taken before Update so that only the frame where the particle system starts playing counts
    // as firing.
    bool wasFiring = ps.isPlaying;
    foreach (var o in all) o.SendMessage("Update");
    // Stands in for trigger contact: with the machine at x 5, the hero is inside from x 2.5 to
    // 7.5, about 125 frames.
    if (Vector3.Distance(hero.transform.position, vending.transform.position) < 2.5f)
        vending.SendMessage("OnTriggerStay2D", hero.GetComponent<Collider2D>());

    var q = turret.transform.rotation;
    bool fires = ps.isPlaying && !wasFiring;
    if (fires || frame % 100 == 0)
        Console.WriteLine($"hero x={hero.transform.position.x:F1} | turret {(fires ? "fires, " : "")}angle {2 * MathF.Atan2(q.z, q.w) * Mathf.Rad2Deg:F0}, "
            + $"particles {ps.emission.enabled}, sound {turret.GetComponent<AudioSource>().isPlaying} | turtle motor "
            + $"{turtle.transform.Find("turtle_leg_left").GetComponent<HingeJoint2D>().motor.motorSpeed}, sound {turtle.GetComponent<AudioSource>().isPlaying}");
    // Find gives the newest clone, so a changed reference marks a new drop.
    if (GameObject.Find("can(Clone)") != can)
    {
        can = GameObject.Find("can(Clone)");
        Console.WriteLine($"vending machine drops {can.name} at ({can.transform.position.x:F1}, {can.transform.position.y})");
    }
}

Console.WriteLine("hero touches the turtle");
turtle.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
Console.WriteLine("cheat button: 5 clicks");
for (int click = 0; click < 5; click++) cheat.SendMessage("OnMouseDown");
