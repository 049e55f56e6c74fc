/*
 * Tests the puzzle, both bulbs, the levers and scene loading through Room, driving them as the
 * example program does. Started builds a room and runs Awake and Start. Printed captures console
 * output. Arrange and Answer try the three rotations of resistors across sockets to find the one
 * CheckResult accepts. Each test then plugs, screws or pulls and checks the lights, the lever
 * poses, the grab flags and the game-over UI.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.XR.Interaction.Toolkit;
using Xunit;

// One class, so the tests run one at a time: the game keeps static instances.
public class GameTests
{
    /// <summary>
    /// Both scene names go to the SceneLoader, so tests can choose which scene should end up
    /// active.
    /// </summary>
    static Room Started(string first = "Lobby", string second = "Lab")
    {
        Room room = new Room(new[] { first, second });
        room.Send("Awake");
        room.Send("Start");
        return room;
    }

    /// <summary>
    /// Console output is swapped out only for the duration of the action, then the previous writer
    /// is restored.
    /// </summary>
    static string Printed(Action action)
    {
        TextWriter previous = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        action();
        Console.SetOut(previous);
        return output.ToString();
    }

    // Arrangement k puts resistor (s + k) % 3 into socket s.
    static void Arrange(Room room, int k)
    {
        for (int s = 0; s < 3; s++)
            room.Plug(s, (s + k) % 3);
    }

    // The answer is a rotation, so exactly one of the three is right.
    static int Answer(Room room)
    {
        // Single throws unless exactly one rotation passes. It evaluates all three, so afterwards
        // the sockets hold arrangement 2, not the answer, and callers must Arrange again.
        return Enumerable.Range(0, 3).Single(k => { Arrange(room, k); return room.puzzle.CheckResult(); });
    }

    [Fact]
    public void SettingThePuzzlePrintsAnAnswerThatIsRightAndLocksTheFutureLever()
    {
        Room room = null;
        // Only lines starting with "Resistor " are kept. Word 1 is read as the resistor and word 3
        // as the socket.
        string[][] lines = Printed(() => room = Started()).Split('\n')
            .Where(line => line.StartsWith("Resistor ")).Select(line => line.Split(' ')).ToArray();

        Assert.Equal(3, lines.Length);
        Assert.Equal(new[] { 0, 1, 2 }, room.puzzle.GOResitors.Select(r => r.idResistor));
        Assert.False(room.futureLever.grabScript.enabled);
        Assert.False(Room.Down(room.futureLever));
        // The future bulb is screwed in first, so the final plug decides whether it lights.
        room.Screw(0, -360);
        foreach (string[] line in lines)
            room.Plug(int.Parse(line[3]), int.Parse(line[1]));
        Assert.True(room.Lit(0));
    }

    [Fact]
    public void UnequalCountsDrawNoAnswer()
    {
        Room room = new Room(new[] { "Lobby", "Lab" });
        // Two resistors against three sockets is the unequal case. Start runs with this already in
        // place.
        room.puzzle.GOResitors = room.puzzle.GOResitors.Take(2).ToArray();
        room.Send("Awake");

        Assert.DoesNotContain("Resistor ", Printed(() => room.Send("Start")));
    }

    [Fact]
    public void FillingTheSocketsLowersTheLeverAndOnlyTheRightArrangementLetsTheFutureBulbShine()
    {
        Room room = Started();
        int k = Answer(room);
        room.Screw(0, -360);

        // A wrong rotation still fills all three sockets, so the lever goes down while the bulb
        // stays dark.
        Arrange(room, (k + 1) % 3);
        Assert.True(Room.Down(room.futureLever));
        Assert.False(room.Lit(0));
        // Plugging into occupied sockets replaces their entries.
        Arrange(room, k);
        Assert.True(room.Lit(0));
    }

    [Fact]
    public void ObjectsWithoutResistorsAreIgnored()
    {
        Room room = Started();
        room.Plug(0, 0);
        room.Plug(1, 1);
        // A grabbed object with no Resistors component takes the third socket without counting, so
        // the lever stays up.
        room.puzzle.ResistorSockets[2].SocketPlugged(new GameObject().AddComponent<XRGrabInteractable>());

        Assert.False(Room.Down(room.futureLever));
    }

    [Fact]
    public void PullingOnTheRightAnswerLightsThePresentBulbAndUnpluggingTurnsOnlyTheFutureOneOff()
    {
        Room room = Started();
        Arrange(room, Answer(room));
        room.Screw(0, -360);
        room.Screw(1, -360);
        room.Pull();

        Assert.True(room.Lit(0) && room.Lit(1));
        Assert.False(room.presentLever.grabScript.enabled);
        Assert.False(room.hud.gameOverUI.activeSelf);
        // Removing one resistor breaks the full set, so the future lever returns up and its bulb
        // goes out.
        room.Unplug(1);
        Assert.False(room.Lit(0));
        // The present lever is locked, so its result stays.
        Assert.True(room.Lit(1));
        Assert.False(Room.Down(room.futureLever));
    }

    [Fact]
    public void PullingOnAWrongAnswerShowsGameOver()
    {
        Room room = Started();
        Arrange(room, (Answer(room) + 1) % 3);
        room.Screw(1, -360);
        room.Pull();

        Assert.False(room.Lit(1));
        Assert.True(room.hud.gameOverUI.activeSelf);
        Assert.False(room.presentLever.grabScript.enabled);
    }

    [Fact]
    public void AColliderWithoutTheLeverDetectorTagDoesNothing()
    {
        Room room = Started();
        room.detection.gameObject.SendMessage("OnTriggerEnter", new GameObject().AddComponent<Collider>());

        Assert.False(room.hud.gameOverUI.activeSelf);
        Assert.True(room.presentLever.grabScript.enabled);
    }

    [Fact]
    public void OnlyAWholeTourBackWhileTouchingScrewsInAndLightsAPermittedBulb()
    {
        Room room = Started();
        // The bulb starts 0.01 below the height of 1 that Room gave it.
        Assert.Equal(0.99f, room.bulbs[0].transform.position.y, 5);
        Arrange(room, Answer(room));

        // A single forward quarter turn with the tip inside the trigger does not screw the bulb
        // in.
        room.Screw(0, 90);
        Assert.False(room.bulbs[0].isScrewed);
        // After leaving the trigger, turning back does nothing.
        room.screwdrivers[0].transform.rotation = new Quaternion(0f, -0.7f, 0f, 0.7f);
        room.Send("Update");
        Assert.False(room.bulbs[0].isScrewed);

        // Only the whole tour counts, turned in quarter-turn frames.
        room.Screw(0, -300);
        Assert.False(room.bulbs[0].isScrewed);
        room.Screw(0, -360);
        Assert.True(room.Lit(0));
        // Once the bulb lights, the screwdriver's grab interactable is gone.
        Assert.Null(room.screwdrivers[0].GetComponent<XRGrabInteractable>());
    }

    [Fact]
    public void TheSecondSceneBecomesActive()
    {
        Started("Menu", "Level");

        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }
}
