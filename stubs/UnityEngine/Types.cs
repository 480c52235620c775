// Unity エンジンの代用品 (stand-in for the Unity engine, not Unity): 値の型、入力、音、保存
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero vector gives NaN components here, whereas Unity returns a zero vector when the
        /// length is too small.
        /// </summary>
        public Vector3 normalized => this * (1 / magnitude);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    }

    public struct Color32 {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time {
        public static float timeScale = 1;
    }

    public enum KeyCode { None, S, P }

    public static class Input {
        // ホストが1フレームだけ立てる
        public static int buttonDown = -1;
        public static KeyCode keyDown;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) => buttonDown == button;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    // 画面の1単位 = ワールドの1単位
    public class Camera : Component {
        /// <summary>
        /// Takes the first camera found, whereas Unity takes the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Engine.live.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Returns the screen position unchanged, whereas Unity projects it through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    // 音のデータはない: 名前だけ
    public class AudioClip {
        public string name;
    }

    public class AudioSource : Component {
        public float volume = 1;
        public bool mute;

        public void PlayOneShot(AudioClip clip) {
            if (!mute) {
                Console.WriteLine("♪ " + clip.name);
            }
        }
    }

    public class WaitForSeconds {
        public WaitForSeconds(float seconds) {
        }
    }

    // 作業フォルダの PlayerPrefs.txt に保存する
    public static class PlayerPrefs {
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Load() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Load().GetValueOrDefault(key);

        public static void SetInt(string key, int value) {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text = "New Text";
        public Color32 color;
    }
}
