// Stand-in for the Unity engine: components, input, levels, GUI and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static System.Globalization.CultureInfo;
using N = System.Numerics;

namespace UnityEngine;

public enum KeyCode { Space, RightArrow, LeftArrow }
public enum RuntimePlatform { LinuxPlayer, OSXWebPlayer, WindowsWebPlayer }
public enum CollisionDetectionMode { Discrete }
public enum RigidbodyConstraints { None }
public enum RigidbodyInterpolation { None }

public class Rigidbody : Component
{
    public float angularDrag, drag, mass = 1, maxAngularVelocity, sleepAngularVelocity, sleepVelocity;
    public Vector3 angularVelocity, centerOfMass, inertiaTensor, velocity;
    public Quaternion inertiaTensorRotation;
    public CollisionDetectionMode collisionDetectionMode;
    public RigidbodyConstraints constraints;
    public RigidbodyInterpolation interpolation;
    public bool detectCollisions, freezeRotation, isKinematic, useConeFriction, useGravity;
    public int solverIterationCount;
    public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    /// <summary>
    /// The torque is divided by mass, so the inertia tensor never counts; Unity scales torque by
    /// the inverse inertia tensor.
    /// </summary>
    public void AddRelativeTorque(Vector3 torque) => angularVelocity += rotation * torque * (Engine.step / mass);

    // On a joint it swings in place; free, it falls to the ground at y = 0.
    public void Simulate()
    {
        Transform t = transform;
        if (GetComponent(typeof(Joint)) is Joint j) {
            velocity = Vector3.Cross(t.rotation * j.anchor, angularVelocity);
        }
        else if (t.position.y > 0) {
            velocity += Vector3.up * (-9.81f * Engine.step);
            t.position += velocity * Engine.step;
            if (t.position.y <= 0) {
                t.position.y = 0;
                gameObject.SendMessage("OnTriggerEnter", GetComponent(typeof(Collider)));
                velocity = angularVelocity = Vector3.zero;
            }
        }
    }
}

public class Joint : Component { public Vector3 anchor; }
public class HingeJoint : Joint { }
public class Collider : Component { }
public class GUIText : Component { public string text; public int fontSize; }
public class AudioSource : Component { public bool isPlaying; public void Play() => isPlaying = true; }
public class Animation : Component { public bool isPlaying; public void Play() => isPlaying = true; }
public static class Input { public static HashSet<KeyCode> held = new(); public static bool GetKey(KeyCode key) => held.Contains(key); }
public static class Screen { public static int width = 1024, height = 768; }

public static class Application
{
    public static RuntimePlatform platform;
    public static string loadedLevelName, pending;
    public static bool quit;
    public static void LoadLevel(string name) => pending = name;
    public static void Quit() => quit = true;
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public class GUIStyleState { public Color textColor; }

public class GUIStyle
{
    public GUIStyleState normal = new();
    public GUIStyle() { }
    public GUIStyle(GUIStyle other) { normal.textColor = other.normal.textColor; }
}

public class GUISkin { public GUIStyle label = new(); }

// What is drawn is kept as text; a button takes a click that falls inside it.
public static class GUI
{
    public static GUISkin skin;
    public static Matrix4x4 matrix = new() { m = N.Matrix4x4.Identity };
    public static N.Vector2? click;
    public static List<string> drawn = new();
    public static void Label(Rect rect, string text) => drawn.Add(text);
    /// <summary>
    /// Records text instead of drawing it; of all colors, only red leaves a mark, the " (red)"
    /// suffix.
    /// </summary>
    public static void Label(Rect rect, string text, GUIStyle style) => drawn.Add(style.normal.textColor.Equals(Color.red) ? text + " (red)" : text);

    public static bool Button(Rect rect, string text)
    {
        drawn.Add("[" + text + "]");
        N.Matrix4x4.Invert(matrix.m, out N.Matrix4x4 back);
        N.Vector2 p = N.Vector2.Transform(click ?? new N.Vector2(float.NaN), back);
        // True whenever a stored click lies inside the rect, not on a mouse-up event as in Unity;
        // a missing click becomes NaN, which fails every comparison.
        return rect.x <= p.X && p.X < rect.x + rect.width && rect.y <= p.Y && p.Y < rect.y + rect.height;
    }
}

// Held in memory; Save writes them to path, which the first use in the next run reads back.
public static class PlayerPrefs
{
    public static string path = "PlayerPrefs.txt";
    static Dictionary<string, string> prefs;
    /// <summary>
    /// Each line is read as a key and a value split at '='; Unity keeps prefs in platform storage,
    /// not in this file.
    /// </summary>
    static Dictionary<string, string> Prefs => prefs ??= File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new();

    public static int GetInt(string key, int defaultValue) => Prefs.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
    public static float GetFloat(string key) => Prefs.TryGetValue(key, out string v) ? float.Parse(v, InvariantCulture) : 0;
    public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
    public static void SetFloat(string key, float value) => Prefs[key] = value.ToString(InvariantCulture);
    public static void DeleteKey(string key) => Prefs.Remove(key);
    public static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));
}
