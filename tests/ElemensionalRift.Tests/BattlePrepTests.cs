/*
 * Builds the select screen's slot object, loads Freeplay_BattlePrep, then steps frames and reads
 * the last frame's GUI calls and the live portrait renderers. StartWith resets the engine and
 * seeds Random before making the slot object, so nothing from an earlier test reaches the scene.
 * Game.Start is used without a slot object, and there the scene shows its own four-fighter
 * fallback. The checks rest on frame counts (no text through frame 30, text from frame 31,
 * Gameplay loaded on frame 346), portrait positions and GUI rect corners.
 */
using System.Linq;
using PlayerSlot;
using UnityEngine;
using Xunit;

namespace ElemensionalRift.Tests
{
    // "Freeplay_BattlePrep": F4AManager's slide-in, quotes from Sysdt/pbsuq.xml, names, and the move on to "Gameplay".
    public class BattlePrepTests
    {
        // The select screen's kept PlayerSlotObject, these characters in the first slots, then the scene.
        static void StartWith(params eCMChar[] a_Chars)
        {
            // The reset comes before the slot object is made, so that object is not cleared along
            // with the last test's state; seed 1 gives the same random draws on each run.
            Engine.Reset();
            Debug.History.Clear();
            UnityEngine.Random.seed = 1;
            GameObject go = new GameObject("Player Slot Object");
            // Marked to survive scene loads, so it is still there after Engine.LoadScene below
            // brings in the battle-prep scene.
            Object.DontDestroyOnLoad(go);
            PlayerSlotObject pso = go.AddComponent<PlayerSlotObject>();
            pso.Initialize();
            // Slots from index 0 up to the number of characters given are made active; the rest
            // stay as Initialize left them.
            for (int i = 0; i < a_Chars.Length; i++)
            {
                pso.setActiveStatus(i, true);
                pso.setCharacter(i, a_Chars[i]);
            }
            // Loaded only after the slots are filled, so the scene starts with these choices.
            Engine.LoadScene("Freeplay_BattlePrep");
        }

        /// <summary>
        /// Last picks the latest call that draws exactly this text; if there is none, LINQ's Last
        /// throws and the test fails there.
        /// </summary>
        static Rect RectOf(string a_Text) { return GUI.Drawn.Last(c => c.text == a_Text).rect; }
        /// <summary>
        /// Positions come out in the order the engine lists live renderers, and the tests compare
        /// them as ordered arrays, so they depend on that order.
        /// </summary>
        static Vector3[] Portraits(string a_Name) { return Engine.Live<Renderer>().Where(r => r.name == a_Name).Select(r => r.transform.position).ToArray(); }

        // "Gameplay", once asked for, loads.
        static bool GameplayAskedFor() { return Engine.LoadedScene == "Gameplay"; }

        [Fact]
        public void TwoPlayersGetEachOthersQuotesAndNamesAfterTheSlideIn()
        {
            StartWith(eCMChar.eCMCKaizen, eCMChar.eCMCDrake);
            // After 30 frames the slide-in is still running: no non-empty text is drawn yet, and
            // the two portraits sit at x -9 and 9.
            Game.Frames(30);
            Assert.DoesNotContain(Game.Texts(), t => t.Length > 0);
            Assert.Equal(new[] { new Vector3(-9f, -1.5f, 0f), new Vector3(9f, -1.5f, 0f) }, Portraits("2P Portrait(Clone)"));
            // Frame 31 is the first frame that draws quotes and names.
            Game.Frames(1);
            // Each quote names the other player: slot 0's quote is at y 60 and slot 1's at y 390,
            // with the names at x 10 and 560.
            Assert.Equal(60f, RectOf("Kaizen to Drake: Ready when you are, Drake!").y);
            Assert.Equal(390f, RectOf("Drake to Kaizen: Ready when you are, Kaizen!").y);
            Assert.Equal(10f, RectOf("Kaizen").x);
            Assert.Equal(560f, RectOf("Drake").x);
        }

        [Fact]
        public void ThreeAndFourPlayersTakeTheirLayouts()
        {
            // Three: side by side, each quoting the next, the last the first.
            StartWith(eCMChar.eCMCKaizen, eCMChar.eCMCHina, eCMChar.eCMCMana);
            Game.Frames(31);
            Assert.Equal(new[] { new Vector3(-10f, 0f, 0f), Vector3.zero, new Vector3(10f, 0f, 0f) }, Portraits("3P Portrait(Clone)"));
            Assert.Equal(0f, RectOf("Kaizen to Hina: Ready when you are, Hina!").x);
            Assert.Equal(200f, RectOf("Hina to Mana: Ready when you are, Mana!").x);
            Assert.Equal(400f, RectOf("Mana to Kaizen: Ready when you are, Kaizen!").x);

            // Four, started directly: F4AManager's own fallback, in two pairs, each quote on the side away from its portrait.
            Game.Start("Freeplay_BattlePrep");
            Game.Frames(31);
            Vector3[] portraits = Portraits("4P Portrait(Clone)");
            string[] names = { "Drake", "Nekuen", "Hina", "Miroi" };
            string[] quotes = { "Drake to Nekuen: Ready when you are, Nekuen!", "Nekuen to Drake: Ready when you are, Drake!",
                                "Hina to Miroi: Ready when you are, Miroi!", "Miroi to Hina: Ready when you are, Hina!" };
            // Portrait i pairs with names[i] and quotes[i]. Each portrait is 8 from the centre,
            // and its side sets the text's x: a left portrait (x < 0) puts its quote at 320 and
            // its name at 0, a right one at 20 and 580.
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(8f, Mathf.Abs(portraits[i].x));
                Assert.Equal(portraits[i].x < 0 ? 320f : 20f, RectOf(quotes[i]).x);
                Assert.Equal(portraits[i].x < 0 ? 0f : 580f, RectOf(names[i]).x);
            }
        }

        [Fact]
        public void GameplayIsAskedForAtFrame345()
        {
            Game.Start("Freeplay_BattlePrep");
            // After 345 frames the scene is still in place; the next frame, the 346th, loads
            // Gameplay.
            Game.Frames(345);
            Assert.False(GameplayAskedFor());
            Game.Frames(1);
            Assert.True(GameplayAskedFor());
            // Logged matches any history line that contains the word anywhere, not only lines that
            // start with it as Game.AssertNoExceptions requires.
            Assert.False(Game.Logged("Exception"));
        }
    }
}
