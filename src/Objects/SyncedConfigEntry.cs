using BepInEx.Configuration;

namespace com.github.valrovia.MonsterHotkeys.Objects
{
    /// <summary>
    /// A bound config entry read and written through one place.
    /// </summary>
    public class SyncedConfigEntry<T>
    {
        private readonly ConfigEntry<T> _entry;

        public ConfigDefinition Definition => _entry.Definition;

        public T Value
        {
            get => _entry.Value;
            set => _entry.Value = value;
        }

        public SyncedConfigEntry(ConfigEntry<T> entry)
        {
            _entry = entry;
        }
    }
}
