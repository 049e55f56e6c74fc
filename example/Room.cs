/*
 * Builds the puzzle scene from plain GameObjects and wires each script field by hand. It then
 * plays the player's hand and the engine: plugging, unplugging, screwing and pulling become direct
 * method calls and SendMessage calls. Every created object is kept in one list, and Send walks
 * that list in creation order. Screw and Lit find their parts by child order under each
 * screwdriver, so the Light must be child 0 and the Tip must be child 1. State and Pose read back
 * the lights, the lever positions, the grab flags and the game-over UI as one line of text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

/// <summary>
/// Does the scene's part: builds the room with the game's classes, their fields set as the
/// Inspector would, and makes the calls that Unity and the XR toolkit make for a player's action.
/// Bulb and screwdriver 0 are the future's, 1 the present's.
/// </summary>
public class Room
{
    /// <summary>
    /// Creation order is call order for Send. GameController is created first, so it gets Awake and
    /// Start before the other objects.
    /// </summary>
    public readonly List<GameObject> objects = new List<GameObject>();
    public readonly HUDController hud;
    public readonly ResistorPuzzleController puzzle;
    public readonly LeverController futureLever;
    public readonly LeverController presentLever;
    public readonly LevelDetection detection;
    public readonly Collider detector;
    public readonly Unscrew[] bulbs = new Unscrew[2];
    public readonly GameObject[] screwdrivers = new GameObject[2];

    public Room(string[] scenes)
    {
        GameController game = Create("GameController").AddComponent<GameController>();
        hud = Create("HUD").AddComponent<HUDController>();
        hud.gameOverUI = Create("GameOverUI");
        // The game-over UI starts hidden, so State reports "hidden" until something activates it.
        hud.gameOverUI.SetActive(false);

        puzzle = Create("ResistorPuzzle").AddComponent<ResistorPuzzleController>();
        puzzle.GOResitors = new Resistors[3];
        puzzle.ResistorSockets = new SocketForResistor[3];
        for (int i = 0; i < 3; i++)
        {
            puzzle.GOResitors[i] = Create("Resistor" + i).AddComponent<Resistors>();
            // Plug hands this interactable to a socket, so every resistor needs one.
            puzzle.GOResitors[i].gameObject.AddComponent<XRGrabInteractable>();
            puzzle.ResistorSockets[i] = Create("Socket" + i).AddComponent<SocketForResistor>();
        }

        puzzle.LeverOfTheFutureController = futureLever = Lever("FutureLever");
        presentLever = Lever("PresentLever");
        // The detection script sits on the present lever's own object, so Pull sends
        // OnTriggerEnter to that object.
        detection = presentLever.gameObject.AddComponent<LevelDetection>();
        detection.leverController = presentLever;
        detector = Create("LeverDetector").AddComponent<Collider>();
        // The tests expect a collider without this tag to leave the lever and game-over UI
        // untouched.
        detector.gameObject.tag = "LeverDetector";

        game.resistorPuzzleController = puzzle;
        game.lightBulbOfTheFutureController = Bulb(0, "FutureBulb");
        game.lightBulbOfThePresentController = Bulb(1, "PresentBulb");

        Create("SceneLoader").AddComponent<SceneLoader>().scenesToLoad = scenes;
    }

    /// <summary>
    /// y sets the world position only. A null parent makes the object a root.
    /// </summary>
    GameObject Create(string name, GameObject parent = null, float y = 0f)
    {
        GameObject created = new GameObject(name);
        created.transform.parent = parent?.transform;
        created.transform.position = new Vector3(0f, y, 0f);
        objects.Add(created);
        return created;
    }

    LeverController Lever(string name)
    {
        LeverController lever = Create(name).AddComponent<LeverController>();
        // Up is at y 1 and Down at y 0. The handle also starts at 1, so Down() is false until the
        // handle is moved to 0.
        lever.positionUp = Create("Up", lever.gameObject, 1f).transform;
        lever.positionDown = Create("Down", lever.gameObject, 0f).transform;
        lever.LevelGameObject = Create("Handle", lever.gameObject, 1f);
        lever.grabScript = lever.LevelGameObject.AddComponent<XRGrabInteractable>();
        return lever;
    }

    Unscrew Bulb(int index, string name)
    {
        bulbs[index] = Create(name, null, 1f).AddComponent<Unscrew>();
        // The bulb is set to need one full tour of the screwdriver.
        bulbs[index].numberOfTours = 1;
        GameObject screwdriver = screwdrivers[index] = Create(name + "Screwdriver");
        screwdriver.AddComponent<XRGrabInteractable>();
        // This Light is child 0 and the Tip is child 1. Lit reads the Light, and Screw uses the
        // Tip as the trigger collider.
        Create("Light", screwdriver).AddComponent<Light>().enabled = false;
        Create("Tip", screwdriver).AddComponent<Collider>().gameObject.AddComponent<Screwdriver>();
        return bulbs[index];
    }

    /// <summary>
    /// Sends a message to every object, as Unity does with Awake, Start and Update.
    /// </summary>
    public void Send(string message)
    {
        foreach (GameObject created in objects)
            created.SendMessage(message);
    }

    public void Plug(int socket, int resistor)
    {
        // The socket receives the resistor's grab interactable, as the toolkit would pass it, not
        // the Resistors component.
        puzzle.ResistorSockets[socket].SocketPlugged(puzzle.GOResitors[resistor].GetComponent<XRGrabInteractable>());
    }

    public void Unplug(int socket)
    {
        puzzle.ResistorSockets[socket].SocketUnplugged();
    }

    /// <summary>
    /// The screwdriver touches the bulb, turns by the given degrees about y, a quarter turn at most a
    /// frame, and leaves.
    /// </summary>
    public void Screw(int bulb, float degrees)
    {
        Collider tip = screwdrivers[bulb].transform.GetChild(1).GetComponent<Collider>();
        bulbs[bulb].gameObject.SendMessage("OnTriggerEnter", tip);
        float start = screwdrivers[bulb].transform.eulerAngles.y;
        // The turn is split into equal steps of at most 90 degrees. For -360 that gives 4 frames
        // of -90, for -300 it gives 4 frames of -75, for 90 it gives 1 frame, and for 0 it gives
        // none, so only enter and exit happen.
        int frames = (int)Math.Ceiling(Math.Abs(degrees) / 90);
        for (int frame = 1; frame <= frames; frame++)
        {
            // Multiplying by π/360 gives half the angle in radians, which a y-axis quaternion
            // needs. For start 0, -360 degrees and frame 1 the angle is -90, so half is -π/4 and
            // the rotation is (0, -0.707, 0, 0.707).
            double half = (start + degrees * frame / frames) * Math.PI / 360;
            screwdrivers[bulb].transform.rotation = new Quaternion(0f, (float)Math.Sin(half), 0f, (float)Math.Cos(half));
            // Every object gets Update after each step, so the bulb sees each intermediate angle
            // while the tip is inside its trigger.
            Send("Update");
        }
        bulbs[bulb].gameObject.SendMessage("OnTriggerExit", tip);
    }

    /// <summary>
    /// The player's hand moves the present lever down onto the detector.
    /// </summary>
    public void Pull()
    {
        // Only the present lever's handle is moved here. Down() then reports it down because its y
        // equals positionDown's y.
        presentLever.LevelGameObject.transform.position = presentLever.positionDown.position;
        detection.gameObject.SendMessage("OnTriggerEnter", detector);
    }

    public bool Lit(int bulb)
    {
        return screwdrivers[bulb].transform.GetChild(0).GetComponent<Light>().enabled;
    }

    public static bool Down(LeverController lever)
    {
        // Exact float equality is enough because Pull copies the positionDown value itself.
        return lever.LevelGameObject.transform.position.y == lever.positionDown.position.y;
    }

    public string State()
    {
        return "future bulb " + (Lit(0) ? "on" : "off") + ", present bulb " + (Lit(1) ? "on" : "off")
            + " | future lever " + Pose(futureLever) + ", present lever " + Pose(presentLever)
            + " | game over " + (hud.gameOverUI.activeSelf ? "shown" : "hidden");
    }

    static string Pose(LeverController lever)
    {
        // "locked" means the handle's grab interactable is disabled.
        return (Down(lever) ? "down" : "up") + (lever.grabScript.enabled ? " grabbable" : " locked");
    }
}
