/*
 * Reads player commands from standard input and turns each into a call on a Room, after running
 * Awake and Start on every object the Room created. Each input line is split on spaces, and the
 * first word picks the action. The guard on each case checks the argument count and ranges, and
 * the action runs only if the guard passes. After every accepted command the Room's state line is
 * printed. A rejected command prints the usage text instead. The loop ends when input ends.
 */
using System;
using System.Globalization;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds the room, runs Awake and Start, then turns one typed player action a line
/// into the calls Unity makes. The arguments are the scenes to load.
/// </summary>
public static class Program
{
    const string Usage = "usage: plug SOCKET RESISTOR | unplug SOCKET | screw future|present DEGREES | pull (SOCKET, RESISTOR: 0-2)";

    public static void Main(string[] args)
    {
        Room room = new Room(args);
        room.Send("Awake");
        room.Send("Start");
        // This is read only after Start has run on every object, so it shows whichever scene is
        // active once startup is done.
        Console.WriteLine("active scene: " + SceneManager.GetActiveScene().name);
        Console.WriteLine(Usage);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // An empty or all-space line has no words, so it matches no case and gets the usage
            // text.
            switch (words.Length > 0 ? words[0] : "")
            {
                // An index outside 0-2, or one that is not a number, fails the guard and falls to
                // default rather than reaching Room with a bad index.
                case "plug" when words.Length == 3 && Index(words[1], out int socket) && Index(words[2], out int resistor):
                    room.Plug(socket, resistor);
                    break;
                case "unplug" when words.Length == 2 && Index(words[1], out int unplugged):
                    room.Unplug(unplugged);
                    break;
                // The parse uses the invariant culture, so a decimal point is always ".". "future"
                // maps to bulb 0 and "present" maps to bulb 1.
                case "screw" when words.Length == 3 && (words[1] == "future" || words[1] == "present")
                    && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float degrees):
                    room.Screw(words[1] == "future" ? 0 : 1, degrees);
                    break;
                case "pull" when words.Length == 1:
                    room.Pull();
                    break;
                default:
                    Console.WriteLine(Usage);
                    // continue skips the state print, so only accepted commands are followed by a
                    // state line.
                    continue;
            }
            Console.WriteLine(room.State());
        }
    }

    static bool Index(string word, out int index)
    {
        // The upper bound 3 matches the three sockets and three resistors that Room builds.
        return int.TryParse(word, out index) && index >= 0 && index < 3;
    }
}
