// Stand-in for Unity's objects (Object, GameObject, Component, Transform, MonoBehaviour); not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

    public static void Destroy(Object obj, float t = 0f) => Engine.After(obj, t, obj.Kill);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        copy.SetActive(original.activeSelf);
        foreach (Component component in original.components.Where(c => !(c is Transform)))
        {
            // Each component is a shallow copy, so fields pointing at the original's own objects
            // still point there. Unity remaps such references to the copy and also copies
            // children, which this does not.
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            if (clone is MonoBehaviour behaviour) behaviour.started = false;
            copy.components.Add(clone);
        }
        copy.transform.position = position;
        copy.transform.localScale = original.transform.localScale;
        return copy;
    }

    internal virtual void Kill() => destroyed = true;
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;

    public void SendMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) behaviour.Call(methodName, value);
    }

    internal override void Kill()
    {
        base.Kill();
        components.ForEach(c => c.Kill());
        Engine.objects.Remove(this);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    /// <summary>
    /// A plain field: setting it keeps the stored local offset, so the world position moves by the
    /// parent's. Unity's parent setter keeps the world position instead.
    /// </summary>
    public Transform parent;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);
    public Vector3 up { get; private set; } = new Vector3(0f, 1f, 0f);
    public Vector3 forward { get; private set; } = new Vector3(0f, 0f, 1f);
    private Vector3 localPosition;

    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.position + localPosition; }
        set { localPosition = parent == null ? value : value - parent.position; }
    }

    public void LookAt(Transform target)
    {
        forward = (target.position - position).normalized;
        up = (new Vector3(0f, 1f, 0f) - forward * forward.y).normalized;
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) Engine.After(this, (routine.Current as WaitForSeconds)?.seconds ?? 0f, () => StartCoroutine(routine));
    }

    public void Invoke(string methodName, float time) => Engine.After(this, time, () => Call(methodName));

    // Unity's messages: found by name, whatever their access; an exception is logged and play goes on.
    internal void Call(string methodName, object value = null)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try
        {
            if (method != null && !destroyed) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
        catch (Exception e)
        {
            Debug.Log(GetType().Name + "." + methodName + ": " + e.Message);
        }
    }
}

public class ScriptableObject : Object
{
}

public class Texture2D : Object
{
}

public class SerializeField : Attribute
{
}
