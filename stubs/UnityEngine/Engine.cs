// Unity エンジンの代用品 (stand-in for the Unity engine, not Unity): スクリプトが呼ぶものと、それが頼るエンジンの動きだけ
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class GameObject {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        // prefab はシーンに置かない
        public GameObject(string name, bool prefab = false) {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab) {
                Engine.live.Add(this);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.live.Find(o => o.name == name);

        /// <summary>
        /// A tag that nothing uses gives null in this stub, whereas Unity throws for a tag not
        /// defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.live.Find(o => o.tag == tag);
    }

    public class Component {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public int childCount => Engine.live.Count(o => o.transform.parent == this);
    }

    public class MonoBehaviour : Component {
        internal bool started;

        // コピーの名前は Unity と同じく "(Clone)" 付き
        public static GameObject Instantiate(GameObject original) {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            // Only this object's components are copied, member by member, and its children are not
            // copied, unlike Unity.
            copy.components = original.components.Select(c => c.Clone()).ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform = copy.GetComponent<Transform>();
            return copy;
        }

        // フレームの終わりに消える
        public static void Destroy(GameObject obj) {
            if (obj != null) {
                Engine.destroyed.Add(obj);
            }
        }
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
    }

    public class Collision {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;

        internal Collision(GameObject other) {
            gameObject = other;
        }
    }

    // ホスト (example/) が動かすところ
    public static class Engine {
        public static List<GameObject> live = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static string nextScene;

        public static void Frame() {
            StartAll();
            foreach (MonoBehaviour behaviour in Behaviours().ToList()) {
                Send(behaviour, "Update");
            }
            StartAll();
            // 当たり判定のない物理
            foreach (GameObject o in live) {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body != null) {
                    // Each frame moves the object by velocity times 0.02, scaled by timeScale.
                    // There is no gravity or collision, unlike a Unity Rigidbody, so contacts come
                    // only from Contact.
                    o.transform.position += body.velocity * (0.02f * Time.timeScale);
                }
            }
            live.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Input.buttonDown = -1;
            Input.keyDown = KeyCode.None;
            if (nextScene != null) {
                live.Clear();
                scenes[nextScene]();
                nextScene = null;
                StartAll();
            }
        }

        // 二つの物体の接触: ポーズ中は受け付けない
        public static bool Contact(GameObject a, GameObject b) {
            if (Time.timeScale == 0) {
                return false;
            }
            Collide(a, b);
            Collide(b, a);
            return true;
        }

        public static void Quit() {
            foreach (MonoBehaviour behaviour in Behaviours().ToList()) {
                Send(behaviour, "OnApplicationQuit");
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() => live.SelectMany(o => o.components.OfType<MonoBehaviour>());

        static void StartAll() {
            for (int i = 0; i < live.Count; i++) {
                foreach (MonoBehaviour behaviour in live[i].components.OfType<MonoBehaviour>().Where(b => !b.started)) {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        static void Collide(GameObject self, GameObject other) {
            foreach (MonoBehaviour behaviour in self.components.OfType<MonoBehaviour>().ToList()) {
                // The Collision argument is always passed here. Unity also accepts an
                // OnCollisionEnter without a parameter, which Invoke here would reject.
                Send(behaviour, "OnCollisionEnter", new Collision(other));
            }
        }

        // Unity と同じく private のメソッドにも送る
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments) {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, arguments);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // フレームの終わりに読み込む
        public static void LoadScene(string sceneName) {
            Engine.nextScene = sceneName;
        }
    }
}
