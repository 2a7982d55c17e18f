/*
 * Checks that the game button starts the configured program from its own folder, adjusts its
 * Zone.Identifier stream and closes the window. Also checks how RunShortcut handles empty, missing
 * and present paths.
 */
using System;
using System.IO;
using KeyConfig.Util;
using Xunit;
using static KeyConfig.Tests.WorkFolder;

namespace KeyConfig.Tests
{
    /// <summary>
    /// ゲーム起動ボタン (ゲームの代替 game.sh は自分のフォルダの game.log に起動を記録します)
    /// </summary>
    public class GameTests
    {
        [Theory]
        [InlineData("3", "0")]
        [InlineData("2", "2")]
        public void GameButtonStartsTheGameInItsOwnFolderAndClosesTheWindow(string zoneId, string zoneIdAfter)
        {
            using (var folder = new WorkFolder())
            {
                string gameFolder = Path.Combine(folder.Path, "game");
                Directory.CreateDirectory(gameFolder);
                // With the game in a subfolder, the working folder and the game folder differ, so
                // the log shows which one the launch used.
                File.Move("game.sh", Path.Combine(gameFolder, "game.sh"));
                folder.EditDat("GameExePath=game.sh", "GameExePath=game/game.sh");
                // The ":Zone.Identifier" path names an alternate data stream of game.sh, written
                // in the INI form that RunShortcut reads.
                File.WriteAllText("game/game.sh:Zone.Identifier", "[ZoneTransfer]\r\nZoneId=" + zoneId + "\r\n");

                FormMain form = StartMain();
                Field<System.Windows.Forms.Button>(form, "buttonGame").PerformClick();
                // Waits up to 100 pumps of 50 ms, about five seconds, for the process to write its
                // log.
                for (int i = 0; i < 100 && !File.Exists("game/game.log"); i++)
                {
                    Pump(50);
                }
                Assert.Equal("started in " + gameFolder, File.ReadAllText("game/game.log").Trim());
                // Zone 3 is expected back as 0, while zone 2 is left alone.
                Assert.Equal(zoneIdAfter, new RunShortcut("game/game.sh").getZoneId());
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void GamePathThatIsEmptyIsRejectedAndOneThatNamesNoFileIsFound()
        {
            using (new WorkFolder())
            {
                Assert.Throws<ArgumentException>(() => new RunShortcut(""));
                Assert.False(new RunShortcut("missing.sh").checkFileExist());
                RunShortcut game = new RunShortcut("game.sh");
                Assert.True(game.checkFileExist());
                // A file with no Zone.Identifier stream gives the empty default from
                // EditorFile.ReadValue.
                Assert.Equal("", game.getZoneId());
            }
        }
    }
}
