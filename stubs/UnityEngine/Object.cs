// Stand-in for the Unity engine (not rebuilt here): objects, components and the transform tree.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {

        static readonly List<Object> destroyedThisFrame = new List<Object> ();

        bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool (Object obj) {
            return obj != null && !obj.destroyed;
        }

        /// <summary>
        /// Copies the GameObject tree that original belongs to and returns the copy's counterpart of original.
        /// </summary>
        public static T Instantiate<T> (T original) where T : Object {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Copy (source, null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;

            // No Awake is sent to the copy's behaviours in this stub. Unity calls Awake on an
            // active copy's behaviours during Instantiate.
            if (original is GameObject) {
                return (T)(Object)copy;
            }
            return (T)(Object)copy.components[source.components.IndexOf ((Component)(Object)original)];
        }

        static GameObject Copy (GameObject source, Transform parent) {
            GameObject copy = new GameObject (source.name);
            copy.tag = source.tag;
            copy.SetActive (source.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;

            for (int i = 1; i < source.components.Count; i++) {
                Component component = (Component)source.components[i].MemberwiseClone ();
                component.gameObject = copy;
                copy.components.Add (component);
            }
            foreach (Transform child in source.transform) {
                Copy (child.gameObject, copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Destroys obj once the frame ends, as the engine does.
        /// </summary>
        public static void Destroy (Object obj) {
            destroyedThisFrame.Add (obj);
        }

        /// <summary>
        /// Ends the frame for the host: what was destroyed during it leaves its parent.
        /// </summary>
        public static void EndFrame () {
            foreach (Object obj in destroyedThisFrame) {
                if (obj is GameObject gameObject) {
                    gameObject.transform.parent?.children.Remove (gameObject.transform);
                    MarkDestroyed (gameObject);
                }
                obj.destroyed = true;
            }
            destroyedThisFrame.Clear ();
        }

        static void MarkDestroyed (GameObject gameObject) {
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components) {
                component.destroyed = true;
            }
            foreach (Transform child in gameObject.transform) {
                MarkDestroyed (child.gameObject);
            }
        }
    }

    public class GameObject : Object {

        internal readonly List<Component> components = new List<Component> ();

        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public GameObject (string name) {
            this.name = name;
            AddComponent<Transform> ();
        }

        public Transform transform {
            get { return (Transform)components[0]; }
        }

        /// <summary>
        /// Only the flag changes in this stub. Unity also sends OnEnable or OnDisable to the
        /// object's behaviours.
        /// </summary>
        public void SetActive (bool value) {
            activeSelf = value;
        }

        public T GetComponent<T> () {
            foreach (Component component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return default (T);
        }

        public T AddComponent<T> () where T : Component, new() {
            T component = new T ();
            component.gameObject = this;
            components.Add (component);
            return component;
        }

        /// <summary>
        /// Calls the method of that name, public or not, on each MonoBehaviour of the object.
        /// </summary>
        public void SendMessage (string methodName) {
            // Nothing happens in this stub when no behaviour has the method. With its default
            // options, Unity's SendMessage logs an error when there is no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ()) {
                MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
                method?.Invoke (behaviour, null);
            }
        }
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public string tag {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T> () {
            return gameObject.GetComponent<T> ();
        }
    }

    public class MonoBehaviour : Component {
    }

    public class Collider : Component {

        public bool isTrigger;
    }

    /// <summary>
    /// The world position is the parent's world position plus the local position.
    /// </summary>
    public class Transform : Component, IEnumerable {

        internal readonly List<Transform> children = new List<Transform> ();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 worldPosition = position;
                parentTransform?.children.Remove (this);
                parentTransform = value;
                parentTransform?.children.Add (this);
                position = worldPosition;
            }
        }

        public Vector3 position {
            // The parent's rotation plays no part in this stub. In Unity, localPosition lies in
            // the parent's rotated and scaled space.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount {
            get { return children.Count; }
        }

        public Transform GetChild (int index) {
            return children[index];
        }

        public Transform FindChild (string name) {
            return children.Find (child => child.name == name);
        }

        public IEnumerator GetEnumerator () {
            return children.GetEnumerator ();
        }
    }
}
