using System;
using System.Linq;
using BelneTraBust;
using BelneTraPanel;
using CharacterSelectionManager;
using PlayerSlot;
using UnityEngine;
using Xunit;

namespace ElemensionalRift.Tests
{
    // "FreePlay_Selection": cursors start on their players' ID buttons at (-10,7) (6,7) (-10,-1) (6,-1); play-style
    // buttons 4 to the right; panels 2x2 around the centre (Kaizen at (0,2), Drake at (2,-2)); play mode at (0,-5);
    // bar at (0,-7) with the arrows at x -2.5 and 2.5.
    public class SelectTests
    {
        /// <summary>
        /// Looked up on each use, since scenes are reloaded between and within tests.
        /// </summary>
        static CharSelectManager Manager { get { return Game.Find<CharSelectManager>(); } }
        /// <summary>
        /// Players are numbered from 1, the manager's slots from 0.
        /// </summary>
        static BustSelection Bust(int a_iPlayer) { return Manager.RequestSpecifiedBust(a_iPlayer - 1); }
        static CharSelectCursor Cursor(int a_iPlayer) { return Manager.m_Cursor[a_iPlayer - 1]; }

        // Moves a player's cursor by whole multiples of 0.2 (0.75 on the stick is 0.2 a frame), across then down.
        static void Move(int a_iPlayer, float a_fX, float a_fY)
        {
            // For example, 10 units is 50 frames at 0.75; a zero distance holds nothing for zero
            // frames.
            Game.Hold("P" + a_iPlayer + " Horizontal", Math.Sign(a_fX) * 0.75f, (int)Math.Round(Math.Abs(a_fX) / 0.2f));
            Game.Hold("P" + a_iPlayer + " Vertical", Math.Sign(a_fY) * 0.75f, (int)Math.Round(Math.Abs(a_fY) / 0.2f));
        }

        /// <summary>
        /// First throws if the label was not drawn, failing the test.
        /// </summary>
        static Color LabelColor(string a_Text) { return GUI.Drawn.First(c => c.text == a_Text).color; }

        static void Open()
        {
            Game.Start("FreePlay_Selection");
            Game.Frames(1);
        }

        [Fact]
        public void CursorsPreviewLockAndUnlockAndTheNamesFollow()
        {
            Open();
            Assert.False(Game.Drawn("Random"));
            Game.Press("P1 Attack");
            // Attack on a player's own ID button activates it, which shows "Random".
            Game.Press("P2 Attack");
            Assert.Equal(2, Game.Texts().Count(t => t == "Random"));

            // Hovering previews, Attack locks it in: the name turns from grey to black.
            Move(1, 10f, -5f);
            Assert.Equal(eCharacterPanel.eCPKaizen, Bust(1).getCharacter());
            Assert.False(Bust(1).getSelectedStatus());
            // The grey preview, red channel at half.
            Assert.Equal(0.5f, LabelColor("Kaizen").r, 3);
            Game.Press("P1 Attack");
            Assert.True(Bust(1).getSelectedStatus());
            Assert.Equal(Color.black, LabelColor("Kaizen"));

            // Locked, hovering changes nothing; Elemental unlocks it and the preview follows again.
            Move(1, 0f, -2f);
            Assert.True(Game.Drawn("Kaizen"));
            Game.Press("P1 Elemental");
            Assert.False(Bust(1).getSelectedStatus());
            Move(1, 0f, -2f);
            // P1 ends at (0,-2); P2 goes from (6,7) to Drake at (2,-2).
            Move(2, -4f, -9f);
            Assert.True(Vector3.Distance(new Vector3(0f, -2f, 0f), Cursor(1).transform.position) < 0.01f);
            Assert.True(Game.Drawn("Mana"));
            Assert.True(Game.Drawn("Drake"));
            Assert.False(Game.Drawn("Kaizen"));
        }

        [Fact]
        public void IDButtonsTurnOthersOnAndOffAndLendTheBustAndPlayStyleToggles()
        {
            Open();
            Game.Press("P2 Attack");
            Assert.True(Bust(2).getActiveStatus());

            // P1 on P2's ID button: off, then on again with P2's bust lent to P1's cursor.
            Move(1, 16f, 0f);
            Game.Press("P1 Attack");
            Assert.False(Bust(2).getActiveStatus());
            Assert.False(Game.Drawn("Random"));
            Game.Press("P1 Attack");
            Assert.True(Bust(2).getActiveStatus());
            Assert.Equal(2, Cursor(1).m_iModifyingPlayerID);

            // P1 picks Nekuen for P2, then gets its own bust back.
            Move(1, -4f, -7f);
            Game.Press("P1 Attack");
            Assert.Equal(eCharacterPanel.eCPNekuen, Bust(2).getCharacter());
            Assert.True(Bust(2).getSelectedStatus());
            // P1 never joined, so its own bust is locked.
            Assert.Equal(eCharacterPanel.eCPLocked, Bust(1).getCharacter());
            Assert.Equal(1, Cursor(1).m_iModifyingPlayerID);
            Assert.True(Game.Drawn("Nekuen"));

            // P2's play-style button toggles Player/AI.
            Move(2, 4f, 0f);
            Game.Press("P2 Attack");
            Assert.True(Bust(2).getPlayStyle());
            Game.Press("P2 Attack");
            Assert.False(Bust(2).getPlayStyle());
        }

        [Fact]
        public void PlayModeCyclesAndTheBarAndArrowsSetTheBottomLabel()
        {
            Open();
            Assert.True(Game.Drawn("Lives: 3"));

            // The bar sets the lives by where it is pressed (its middle: 50); the right arrow steps up.
            Move(1, 10f, -14f);
            Game.Press("P1 Attack");
            Assert.True(Game.Drawn("Lives: 50"));
            // Pressed just past either end of the extents the scene gives it (+-1.375), the lives stay within 1..99.
            foreach (float step in new[] { 1.4f, -2.8f })
            {
                // To x 1.4, then -1.4, each just past an end.
                Move(1, step, 0f);
                Game.Press("P1 Attack");
                // The bottom label is the first text drawn.
                Assert.InRange(int.Parse(Game.Texts()[0].Substring("Lives: ".Length)), 1, 99);
            }
            // From -1.4 to 2.4, on the right arrow at 2.5.
            Move(1, 3.8f, 0f);
            Game.Press("P1 Attack");
            Assert.True(Game.Drawn("Lives: 51"));

            // The play mode display cycles through the seven modes and back.
            Move(1, -2.4f, 2f);
            // The seventh press comes back to lives, still 51.
            foreach (string label in new[] { "Time-05:00", "Lives: 2", "Time- 03:00", "1* / 3", "Time-04:00", "Level: 10", "Lives: 51" })
            {
                Game.Press("P1 Attack");
                Assert.Equal(label, Game.Texts()[0]);
            }

            // The left arrow steps down.
            Move(1, -2.4f, -2f);
            Game.Press("P1 Attack");
            Assert.True(Game.Drawn("Lives: 50"));
        }

        [Fact]
        public void TheNextModeMovesTheBarButtonAndArrowsAndItsBarSetsItsValue()
        {
            Open();
            Transform button = GameObject.Find("Sub Setting Button").transform;
            Animator left = GameObject.Find("Left Arrow").GetComponent<Animator>();

            // The left arrow steps the lives down to 1, its end.
            Move(1, 10f, -12f);
            Move(1, -2.4f, -2f);
            Game.Press("P1 Attack");
            Game.Press("P1 Attack");
            Game.Frames(1);
            Assert.True(Game.Drawn("Lives: 1"));
            // At the bottom end the left arrow turns inactive.
            Assert.False(left.GetBool("Active"));

            // The timer mode: the button and the left arrow follow its value (9 of 1..118).
            Move(1, 2.4f, 2f);
            Game.Press("P1 Attack");
            Game.Frames(1);
            Assert.True(Game.Drawn("Time-05:00"));
            // 9 of 1..118 gives -1.375 + 2.75 * 8 / 117, about -1.187.
            Assert.Equal(-1.375f + 2.75f * 8f / 117f, button.position.x, 3);
            Assert.True(left.GetBool("Active"));

            // Its bar, pressed in the middle, sets the timer there.
            Move(1, 0f, -2f);
            Game.Press("P1 Attack");
            Assert.True(Game.Drawn("Time-30:00"));
            Assert.Equal(0f, button.position.x, 1);
        }

        [Fact]
        public void HoldingElementalForTwoPointFourSecondsLoadsTitle()
        {
            Open();
            SpriteRenderer exit = GameObject.Find("Exit Display").GetComponent<SpriteRenderer>();

            // Letting go counts the time back down.
            Input.SetButton("P1 Elemental", true);
            Game.Frames(120);
            Assert.True(exit.enabled);
            Input.SetButton("P1 Elemental", false);
            Game.Frames(60);
            Assert.False(exit.enabled);
            Input.SetButton("P1 Elemental", true);
            // 2.4 seconds is 144 frames: 120 held less 60 released leaves 60; 80 more reach 140,
            // and the title loads within the next 10.
            Game.Frames(80);
            Assert.Equal("FreePlay_Selection", Engine.LoadedScene);
            Game.Frames(10);
            Assert.Equal("Title", Engine.LoadedScene);
        }

        [Fact]
        public void ConfirmWaitsForTwoReadyAndEveryActivePlayer()
        {
            Open();
            Game.Press("P1 Attack");
            Game.Press("P2 Attack");
            Move(1, 10f, -5f);
            Game.Press("P1 Attack");

            // One ready player: Attack on the panel only locks in again.
            Game.Press("P1 Attack");
            Game.Press("P3 Attack");
            Move(2, -4f, -9f);
            Game.Press("P2 Attack");

            // Two ready, but P3 has joined and not picked.
            Assert.False(Manager.getReadyToProceed());
            // P2's second press on its panel would confirm, but P3 is still unpicked.
            Game.Press("P2 Attack");
            Game.Frames(1);
            Assert.Equal("FreePlay_Selection", Engine.LoadedScene);
            Assert.False(Game.Logged("Freeplay_BattlePrep"));
            Assert.False(PlayerPrefs.HasKey("FreeplaySelectionP1"));
        }

        [Fact]
        public void TwoLockedPlayersConfirmAndComingBackRestoresTheChoices()
        {
            Open();
            Game.Press("P1 Attack");
            Game.Press("P2 Attack");
            Move(1, 10f, -5f);
            Game.Press("P1 Attack");
            Move(2, -4f, -9f);
            Game.Press("P2 Attack");
            Game.Frames(1);
            Assert.True(Bust(1).m_Confirmation.GetComponent<SpriteRenderer>().enabled);

            // P1 switches to the timed mode, then P2 confirms on its panel.
            Move(1, 0f, -7f);
            Game.Press("P1 Attack");
            // Taken before the scene changes, to compare with after coming back.
            PlayerSlotObject pso = Game.Find<PlayerSlotObject>();
            Game.Press("P2 Attack");

            Assert.Equal("Freeplay_BattlePrep", Engine.LoadedScene);
            Assert.Equal(new[] { true, true, false, false }, Enumerable.Range(0, 4).Select(pso.getActiveStatus));
            Assert.Equal(eCMChar.eCMCKaizen, pso.getCharacter(0));
            Assert.Equal(eCMChar.eCMCDrake, pso.getCharacter(1));
            Assert.Equal(eCMInput.eCMIPlayer, pso.getInput(1));
            Assert.Equal(new[] { 0, 6, -2, -2 }, new[] { 1, 2, 3, 4 }.Select(p => PlayerPrefs.GetInt("FreeplaySelectionP" + p)));
            Assert.Equal(2f, PlayerPrefs.GetFloat("FreeplaySelectionMode"));

            // Coming back: the same slot object, the players, cursors and mode as they were left.
            Engine.LoadScene("FreePlay_Selection");
            Game.Frames(1);
            Assert.Same(pso, Game.Find<PlayerSlotObject>());
            Assert.Equal(eCharacterPanel.eCPKaizen, Bust(1).getCharacter());
            Assert.Equal(eCharacterPanel.eCPDrake, Bust(2).getCharacter());
            Assert.False(Bust(3).getActiveStatus());
            // Cursors come back near their panels, not on the panels' centres.
            Assert.Equal(new Vector3(-0.5f, 2.5f, 0f), Cursor(1).transform.position);
            Assert.Equal(new Vector3(2.5f, -1.5f, 0f), Cursor(2).transform.position);
            Assert.True(Game.Drawn("Time-05:00"));
            Assert.True(Game.Drawn("Kaizen"));
            Assert.True(Game.Drawn("Drake"));
        }
    }
}
