using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game as the start program runs it, once for the whole test run (the engine is global state): the
    /// host's scenes and prefabs, typed commands, settings in a temporary PlayerPrefs file.
    /// </summary>
    public static class Game
    {
        public static readonly StringWriter Output = new StringWriter();
        /// <summary>
        /// A new file name for each run keeps settings from an earlier run, or from another
        /// process, out of this one.
        /// </summary>
        public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "fruit-tests-" + Guid.NewGuid() + ".json");
        private static Driver driver;

        /// <summary>A new start of the program: what a fresh process has not got (store listeners) is dropped.</summary>
        public static void Restart(Action inSplash = null)
        {
            // Every public static field of StoreEvents is cleared, so handlers hooked by an
            // earlier start are not called alongside the new ones.
            foreach (FieldInfo f in typeof(StoreEvents).GetFields(BindingFlags.Public | BindingFlags.Static)) f.SetValue(null, null);
            // One driver serves the whole run, and each restart only starts it again.
            if (driver == null) driver = new Driver(Output);
            driver.Start(PrefsFile);
            // This runs while the splash scene is still up, before the wait for the menu.
            if (inSplash != null) inSplash();
            Until(() => Application.loadedLevelName == "MenuSreen", 10);
        }

        public static void Menu()
        {
            if (driver == null) Restart();
            // leave as a player would: out of save me, the shop and any pause
            if (SaveController.IsActive) Run("key Escape", "wait 0.1");
            if (GlobalContext.StoreActive) Run("click StoreController.OnClose");
            Assets.Scripts.Pause.PauseController.Resume();
            Go("MenuSreen");
        }

        public static void Go(string scene)
        {
            Application.LoadLevel(scene);
            // The load gets a tenth of a second of game time before the scene name is checked.
            driver.Wait(0.1f);
            Assert.Equal(scene, Application.loadedLevelName);
        }

        /// <summary>Runs typed commands and returns what the game printed meanwhile.</summary>
        public static string Run(params string[] lines)
        {
            // Only text written after this mark is returned: with 40 characters before and 55
            // after, it returns the last 15.
            int mark = Output.GetStringBuilder().Length;
            foreach (string line in lines) driver.Run(line);
            return Output.GetStringBuilder().ToString(mark, Output.GetStringBuilder().Length - mark);
        }

        public static object Get(string path) { return Driver.Get(path); }

        public static void Wait(float seconds) { driver.Wait(seconds); }

        public static void Until(Func<bool> done, float seconds)
        {
            // Time is counted in frames of game time, not on the clock, and a condition that is
            // already true returns without running a frame.
            for (float t = 0; !done(); t += Driver.FrameTime)
            {
                Assert.True(t < seconds, "waited " + seconds + " s in vain");
                Engine.Frame(Driver.FrameTime);
            }
        }

        /// <summary>From the menu through mode select to the play screen of the sliced mode fruit.</summary>
        public static void Play(string modeFruit, string screen)
        {
            Menu();
            Run("click MenuButtonClickEvent.OnPlayBtnClick", "wait 0.2", "slice " + modeFruit);
            Until(() => Application.loadedLevelName == screen, 10);
            Wait(0.5f);
        }

        /// <summary>Launches a fruit as FruitManager does, and waits until it is on screen.</summary>
        public static GameObject Launch(string name, bool isTeShu = false)
        {
            FruitManager manager = UnityEngine.Object.FindObjectOfType<FruitManager>();
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Fruit/" + name);
            typeof(FruitManager).GetMethod("addPrefab", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(manager, new object[] { prefab, isTeShu, name == "ZhaDan" });
            GameObject fruit = GlobalContext.Current.FruitBeCreateList.Last();
            Until(() => UnityEngine.Camera.main.WorldToScreenPoint(fruit.transform.position).y > 60, 3);
            return fruit;
        }

        public static void Slice(params GameObject[] fruits) { driver.Slice(fruits); }

        /// <summary>Stops the random waves, so that only the fruits a test launches fly.</summary>
        public static void Quiet() { UnityEngine.Object.FindObjectOfType<FruitManager>().enabled = false; }

        public static void NoErrors()
        {
            Assert.Empty(Engine.Errors);
        }
    }
}
