// Stand-in for the Unity engine: a flat scene and the frame that runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        // Only GameObjects can be copied here, and each component is a shallow memberwise copy
        // whose references still point at the original's objects; Unity also copies children and
        // points references inside the copy at the copy.
        GameObject from = (GameObject)original, copy = new(from.name + "(Clone)");
        foreach (Component c in from.components.Where(c => c != from.transform)) {
            Component k = (Component)c.MemberwiseClone();
            k.gameObject = copy;
            copy.components.Add(k);
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    public static Object[] FindObjectsOfType(Type type)
    {
        Component[] found = Engine.scene.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        Array typed = Array.CreateInstance(type, found.Length);
        found.CopyTo(typed, 0);
        return (Object[])typed;
    }

    public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    /// <summary>
    /// Queued until the frame ends, as in Unity, but then only GameObjects leave the scene, so a
    /// destroyed component stays attached.
    /// </summary>
    public static void Destroy(Object obj) => Engine.destroyed.Add(obj);
}

public class GameObject : Object
{
    public List<Component> components = new();
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
    /// <summary>
    /// Searches only this object's own components; Unity also searches its children.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => components.OfType<T>().ToArray();
    public void SendMessage(string method, object value) => Engine.Call(components, method, value);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public Rigidbody rigidbody => Get<Rigidbody>();
    public GUIText guiText => Get<GUIText>();
    public AudioSource audio => Get<AudioSource>();
    public Animation animation => Get<Animation>();
    T Get<T>() where T : Component => (T)GetComponent(typeof(T));
    public Component GetComponent(Type type) => gameObject.GetComponent(type);
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Quaternion localRotation { get => rotation; set => rotation = value; }
    public Vector3 forward => rotation * Vector3.forward;
    public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position, Vector3.up);
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) {
            Engine.routines.Add(routine);
        }
    }
}

public class WaitForSeconds(float seconds) { public float until = Engine.time + seconds; }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent(Type type) : Attribute { public Type type = type; }
public class ExecuteInEditMode : Attribute { }

// Called by the host: the scene, the levels it registers and the frame.
public static class Engine
{
    public const float step = 0.02f;
    public static float time;
    public static List<GameObject> scene = new();
    public static Dictionary<string, Action> levels = new();
    public static List<IEnumerator> routines = new();
    public static List<Object> destroyed = new();
    static HashSet<Object> started = new();

    public static void Frame()
    {
        time += step;
        if (Application.pending != null) {
            scene.Clear();
            routines.Clear();
            levels[Application.loadedLevelName = Application.pending]();
            Application.pending = null;
        }
        foreach (Rigidbody b in Object.FindObjectsOfType(typeof(Rigidbody))) {
            if (!b.isKinematic) {
                b.Simulate();
            }
        }
        Object[] all = Object.FindObjectsOfType(typeof(MonoBehaviour));
        Call(all.Where(started.Add), "Start");
        Call(all, "Update");
        routines.RemoveAll(r => !(r.Current is WaitForSeconds w && time < w.until) && !r.MoveNext());
        Call(all, "LateUpdate");
        // OnGUI runs once for the click, then once to draw what the screen shows.
        Call(all, "OnGUI");
        GUI.click = null;
        GUI.drawn.Clear();
        Call(all, "OnGUI");
        scene.RemoveAll(destroyed.Contains);
        destroyed.Clear();
    }

    public static void Call(IEnumerable<Object> all, string method, params object[] args)
    {
        foreach (Object c in all.ToList()) {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
        }
    }
}
