// Stand-in for Unity: sphere colliders, trigger messages, rigidbodies, the floor raycast, layers and the camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A sphere of the given radius around its object.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints { get; set; }

        /// <summary>
        /// The position is set at once, whereas Unity applies the move in the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void MoveRotation(Quaternion rotation)
        {
            transform.rotation = rotation;
        }
    }

    public static class Physics
    {
        /// <summary>Hits the horizontal plane, at its object's height, of each active collider on a layer in the mask; the nearest wins.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (Collider collider in Colliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0 || ray.direction.y == 0)
                {
                    continue;
                }
                float distance = (collider.transform.position.y - ray.origin.y) / ray.direction.y;
                if (distance >= 0 && distance <= maxDistance && (!hit || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = collider };
                    hit = true;
                }
            }
            return hit;
        }

        static List<Collider> Colliders()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy)
                {
                    colliders.AddRange(go.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
                }
            }
            return colliders;
        }

        /// <summary>A collider with a Rigidbody that newly overlaps a trigger sends OnTriggerEnter to both objects, again only after they parted.</summary>
        internal static void CheckTriggers()
        {
            List<Collider> colliders = Colliders();
            Engine.contacts.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
            foreach (Collider body in colliders)
            {
                if (body.GetComponent<Rigidbody>() == null)
                {
                    continue;
                }
                foreach (Collider trigger in colliders)
                {
                    if (!trigger.isTrigger || trigger.gameObject == body.gameObject)
                    {
                        continue;
                    }
                    Tuple<Collider, Collider> pair = Tuple.Create(body, trigger);
                    if (Vector3.Distance(body.transform.position, trigger.transform.position) >= body.radius + trigger.radius)
                    {
                        Engine.contacts.Remove(pair);
                    }
                    else if (Engine.contacts.Add(pair))
                    {
                        Enter(body.gameObject, trigger);
                        Enter(trigger.gameObject, body);
                    }
                }
            }
        }

        static void Enter(GameObject go, Collider other)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour b && !b.destroyed)
                {
                    Engine.Call(b, "OnTriggerEnter", other);
                }
            }
        }
    }

    /// <summary>Each new layer name gets the next free index, so a name means the same layer to the host and to the scripts.</summary>
    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>
        /// A name not yet known is added and given the next index, where Unity returns -1 for a
        /// layer that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                mask |= 1 << NameToLayer(layerName);
            }
            return mask;
        }

        internal static void Reset()
        {
            names.RemoveRange(1, names.Count - 1);
        }
    }

    /// <summary>Looks straight down; the screen is 1024 x 768 and 40 pixels make one unit on the floor.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The Camera's enabled flag is not checked here, while Unity returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject go = Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 eye = transform.position;
            Vector3 origin = new Vector3(eye.x + (position.x - Screen.width / 2) / 40, eye.y, eye.z + (position.y - Screen.height / 2) / 40);
            return new Ray(origin, new Vector3(0, -1, 0));
        }
    }
}
