using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ElemensionalRift.Tests
{
    // Drives the real scenes through the engine stand-in's frame loop, as the host does.
    public static class Game
    {
        /// <summary>
        /// The port the proxy setting points at, where the tests' version server listens.
        /// </summary>
        public const int c_iVersionPort = 18723;

        /// <summary>
        /// Runs once, before any test in the assembly.
        /// </summary>
        [ModuleInitializer]
        internal static void Init()
        {
            // The version URL reaches the tests' own version server through the proxy setting.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + c_iVersionPort);
            // Relative paths such as "Sysdt/Credits.xml" resolve against the test output folder.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Scenes.GameScenes.RegisterAll();
        }

        /// <summary>
        /// Every test starts from the same engine, log, prefs and seed, so random draws repeat from
        /// run to run.
        /// </summary>
        public static void Start(string a_Scene, int a_iSeed = 1)
        {
            Engine.Reset();
            Debug.History.Clear();
            // Clears anything an earlier test saved.
            PlayerPrefs.DeleteAll();
            UnityEngine.Random.seed = a_iSeed;
            Engine.LoadScene(a_Scene);
        }

        public static void Frames(int a_iCount) { Engine.RunFrames(a_iCount); }

        // Presses a button (or key) for one frame.
        public static void Press(string a_Button)
        {
            Input.SetButton(a_Button, true);
            // One step only: the button is down for exactly one frame, then released.
            Engine.Step();
            Input.SetButton(a_Button, false);
        }
        public static void Press(KeyCode a_Key)
        {
            Input.SetKey(a_Key, true);
            Engine.Step();
            Input.SetKey(a_Key, false);
        }
        public static void Hold(string a_Axis, float a_fValue, int a_iFrames)
        {
            // The axis is set back to 0 afterwards, so the stick is never left held.
            Input.SetAxis(a_Axis, a_fValue);
            Frames(a_iFrames);
            Input.SetAxis(a_Axis, 0f);
        }

        // The text drawn by the GUI on the last frame.
        public static string[] Texts() { return GUI.Drawn.Where(c => c.text != null).Select(c => c.text).ToArray(); }
        /// <summary>
        /// Matches a substring of any drawn text, not only a whole text.
        /// </summary>
        public static bool Drawn(string a_Text) { return Texts().Any(t => t.Contains(a_Text)); }
        public static bool Logged(string a_Text) { return Debug.History.Any(l => l.Contains(a_Text)); }
        public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
        /// <summary>
        /// Only log lines that start with "Exception" fail this.
        /// </summary>
        public static void AssertNoExceptions() { Xunit.Assert.DoesNotContain(Debug.History, l => l.StartsWith("Exception")); }

        // The fighter in a slot; started at Gameplay, CharacterManager's fallback puts Drake in slot 0 and Kaizen in
        // slot 1, both players facing right.
        public static BelneTra.CharacterBase Fighter(int a_iSlot) { return Find<ERCharManager.CharacterManager>().getCharacterArray(a_iSlot).GetComponent<BelneTra.CharacterBase>(); }

        // Sets a fighter down at rest, by default standing on the ground (x = 30 has no roof above).
        public static void Place(BelneTra.CharacterBase a_Fighter, float a_fX, float a_fY = 2.375f)
        {
            a_Fighter.transform.position = new Vector3(a_fX, a_fY, 0f);
            // Velocity is zeroed so the fighter keeps no motion from before the move.
            a_Fighter.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
