/*
 * Runs the title scene through the Game harness to check the intro's timing, that a key press
 * skips it, how vertical input moves the menu highlight, and which menu entries load which scenes.
 * Each test restarts the scene with Game.Start("Title") and advances frame by frame.
 */
using UnityEngine;
using Xunit;

namespace ElemensionalRift.Tests
{
    public class TitleTests
    {
        [Fact]
        public void IntroCompletesIntoTheMenu()
        {
            Game.Start("Title");
            Game.Frames(60);
            // At 60 frames the intro is still running, so the menu's CREDITS entry is not drawn
            // yet; by 270 frames all three entries are.
            Assert.False(Game.Drawn("CREDITS"));
            Game.Frames(210);
            Assert.True(Game.Drawn("TRAINING  DOJO"));
            Assert.True(Game.Drawn("OPTIONS"));
            Assert.True(Game.Drawn("CREDITS"));
        }

        [Fact]
        public void AKeySkipsTheIntro()
        {
            Game.Start("Title");
            Game.Frames(10);
            Game.Press("P1 Jump");
            Game.Frames(1);
            Assert.True(Game.Drawn("CREDITS"));
        }

        [Fact]
        public void VerticalMovesTheHighlightAndTrainingIsNotAvailable()
        {
            Game.Start("Title");
            Game.Frames(210);
            Assert.True(Game.Drawn("</size>"));
            Assert.True(Game.Drawn("TRAINING  DOJO"));
            // Holding down for 8 frames moves the highlight off TRAINING  DOJO, which changes the
            // drawn text so BATTLE appears instead.
            Game.Hold("P1 Vertical", -1f, 8);
            Game.Frames(1);
            Assert.True(Game.Drawn("BATTLE"));
            Assert.False(Game.Drawn("TRAINING  DOJO"));
            // Attack on this entry only logs a message; two frames later the title scene is still
            // the one loaded.
            Game.Press("P1 Attack");
            Assert.True(Game.Logged("Menu option is not available yet"));
            Game.Frames(2);
            Assert.Equal("Title", Engine.LoadedScene);
        }

        [Fact]
        public void AttackOnBattleAndCreditsLoadsTheirScenes()
        {
            Game.Start("Title");
            Game.Frames(210);
            // With no vertical input, the entry highlighted after the intro is the one whose
            // Attack loads FreePlay_Selection.
            Game.Press("P1 Attack");
            Game.Frames(1);
            Assert.Equal("FreePlay_Selection", Engine.LoadedScene);

            Game.Start("Title");
            Game.Frames(210);
            // Holding up for 8 frames moves the highlight onto the entry that loads Credits.
            Game.Hold("P1 Vertical", 1f, 8);
            Game.Press("P1 Attack");
            Game.Frames(1);
            Assert.Equal("Credits", Engine.LoadedScene);
        }
    }
}
