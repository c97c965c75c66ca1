/*
 * Starts the Credits scene fresh through Game.Start in each test and checks it from outside. It
 * compares the texts drawn with those read from Sysdt/Credits.xml, checks which scene is loaded
 * after Elemental or after the scroll runs out, and reads the URLs Application records when drawn
 * lines are clicked. Holding P1 Attack brings later lines on screen and the end sooner.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace ElemensionalRift.Tests
{
    // "Credits": the marquees of Sysdt/Credits.xml scroll up; links open; Elemental or the end of the scroll leaves.
    public class CreditsTests
    {
        [Fact]
        public void HeadersAndNamesOfTheFileAppearInTheGui()
        {
            Game.Start("Credits");
            Game.Frames(1);
            // Read relative to the working directory, which Game's module initializer sets to the
            // test binaries' folder.
            XDocument file = XDocument.Load("Sysdt/Credits.xml");
            // Takes the Header, Message and Name elements at any depth; Value joins all the text
            // inside each element.
            string[] texts = file.Descendants().Where(e => e.Name == "Header" || e.Name == "Message" || e.Name == "Name").Select(e => e.Value).ToArray();
            Assert.Contains("Elemensional Rift (Alpha) v.0.6", texts);
            // Game.Drawn matches substrings of the last frame's texts; the text itself serves as
            // the failure message.
            foreach (string text in texts) Assert.True(Game.Drawn(text), text);
            Assert.True(Game.Drawn("Unity Technologies\t(Twitter: unity)"));
        }

        [Fact]
        public void ElementalReturnsToTitle()
        {
            Game.Start("Credits");
            Game.Frames(10);
            Game.Press("P1 Elemental");
            Assert.Equal("Title", Engine.LoadedScene);
        }

        [Fact]
        public void TheEndOfTheScrollReturnsToTitleSoonerWhileAttackIsHeld()
        {
            Game.Start("Credits");
            Input.SetButton("P1 Attack", true);
            // With Attack held, 270 frames leave the scroll running, and 20 more reach its end and
            // load Title.
            Game.Frames(270);
            Assert.Equal("Credits", Engine.LoadedScene);
            Game.Frames(20);
            Input.SetButton("P1 Attack", false);
            Assert.Equal("Title", Engine.LoadedScene);
        }

        [Fact]
        public void ClicksOnLinkLinesOpenThemAndPlainLinesAreLabels()
        {
            Game.Start("Credits");
            Input.SetButton("P1 Attack", true);
            Game.Frames(140);
            Input.SetButton("P1 Attack", false);
            // Single requires each line looked up here to be drawn exactly once on the last frame,
            // or it throws.
            Assert.Equal("Label", GUI.Drawn.Single(c => c.text == "Elemensional Rift team").kind);
            foreach (string line in new[] { "Elemensional Rift team", "Unity", "Unity Technologies\t(Twitter: unity)" })
            {
                Vector2 at = GUI.Drawn.Single(c => c.text == line).rect.center;
                // Clicks the centre of the line's rect, then runs one frame so the scene handles
                // the click before the next line's rect is read.
                GUI.Click(at.x, at.y);
                Game.Frames(1);
            }
            // The team line is a label and opens nothing, so only the two link lines are recorded,
            // in the order they were clicked.
            Assert.Equal(new[] { "https://unity.com/", "https://twitter.com/unity" }, Application.OpenedURLs);
        }
    }
}
