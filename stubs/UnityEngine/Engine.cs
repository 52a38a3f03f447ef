// Stand-in for the Unity engine's player loop: loads a behaviour into a fresh scene and runs its
// frames on game time (Awake, Start, Update, coroutines and Invoke), logging a script's exceptions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 32;
        const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine
        {
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int resume;
        }

        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<string> Output = new List<string>();
        public static MonoBehaviour Behaviour;
        public static string ActiveScene, RequestedScene;

        static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(int frame, Action call)> invokes = new List<(int, Action)>();

        public static bool Idle => routines.Count == 0 && invokes.Count == 0;

        public static void Load(Type type)
        {
            Objects.Clear();
            routines.Clear();
            invokes.Clear();
            RequestedScene = null;
            ActiveScene = type.Name;
            // Only this one behaviour receives Awake, Start and Update, whereas Unity sends them
            // to every active MonoBehaviour in the scene.
            Behaviour = (MonoBehaviour)GameObject.Find(type.Name).GetComponent(type);
            // Public fields are wired by name, each to the object of the same name, where Unity
            // fills them from the serialized scene.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.FieldType == typeof(GameObject))
                    field.SetValue(Behaviour, GameObject.Find(field.Name));
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                    field.SetValue(Behaviour, GameObject.Find(field.Name).GetComponent(field.FieldType));
                else if (field.FieldType == typeof(AudioClip))
                    field.SetValue(Behaviour, new AudioClip(field.Name));
            }
            Send("Awake");
            Send("Start");
        }

        // Runs at least the given number of frames, then on until nothing is pending or a scene is requested.
        public static void Run(int frames)
        {
            for (int i = 0; RequestedScene == null && (i < frames || !Idle); i++)
                Frame();
        }

        static void Frame()
        {
            frame++;
            Send("Update");
            foreach (Routine routine in routines.ToArray())
                if (routine.resume <= frame)
                    Resume(routine);
            foreach (var invoke in invokes.ToArray())
                if (invoke.frame <= frame)
                {
                    invokes.Remove(invoke);
                    Catch(invoke.call);
                }
        }

        static void Send(string message)
        {
            MethodInfo method = Behaviour.GetType().GetMethod(message, Methods);
            if (method != null)
                Catch(() =>
                {
                    // A message that returns an IEnumerator (an IEnumerator Start) runs as a coroutine.
                    if (method.Invoke(Behaviour, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
                        StartCoroutine(routine);
                });
        }

        public static void Catch(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Output.Add("error: " + e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Waits are counted in whole frames of Step rather than checked against elapsed time as in
        /// Unity: 0.1 s is 3.2 frames, rounded up to 4, and a null or zero yield waits one frame.
        /// </summary>
        static int After(float seconds) => frame + Math.Max(1, (int)Math.Ceiling(seconds / Step - 0.001));

        internal static void StartCoroutine(IEnumerator enumerator)
        {
            Routine routine = new Routine();
            routine.stack.Push(enumerator);
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            while (routine.stack.Count > 0)
            {
                IEnumerator top = routine.stack.Peek();
                bool more = false, failed = true;
                Catch(() =>
                {
                    more = top.MoveNext();
                    failed = false;
                });
                if (failed)
                    break;
                if (!more)
                {
                    routine.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    routine.stack.Push(nested);
                    continue;
                }
                routine.resume = After(top.Current is WaitForSeconds wait ? wait.seconds : 0);
                return;
            }
            routines.Remove(routine);
        }

        internal static void Invoke(MonoBehaviour target, string methodName, float time)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, Methods);
            invokes.Add((After(time), () => method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null)));
        }
    }
}
