// Stand-in for Unity's plain types and static services: vectors, Color, Plane, Screen, Time, Mathf,
// Input (the Player sets the pointer), Debug (writes to the log the Player prints) and WaitForSeconds.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Plane { }

    public static class Screen
    {
        /// <summary>
        /// Fixed here; Unity reports the real screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Time
    {
        /// <summary>
        /// Always Step, 1/32 s; in Unity it varies per frame.
        /// </summary>
        public static float deltaTime => Engine.Step;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output.Add("log: " + (message ?? "Null"));
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        // The stand-in has one scene, the active one, at index 0.
        public static int loadedLevel => 0;

        /// <summary>
        /// Ignores index and reloads the active scene, unlike Unity, which loads the scene at that
        /// index.
        /// </summary>
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(Engine.ActiveScene);
    }
}
