// The host: plays the Unity engine's part on the stand-in in stubs/.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each entry builds one level's scene; Frame runs it only once Application.pending names it,
    /// after clearing the scene. Calling Levels again just overwrites the three keys.
    /// </summary>
    public static void Levels()
    {
        Engine.levels["title"] = () => {
            TitleManager title = new GameObject("title").AddComponent<TitleManager>();
            title.start = new Rect(412, 300, 200, 50);
            // Ranking and load share 412..612 by 370..420, so the tests' click at 500 390 falls
            // inside both.
            title.ranking = title.load = new Rect(412, 370, 200, 50);
            title.quit = new Rect(412, 440, 200, 50);
        };
        Engine.levels["swing"] = () => {
            GameObject flyer = new("flyer");
            flyer.AddComponent<Rigidbody>().isKinematic = true;
            flyer.AddComponent<Collider>();
            flyer.AddComponent<AudioSource>();
            flyer.AddComponent<SoundBox>();
            GameObject rider = new("rider");
            // The rider starts three up on a joint, so Simulate swings it in place and never lets
            // it fall.
            rider.transform.position = Vector3.up * 3;
            rider.AddComponent<HingeJoint>().anchor = Vector3.up * 2;
            rider.AddComponent<Rigidbody>();
            rider.AddComponent<SpinController>();
            Jumper jumper = rider.AddComponent<Jumper>();
            jumper.jump = KeyCode.Space;
            jumper.replace = flyer;
            GameObject camera = new("camera");
            camera.transform.position = new Vector3(2, 4, -5);
            LinearMovment movment = camera.AddComponent<LinearMovment>();
            LinearRotation rotation = camera.AddComponent<LinearRotation>();
            movment.target = rotation.target = rider.transform;
            movment.axis = Vector3.forward;
            rotation.axis = Vector3.up;
            GameObject light = new("light");
            light.transform.position = new Vector3(3, 8, -3);
            // The light starts (3, 5, -3) from the rider at (0, 3, 0), which is the offset the
            // tests expect it to keep.
            light.AddComponent<Pursuer>().target = rider.transform;
            GameObject range = new("range");
            range.AddComponent<GUIText>().fontSize = 32;
            range.AddComponent<Animation>();
            ShowRange show = range.AddComponent<ShowRange>();
            show.direction = Vector3.forward;
            show.anchor = new GameObject("anchor").transform;
            show.target = rider.transform;
        };
        Engine.levels["result"] = () => {
            ResultManager result = new GameObject("result").AddComponent<ResultManager>();
            result.skin = new GUISkin();
            (result.x, result.y, result.width, result.height) = (312, 100, 400, 40);
            // The back rect spans 412..612 by 560..610, which the tests' click at 500 580 hits.
            result.back = new Rect(412, 560, 200, 50);
        };
    }

    public static void Main(string[] args)
    {
        // This must come first, because the first Frame looks the pending level up in the
        // dictionary.
        Levels();
        // Two arguments replace the default 1024x768 screen; int.Parse throws on anything that is
        // not a number.
        if (args.Length == 2) {
            (Screen.width, Screen.height) = (int.Parse(args[0]), int.Parse(args[1]));
        }
        // This only queues the title; the first frame of Play builds it.
        Application.LoadLevel("title");
        Play(Console.In);
    }

    // Each line runs frames (see README) and prints the screen.
    public static void Play(TextReader input)
    {
        string line;
        while (!Application.quit && (line = input.ReadLine()) != null) {
            string[] words = line.Split(' ');
            bool click = words[0] == "click";
            // A click line holds no keys; otherwise each word after the count must name a KeyCode
            // or Enum.Parse throws, and the set stays held for all of the line's frames.
            Input.held = words.Skip(1).Where(_ => !click).Select(Enum.Parse<KeyCode>).ToHashSet();
            if (click) {
                // Frame clears the click after its first OnGUI pass, so it counts in one frame
                // only.
                GUI.click = new(float.Parse(words[1]), float.Parse(words[2]));
            }
            // A click runs one frame, a count runs that many, and 0 runs none, though the screen
            // still prints.
            for (int i = click ? 1 : int.Parse(words[0]); i > 0 && !Application.quit; i--) {
                Engine.Frame();
            }
            // drawn holds only the last frame's second OnGUI pass.
            Console.WriteLine(Application.loadedLevelName + ": " + string.Join(" ", GUI.drawn));
            foreach (GameObject o in Engine.scene) {
                Console.WriteLine($"  {o.name} at {o.transform.position} facing {o.transform.forward}" + string.Concat(o.components.Select(c =>
                    c is GUIText t ? " shows " + t.text : c is AudioSource { isPlaying: true } ? ", sound plays" : c is Animation { isPlaying: true } ? ", animation plays" : "")));
            }
        }
    }
}
