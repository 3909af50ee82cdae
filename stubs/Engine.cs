// Stand-in for the Unity engine's player loop: a plain replacement, not Unity. It loads scenes
// through the builder that the host hands it and runs frames as Unity orders them: Start, physics
// with its trigger and contact messages, Update, coroutines, then destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static string activeScene;
        static Action<string> buildScene;
        static readonly List<(string scene, AsyncOperation operation)> loads = new List<(string, AsyncOperation)>();
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Starts anew at time 0 with the first scene, which build makes by its name.</summary>
        public static void Begin(Action<string> build, string firstScene)
        {
            buildScene = build;
            Time.time = 0;
            Input.held.Clear();
            Input.heldBefore.Clear();
            Load(firstScene);
        }

        /// <summary>One frame of Time.deltaTime with these keys held.</summary>
        public static void Frame(params KeyCode[] held)
        {
            Input.held = new HashSet<KeyCode>(held);
            StartNew();
            Physics();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Send(behaviour, "Update", null);
            }
            // A routine that waits on a scene load ends with its scene.
            foreach (var (owner, routine) in coroutines.ToList())
            {
                bool waiting = routine.Current is AsyncOperation;
                if (owner.gameObject.destroyed || (!waiting && !routine.MoveNext()))
                {
                    coroutines.Remove((owner, routine));
                }
            }
            foreach (GameObject gone in objects.Where(o => o.destroyed).ToList())
            {
                gone.transform.parent = null;
                foreach (Transform t in gone.transform.SelfAndDescendants())
                {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
            }
            // Loads go in the order asked; one held back by its allowSceneActivation holds back those
            // after it, as Unity's queue of scene loads does.
            if (loads.Count > 0 && (loads[0].operation == null || loads[0].operation.allowSceneActivation))
            {
                Load(loads[0].scene);
            }
            Time.time += Time.deltaTime;
            Input.heldBefore = Input.held;
        }

        /// <summary>A name may come with its folder: "Scenes/Ending" is the scene "Ending".</summary>
        internal static void RequestLoad(string sceneName, AsyncOperation operation)
        {
            loads.Add((Path.GetFileName(sceneName), operation));
        }

        // The old scene's objects go without messages; the new scene's Start runs before anything
        // can look at it or click it, as it does in Unity before the first rendered frame.
        static void Load(string sceneName)
        {
            foreach (GameObject old in objects)
            {
                old.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            triggers.Clear();
            contacts.Clear();
            loads.Clear();
            activeScene = sceneName;
            buildScene(sceneName);
            StartNew();
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void StartNew()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
        }

        // Each body moves by velocity × deltaTime, first along x, then along y, as far as the solid
        // colliders let it; a blocked move is a contact. Trigger overlaps that begin or end, also
        // by a destroy, send their messages.
        static void Physics()
        {
            List<GameObject> live = objects.Where(o => !o.destroyed).ToList();
            List<Collider2D> colliders = live.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var bodies = live.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in bodies)
            {
                Collider2D self = body.gameObject.GetComponent<Collider2D>();
                Move(body.transform, self, 0, body.velocity.x * Time.deltaTime, colliders, touching);
                Move(body.transform, self, 1, body.velocity.y * Time.deltaTime, colliders, touching);
            }
            foreach (var pair in touching)
            {
                SendBoth(pair, contacts.Contains(pair) ? "OnCollisionStay2D" : "OnCollisionEnter2D", new Collision2D());
            }
            foreach (var pair in contacts.Where(p => !touching.Contains(p)))
            {
                SendBoth(pair, "OnCollisionExit2D", new Collision2D());
            }
            contacts = touching;

            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b, 0) && Overlap(a, b, 1)
                        && bodies.Any(body => body.gameObject == a.gameObject || body.gameObject == b.gameObject))
                    {
                        overlapping.Add((a, b));
                    }
                }
            }
            foreach (var pair in overlapping.Where(p => !triggers.Contains(p)))
            {
                SendBoth(pair, "OnTriggerEnter2D", null);
            }
            foreach (var pair in triggers.Where(p => !overlapping.Contains(p)))
            {
                SendBoth(pair, "OnTriggerExit2D", null);
            }
            triggers = overlapping;
        }

        static float Along(Vector3 v, int axis) => axis == 0 ? v.x : v.y;
        static float Along(Vector2 v, int axis) => axis == 0 ? v.x : v.y;

        static bool Overlap(Collider2D a, Collider2D b, int axis) =>
            Math.Abs(Along(a.transform.position, axis) - Along(b.transform.position, axis)) < (Along(a.size, axis) + Along(b.size, axis)) / 2;

        static void Move(Transform moved, Collider2D self, int axis, float distance, List<Collider2D> colliders, HashSet<(Collider2D, Collider2D)> touching)
        {
            float from = Along(moved.position, axis), to = from + distance;
            var stops = new List<(Collider2D other, float at)>();
            foreach (Collider2D other in colliders)
            {
                if (self == null || distance == 0 || other.isTrigger || other.gameObject == self.gameObject
                    || !Overlap(self, other, 1 - axis) || Overlap(self, other, axis))
                {
                    continue;
                }
                float gap = (Along(self.size, axis) + Along(other.size, axis)) / 2;
                float face = Along(other.transform.position, axis) - Math.Sign(distance) * gap;
                if (distance > 0 ? face < to && face >= from : face > to && face <= from)
                {
                    stops.Add((other, face));
                }
            }
            if (stops.Count > 0)
            {
                to = distance > 0 ? stops.Min(s => s.at) : stops.Max(s => s.at);
                foreach (var stop in stops.Where(s => s.at == to))
                {
                    touching.Add((self, stop.other));
                }
            }
            Vector3 position = moved.position;
            moved.position = axis == 0 ? new Vector3(to, position.y, position.z) : new Vector3(position.x, to, position.z);
        }

        // A trigger message names the other collider; both objects' behaviours get it by name.
        static void SendBoth((Collider2D a, Collider2D b) pair, string message, Collision2D collision)
        {
            Send(pair.a.gameObject, message, collision ?? (object)pair.b);
            Send(pair.b.gameObject, message, collision ?? (object)pair.a);
        }

        static void Send(GameObject target, string message, object argument)
        {
            if (target.destroyed)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, argument);
            }
        }

        static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            object[] arguments = method?.GetParameters().Length == 1 ? new[] { argument } : null;
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
