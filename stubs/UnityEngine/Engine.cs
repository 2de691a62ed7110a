// Stand-in for the Unity engine (UnityEngine), not the engine: the frame loop that calls the
// scripts, the values and attributes they read, and the little math they use. Nothing is drawn.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace UnityEngine
{
    // The engine's part each frame: Start once, then FixedUpdate, Update and LateUpdate, on each
    // live component of an active GameObject. The scripts declare these private, so they are found by name.
    public static class EngineLoop
    {
        private static readonly HashSet<Component> started = new HashSet<Component>();

        public static void Step(float deltaTime)
        {
            Application.isPlaying = true;
            Time.deltaTime = deltaTime;
            foreach (string method in new[] { "Start", "FixedUpdate", "Update", "LateUpdate" })
            {
                Component[] live = GameObject.all.SelectMany(go => go.components).ToArray();
                foreach (Component c in live)
                {
                    if (c.destroyed || !c.gameObject.activeSelf || (method == "Start" && !started.Add(c)))
                        continue;
                    c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            }
        }
    }

    public static class Application
    {
        public static bool isPlaying { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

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
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a * (1 - t) + b * t;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float t) => Math.Clamp(t, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
