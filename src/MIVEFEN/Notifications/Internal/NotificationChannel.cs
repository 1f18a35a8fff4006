/*
 * Describes a notification channel: a fixed id chosen at construction, plus settable importance,
 * display text, sound and vibration options.
 */
namespace MIVEFEN.Notifications.Internal
{
    public class NotificationChannel
    {
        /// <summary>
        /// Declaration order matters here. DoesImportanceAllowSounds compares the underlying
        /// values, so reordering or inserting members changes which levels allow sound.
        /// </summary>
        public enum ChannelImportance
        {
            None, Min, Low, Default, High
        };

        string id;
        /// <summary>
        /// Importance starts at Default, which already allows sound.
        /// </summary>
        ChannelImportance importance = ChannelImportance.Default;

        string displayName;
        string description;

        bool soundEnabled;
        string customSoundName;

        bool vibrationEnabled;

        /// <summary>
        /// Only the id is set here; every other setting keeps its field default (bools false,
        /// strings null) until it is set.
        /// </summary>
        public NotificationChannel(string id)
        {
            this.id = id;
        }

        public string Id
        {
            get
            {
                return id;
            }

            private set
            {
                id = value;
            }
        }

        public ChannelImportance Importance
        {
            get
            {
                return importance;
            }

            set
            {
                importance = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }

            set
            {
                displayName = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }

        public bool SoundEnabled
        {
            get
            {
                return soundEnabled;
            }

            set
            {
                soundEnabled = value;
            }
        }

        public string CustomSoundName
        {
            get
            {
                return customSoundName;
            }

            set
            {
                customSoundName = value;
            }
        }

        public bool VibrationEnabled
        {
            get
            {
                return vibrationEnabled;
            }
            set
            {
                vibrationEnabled = value;
            }
        }

        public bool DoesImportanceAllowSounds()
        {
            // Returns true for Default and High, and false for None, Min and Low. It reads only
            // importance, not SoundEnabled.
            return ((int)importance >= (int)ChannelImportance.Default);
        }
    }
}
