/*
 * Stand-in for the engine's UI package (UnityEngine.UI), scene management, navigation (AI) and
 * event-system namespaces: the components keep their values, Button.onClick holds the handler the
 * host wires from the scene, and SceneManager loads through the engine loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action a) => listeners.Add(a);
        public void Invoke() { foreach (var a in listeners.ToList()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Outline : Behaviour
    {
        public Color effectColor = Color.black;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveSceneName, buildIndex = Engine.ActiveSceneIndex };
        public static void LoadScene(string name) => Engine.RequestLoad(Engine.SceneIndex(name));
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves its object straight toward the destination at its speed while enabled.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;

        public bool SetDestination(Vector3 target) { destination = target; return true; }

        void Update()
        {
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }

    public class NavMeshObstacle : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.AI
{
    /// <summary>Nothing to bake: the navigation agents here move in straight lines.</summary>
    public class NavMeshSurface : MonoBehaviour
    {
        public void BuildNavMesh() { }
    }
}
