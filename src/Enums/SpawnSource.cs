/*
 * Names where a spawn request came from; Twitch is the only source.
 */
namespace com.github.valrovia.MonsterHotkeys.Enums
{
    public enum SpawnSource
    {
        Twitch
    }
}
