/*
 * Checks the engine layer the game runs on: loading a text prefab from a Resources folder and
 * copying it, coroutine and WaitForSeconds timing, deferred destruction, and InvokeRepeating. Each
 * test points the engine at new temporary roots through NewRoots. Time then moves only when
 * EngineLoop.RunFrame is called, so the frame numbers and seconds in the asserts follow from how
 * many frames were run.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state (objects, frame clock, resource root) is global: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The target of the prefab text's field settings: object and transform references, a string,
    /// an int, a vector and a private serialized colour. awakes tells the loaded template from its
    /// copies.
    /// </summary>
    public class PrefabHolder : MonoBehaviour
    {
        public GameObject target;
        public Transform other;
        public string title;
        public int count;
        public Vector3 pos;
        [SerializeField] Color tint = Color.clear;
        public int awakes;
        public Color Tint { get { return tint; } }
        void Awake() { awakes++; }
    }

    public class Ticker : MonoBehaviour
    {
        /// <summary>
        /// -1 marks a step not yet reached. destroyed counts OnDestroy calls.
        /// </summary>
        public int resumedFrame = -1, startFrame = -1, destroyed;
        void Start() { startFrame = Time.frameCount; StartCoroutine(Run()); }
        /// <summary>
        /// Yielding an IEnumerator runs it as a nested step, so the wait starts only after Inner
        /// has finished.
        /// </summary>
        IEnumerator Run() { yield return Inner(); yield return new WaitForSeconds(0.1f); resumedFrame = Time.frameCount; }
        IEnumerator Inner() { yield return null; }
        void OnDestroy() { destroyed++; }
    }

    [Collection("Engine")]
    public class UnityEngineTests
    {
        /// <summary>
        /// Creates a temporary folder with Resources/UI, sets the engine's resource and data roots
        /// to it, and returns the Resources path that prefab files are written under.
        /// </summary>
        static string NewRoots()
        {
            string dir = Path.Combine(Path.GetTempPath(), "unity-tests-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Resources", "UI"));
            EngineLoop.Init(Path.Combine(dir, "Resources"), Path.Combine(dir, "Data"));
            return Path.Combine(dir, "Resources");
        }

        [Fact]
        public void PrefabViewLoadsAsTemplateAndInstantiateRemapsReferencesToTheCopy()
        {
            string res = NewRoots();
            // As used here, each line names a path in the prefab. !inactive deactivates that
            // object, and after a colon come a component type and field=value pairs, where @path
            // refers to an object inside the same prefab. The unknown component line shows that
            // loading still succeeds.
            File.WriteAllText(Path.Combine(res, "UI", "Panel.prefab.txt"),
                "# a test view\n" +
                "Root/Child !inactive\n" +
                "Root/Body : PrefabHolder target=@Root/Child other=@Root title=\"a b\" count=3 pos=(1,2,3) tint=#ff000080\n" +
                "Root/Body : NoSuchComponent x=1\n");

            var template = Resources.Load("UI/Panel") as GameObject;
            Assert.NotNull(template);
            Assert.Null(Resources.Load("UI/Missing"));
            var holder = template.transform.Find("Body").GetComponent<PrefabHolder>();
            // Loading does not run Awake on the template. Only the copy below reports a call.
            Assert.Equal(0, holder.awakes);
            Assert.Same(template.transform.Find("Child").gameObject, holder.target);

            // The copy gets new objects, and @ references that pointed inside the template now
            // point at the matching objects in the copy.
            var copy = (GameObject)Object.Instantiate(template);
            var copied = copy.GetComponentInChildren<PrefabHolder>();
            Assert.NotSame(holder, copied);
            Assert.Same(copy.transform.Find("Child").gameObject, copied.target);
            Assert.Same(copy.transform, copied.other);
            Assert.False(copied.target.activeSelf);
            Assert.Equal("a b", copied.title);
            Assert.Equal(3, copied.count);
            Assert.Equal(new Vector3(1, 2, 3), copied.pos);
            // The colour is read as RGBA hex: ff gives red 1, and 80 gives alpha 128/255.
            Assert.Equal(new Color(1, 0, 0, 128 / 255f), copied.Tint);
            Assert.Equal(1, copied.awakes);
            Assert.Equal(0, holder.awakes);
        }

        [Fact]
        public void CoroutineWithNestedYieldAndWaitForSecondsResumesOnTheRightFrame()
        {
            NewRoots();
            var ticker = new GameObject("ticker").AddComponent<Ticker>();
            // Start runs in this first frame and records Time.frameCount, which the resume frame
            // is measured from.
            EngineLoop.RunFrame();
            int start = ticker.startFrame;
            Assert.True(start > 0);
            // frame start+1 ends Inner's yield null; 0.1 s at 1/30 s a frame is three frames more
            for (int i = 0; i < 3; i++) { EngineLoop.RunFrame(); Assert.Equal(-1, ticker.resumedFrame); }
            EngineLoop.RunFrame();
            Assert.Equal(start + 4, ticker.resumedFrame);
            Object.Destroy(ticker.gameObject);
            EngineLoop.RunFrame();
        }

        [Fact]
        public void DestroyedObjectEqualsNullAfterTheFrameAndItsChildrenGoWithIt()
        {
            NewRoots();
            var parent = new GameObject("parent");
            var child = new GameObject("child").AddComponent<Ticker>();
            child.transform.SetParent(parent.transform);
            // Destroy is deferred, so the object still compares non-null until the frame has run.
            Object.Destroy(parent);
            Assert.True(parent != null);
            EngineLoop.RunFrame();
            Assert.True(parent == null);
            Assert.True(child == null);
            // Assert.False uses the GameObject's bool conversion, which is false once the object
            // is destroyed.
            Assert.False(child.gameObject);
            // OnDestroy ran once on the child, although only the parent was destroyed.
            Assert.Equal(1, child.destroyed);
            Assert.Null(GameObject.Find("parent"));
        }

        [Fact]
        public void InvokeRepeatingFiresOnItsScheduleUntilCancelled()
        {
            NewRoots();
            var counter = new GameObject("counter").AddComponent<Counter>();
            // First call after 0.1 s, then every 0.2 s. Tick is found by name, so it may be
            // private.
            counter.InvokeRepeating("Tick", 0.1f, 0.2f);
            for (int i = 0; i < 9; i++) EngineLoop.RunFrame();   // 0.3 s: fired at 0.1 and 0.3
            Assert.Equal(2, counter.ticks);
            counter.CancelInvoke("Tick");
            // With its only invocation cancelled the component has none pending, so IsInvoking()
            // with no name is false.
            Assert.False(counter.IsInvoking());
            for (int i = 0; i < 9; i++) EngineLoop.RunFrame();
            Assert.Equal(2, counter.ticks);
            // DestroyImmediate removes the object at once, with no frame needed.
            Object.DestroyImmediate(counter.gameObject);
        }
    }

    /// <summary>
    /// Counts calls to Tick, which InvokeRepeating reaches by name.
    /// </summary>
    public class Counter : MonoBehaviour
    {
        public int ticks;
        void Tick() { ticks++; }
    }
}
