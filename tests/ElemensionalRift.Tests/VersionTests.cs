/*
 * Each test serves a version document, or none, on Game.c_iVersionPort, starts the title scene,
 * and checks which status line is drawn or logged. Document builds the XML reply from a version, a
 * subversion and a key code. TitleWithServer keeps the server open only while the scene starts and
 * runs two frames. The cases cover a matching reply, a higher subversion, a wrong key code, text
 * that is not version data, and no server at all.
 */
using Xunit;

namespace ElemensionalRift.Tests
{
    // VersionControlManager on the title screen, against the stand-in version server.
    public class VersionTests
    {
        static string Document(int a_iVersion, int a_iSubVersion, string a_sKeyCode)
        {
            // Version and SubVersion go in as plain integers; for example 0 and 6 show up as
            // "Version 0.6" in the verified message.
            return "<VersionData><Software>Elemensional Rift</Software><Developer>Elemensional Rift team</Developer>" +
                   "<Version>" + a_iVersion + "</Version><SubVersion>" + a_iSubVersion + "</SubVersion>" +
                   "<Status>Alpha</Status><KeyCode>" + a_sKeyCode + "</KeyCode></VersionData>";
        }

        static void TitleWithServer(string a_Document)
        {
            // The server is disposed when the using block ends, so the title's request has to be
            // answered within these two frames.
            using (new VersionServer.Server(Game.c_iVersionPort, () => a_Document))
            {
                Game.Start("Title");
                Game.Frames(2);
            }
        }

        [Fact]
        public void MatchingDataIsVerified()
        {
            TitleWithServer(Document(0, 6, "YOUR_VERSION_KEY_CODE"));
            Assert.True(Game.Drawn("Version 0.6 (Alpha build) is verified and current with server!"));
        }

        [Fact]
        public void AHigherVersionIsOutdated()
        {
            // The server reports subversion 7 against the game's 0.6, so the title reports itself
            // as outdated.
            TitleWithServer(Document(0, 7, "YOUR_VERSION_KEY_CODE"));
            Assert.True(Game.Drawn("This version is outdated!"));
        }

        [Fact]
        public void AWrongKeyCodeIsRejected()
        {
            // The version matches but the KeyCode differs, so the read is rejected and the
            // fallback warning is drawn.
            TitleWithServer(Document(0, 6, "SOMETHING_ELSE"));
            Assert.True(Game.Logged("Invalid key code!"));
            Assert.True(Game.Drawn("Unable to find version control data!"));
        }

        [Fact]
        public void TextThatIsNotVersionDataGivesTheWarning()
        {
            TitleWithServer("<html><body>Not Found</body></html>");
            Assert.True(Game.Logged("Version control data invalid and aborting read attempt."));
            Assert.True(Game.Drawn("Unable to find version control data!"));
        }

        [Fact]
        public void NoServerGivesTheWarning()
        {
            // No server is opened here, so the request fails and the same warning appears as for a
            // bad document.
            Game.Start("Title");
            Game.Frames(2);
            Assert.True(Game.Logged("Error acquiring version control data."));
            Assert.True(Game.Drawn("Unable to find version control data!"));
        }
    }
}
