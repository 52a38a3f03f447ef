// Stand-in for Unity's scene objects: GameObject, Transform, Component and MonoBehaviour. The scene is
// not written, so an object is made when it is first looked up, and a component when first asked for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform = new Transform();
        public readonly List<Component> components = new List<Component>();

        public GameObject gameObject => this;

        public static GameObject Find(string name)
        {
            // Unlike Unity, whose Find skips inactive objects, this one also returns an object
            // after SetActive(false).
            GameObject found = Engine.Objects.Find(o => o.name == name);
            if (found == null)
            {
                found = new GameObject { name = name };
                Engine.Objects.Add(found);
            }
            return found;
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            Component component = components.Find(type.IsInstanceOfType);
            if (component == null)
            {
                component = (Component)Activator.CreateInstance(type);
                component.gameObject = this;
                components.Add(component);
            }
            return component;
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(routine);

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

        public static void print(object message) => Debug.Log(message);

        // Nothing to free: a stand-in texture is only a name, with no image memory behind it.
        public static void Destroy(Texture2D texture) { }
    }
}
