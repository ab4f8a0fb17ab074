// A stand-in for the Unity engine (values and static services): not Unity's code, only what the game's scripts call.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// No ToString here, so a Vector2 prints its type name, unlike Unity's, which prints its
    /// components.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return "(" + EngineHost.Number(x) + ", " + EngineHost.Number(y) + ", " + EngineHost.Number(z) + ")";
        }
    }

    /// <summary>
    /// Empty, unlike Unity's Quaternion, which has x, y, z, w and rotation methods.
    /// </summary>
    public struct Quaternion
    {
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return "RGBA(" + EngineHost.Number(r) + ", " + EngineHost.Number(g) + ", " + EngineHost.Number(b) + ", " + EngineHost.Number(a) + ")";
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta)
            {
                return target;
            }
            return current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The top is excluded, as in Unity's integer overload.
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float deltaTime => EngineHost.deltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Input
    {
        public static bool GetKey(string name)
        {
            return EngineHost.held.ContainsKey(name);
        }

        public static bool GetKeyDown(string name)
        {
            return EngineHost.down.Contains(name);
        }
    }

    public static class Application
    {
        internal static int frameRate = -1;
        internal static string dataPath;

        public static int targetFrameRate
        {
            get { return frameRate; }
            set
            {
                if (value != frameRate)
                {
                    // Unity logs nothing on this set, but the stub prints each change of value.
                    EngineHost.Print("frame rate " + value);
                }
                frameRate = value;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
        }

        public static void Quit()
        {
            // Unity closes the player and ignores this in the editor, but the stub only prints and
            // sets the host's flag.
            EngineHost.Print("quit");
            EngineHost.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Print(Convert.ToString(message, CultureInfo.InvariantCulture));
        }
    }
}
