// The start program: plays the engine's part for the game. It starts in WelcomeScene, steps the
// frame loop at 60 frames a second and reads one command a line from standard input:
//   tap | click NAME [N] | wait SECONDS | look | quit
using System;
using System.Linq;
using StubEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each non-blank input line is echoed with a "&gt; " prefix and then run; the loop ends on
    /// quit or when ReadLine returns null at end of input.
    /// </summary>
    public static void Main()
    {
        // The world and its first scene must exist before any command refers to objects in it.
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops runs of spaces, so "click   btnPlay" splits into the same
            // two words as "click btnPlay".
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "quit": return;
                case "tap": World.Tap(); break;
                // The seconds parse with the invariant culture, so "0.5" reads the same on any
                // locale; a missing or malformed number throws out of Main.
                case "wait": World.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "look": Look(); break;
                case "click":
                    int n;
                    // The last word counts as the index only with three or more words: "click home
                    // 2" looks for the second "home", while "click 2" looks for an object named
                    // "2" with index 1.
                    if (words.Length < 3 || !int.TryParse(words[words.Length - 1], out n)) n = 1;
                    else words = words.Take(words.Length - 1).ToArray();
                    string name = string.Join(" ", words.Skip(1));
                    GameObject target = World.Find(name, n);
                    // The index is printed only when it is above 1.
                    if (target == null) Console.WriteLine("no active object " + name + (n > 1 ? " " + n : ""));
                    else World.Click(target);
                    break;
                default: Console.WriteLine("commands: tap, click NAME [N], wait SECONDS, look, quit"); break;
            }
        }
    }

    /// <summary>The active scene's active objects, with what they show.</summary>
    static void Look()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + " at " + Time.time.ToString("0.00") + " s");
        foreach (GameObject go in World.SceneObjects(true))
        {
            int depth = 0;
            // Depth counts ancestors, and each level indents two spaces, so a button directly
            // under Canvas prints two spaces before its name.
            for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
            string shown = "";
            if (go.GetComponent<Text>() != null) shown += " text=\"" + go.GetComponent<Text>().text + "\"";
            if (go.GetComponent<UILabel>() != null) shown += " label=\"" + go.GetComponent<UILabel>().text + "\"";
            if (go.GetComponent<Image>() != null && go.GetComponent<Image>().sprite != null) shown += " sprite=" + go.GetComponent<Image>().sprite.name;
            if (go.GetComponent<SpriteRenderer>() != null && go.GetComponent<SpriteRenderer>().sprite != null) shown += " sprite=" + go.GetComponent<SpriteRenderer>().sprite.name;
            if (go.GetComponent<UITexture>() != null && go.GetComponent<UITexture>().mainTexture != null) shown += " texture=" + go.GetComponent<UITexture>().mainTexture.name;
            if (go.GetComponent<LineRenderer>() != null) shown += " line of " + go.GetComponent<LineRenderer>().positionCount + " points";
            if (go.GetComponent<Rigidbody2D>() != null) shown += " at " + go.transform.position;
            Console.WriteLine(new string(' ', depth * 2) + go.name + shown);
        }
    }
}
