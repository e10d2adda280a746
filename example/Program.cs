using System;
using TwitchChatAPI;
using com.github.valrovia.MonsterHotkeys;

// Starts the stand-in game with the plugin, then hands each line "username: message" of standard
// input to the TwitchChatAPI stand-in as a chat message.
GameHost.Start(typeof(Plugin), AppContext.BaseDirectory);

string line;
while ((line = Console.ReadLine()) != null)
{
    var parts = line.Split(':', 2);
    if (parts.Length == 2)
    {
        API.Receive(parts[0].Trim(), parts[1].Trim());
    }
}
