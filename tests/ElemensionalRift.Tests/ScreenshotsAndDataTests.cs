/*
 * Tests that F5 in the Gameplay scene writes numbered PNG screenshots, and that the stage's data
 * slot loads character files or shows a failure label when one is missing. Screenshot content is
 * checked by reading pixels straight out of the written PNG bytes, without an image library.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

namespace ElemensionalRift.Tests
{
    // F5 on the Gameplay camera, and the stage's PlayerDataStorageSlot reading CharData/.
    public class ScreenshotsAndDataTests
    {
        /// <summary>
        /// Builds the path a screenshot with the given ID is expected at, relative to the working
        /// directory.
        /// </summary>
        static string Shot(int a_iID) { return Path.Combine("Screenshots", "Elemensional Rift (Alpha) v.0.6 " + a_iID + ".png"); }

        // The RGBA pixel at (x, y) from the top left of an 8-bit RGBA PNG with unfiltered rows, as EncodeToPNG writes.
        static byte[] Pixel(byte[] a_Png, int x, int y, out int a_iWidth, out int a_iHeight)
        {
            // Width and height are big-endian 32-bit values at the start of the IHDR data, which
            // follows the 8-byte signature and the chunk's 4-byte length and 4-byte type.
            a_iWidth = (a_Png[16] << 24) | (a_Png[17] << 16) | (a_Png[18] << 8) | a_Png[19];
            a_iHeight = (a_Png[20] << 24) | (a_Png[21] << 16) | (a_Png[22] << 8) | a_Png[23];
            // IHDR ends at byte 33 (8 signature + 4 length + 4 type + 13 data + 4 CRC), so the
            // next chunk is taken as IDAT, its data starts 8 bytes later, and it must hold all the
            // compressed image data.
            int idat = 33 + 8;
            int length = (a_Png[33] << 24) | (a_Png[34] << 16) | (a_Png[35] << 8) | a_Png[36];
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(new MemoryStream(a_Png, idat, length), CompressionMode.Decompress)) z.CopyTo(raw);
            // Each decompressed row is one filter byte then four bytes per pixel; at width 800,
            // pixel (10, 10) starts at 10 * 3201 + 1 + 40 = 32051.
            int at = y * (a_iWidth * 4 + 1) + 1 + x * 4;
            return raw.ToArray().Skip(at).Take(4).ToArray();
        }

        [Fact]
        public void F5WritesAWatermarkedScreenshotAndTheNextOneCountsOn()
        {
            // Removing old screenshots means the existence checks can only pass for files written
            // by this run.
            if (Directory.Exists("Screenshots")) Directory.Delete("Screenshots", true);
            Game.Start("Gameplay");
            Game.Frames(5);
            Game.Press(KeyCode.F5);
            Assert.True(File.Exists(Shot(0)));
            Game.Press(KeyCode.F5);
            Assert.True(File.Exists(Shot(1)));
            Assert.Equal(2, PlayerPrefs.GetInt("ScreenshotID"));

            int width, height;
            byte[] png = File.ReadAllBytes(Shot(0));
            // The centre pixel is the background sample that the corner pixels are compared
            // against.
            byte[] background = Pixel(png, 400, 300, out width, out height);
            Assert.Equal(new[] { 800, 600 }, new[] { width, height });
            // The icon at half opacity in the top left corner, the title at full opacity in the bottom right.
            Assert.True(Pixel(png, 10, 10, out width, out height)[0] > background[0]);
            Assert.True(Pixel(png, 10, 10, out width, out height)[0] < 255);
            Assert.Equal(new byte[] { 255, 255, 255, 255 }, Pixel(png, 790, 590, out width, out height));
            // A pixel at the top centre matching the background shows the watermark stays in the
            // corners.
            Assert.Equal(background, Pixel(png, 400, 10, out width, out height));
        }

        [Fact]
        public void WithNoBackgroundF5StillWritesAScreenshot()
        {
            Game.Start("Gameplay");
            Game.Frames(1);
            // With the background reference cleared, the capture must still complete and log its
            // message.
            Game.Find<GameplayCamera>().m_pFBackground = null;
            Game.Press(KeyCode.F5);
            Game.AssertNoExceptions();
            Assert.True(Game.Logged("Captured a screenshot!"));
        }

        [Fact]
        public void TheDataSlotReadsKaizensFiles()
        {
            Game.Start("Gameplay");
            Game.Frames(1);
            Assert.True(Game.Drawn("Data loaded."));
            PlayerDataStorageSlot slot = Game.Find<PlayerDataStorageSlot>();
            Assert.Equal(17.25f, slot.getCharStatContainer().MaxWalkingSpeed);
            Assert.Equal(2, slot.getCharStatContainer().MaxMidAirJumps);
            Assert.Equal(140f, slot.getCharStatContainer().DirectStats.ElementalAttack);
            Assert.Equal(4f, slot.getFrameDataContainer().MidAirJumpPreparationFrames);
            // Its eight attacks too: the up special, seventh, starts up in 16 frames.
            Assert.Equal(8, slot.getFrameDataContainer().AttackArray.Length);
            Assert.Equal("UpSpecial", slot.getFrameDataContainer().AttackArray[6].AttackName);
            Assert.Equal(16f, slot.getFrameDataContainer().AttackArray[6].StartUpFrames);
            Assert.Equal(new[] { 2, 3 }, slot.getItemValueContainer().Select(v => v.IDTag).ToArray());
        }

        [Fact]
        public void AMissingFileGivesTheFailedLabel()
        {
            string file = Path.Combine("CharData", "KaizenItem.xml");
            // The file is moved aside rather than deleted and is moved back in the finally block,
            // so later tests find it even if starting the scene throws.
            File.Move(file, file + ".away");
            try
            {
                Game.Start("Gameplay");
                Game.Frames(1);
            }
            finally { File.Move(file + ".away", file); }
            Assert.True(Game.Drawn("Data failed to load."));
            Assert.False(Game.Drawn("Data loaded."));
        }
    }
}
