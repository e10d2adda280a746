/*
 * Runs the config chat commands through Chat. !setconfig changes a bound entry and writes it to
 * the config file. !viewconfig lists a section or one key as padded rows. A command from another
 * user, with an unknown key, section or command, or without its leading ! produces no text and
 * changes nothing.
 */
using System.IO;
using System.Linq;
using Xunit;
using com.github.valrovia.MonsterHotkeys;

namespace MonsterHotkeys.Tests
{
    public class ChatCommandTests : GameTest
    {
        [Fact]
        public void SetConfigSetsTheEntryAndSavesIt()
        {
            // The section and key are typed in lower case, yet the HUD line names [General]
            // ExtendedLogging, so the match ignores case.
            var output = Chat("valrovia", "!setconfig general extendedlogging true");

            Assert.Contains("[HUD] ConfigEntry<Boolean> [General] ExtendedLogging set false -> true", output);
            Assert.True(Plugin.ConfigManager.ExtendedLogging.Value);
            Assert.Contains("ExtendedLogging = true", File.ReadAllText(Plugin.Instance.Config.ConfigFilePath));

            // ExtendedLogging goes back to false, the starting value that the theory below
            // asserts.
            Chat("valrovia", "!setconfig General ExtendedLogging false");
        }

        [Fact]
        public void ViewConfigShowsASectionAsAlignedRows()
        {
            Plugin.Instance.Config.Bind("Tests", "Speed", 5, "");
            Plugin.Instance.Config.Bind("Tests", "LongerName", "text", "");

            var rows = Chat("valrovia", "!viewconfig tests").Split('\n', System.StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(2, rows.Length);
            // Rows are aligned on the widest type and key. Int32 gets one extra space to line up
            // with String, and Speed gets six to line up with LongerName. Strings are shown quoted
            // and integers bare.
            Assert.Contains("ConfigEntry<Int32>  [Tests] Speed      = 5", rows[0]);
            Assert.Contains("ConfigEntry<String> [Tests] LongerName = \"text\"", rows[1]);
            Assert.Contains("ConfigEntry<Boolean> [General] ExtendedLogging = false", Chat("valrovia", "!viewconfig General ExtendedLogging"));
        }

        [Theory]
        [InlineData("someviewer", "!setconfig General ExtendedLogging true")]
        [InlineData("valrovia", "!viewconfig General NoSuchKey")]
        [InlineData("valrovia", "!setconfig General NoSuchKey true")]
        [InlineData("valrovia", "!viewconfig NoSuchSection")]
        [InlineData("valrovia", "!nosuchcommand General")]
        [InlineData("valrovia", "viewconfig General")]
        public void CommandsThatCannotRunGiveNoReply(string username, string message)
        {
            Assert.Equal("", Chat(username, message));
            Assert.False(Plugin.ConfigManager.ExtendedLogging.Value);
        }
    }
}
