/*
 * Holds the data for one scheduled notification. That covers a numeric id and its string form, the
 * channel it is posted on, when it fires, its repeat interval, and its text, icon, status and
 * clearing option.
 */
using System;
using MIVEFEN.Notifications.Internal;

namespace MIVEFEN.Notifications
{
    public class Notification
    {
        int id;
        string idString;
        /// <summary>
        /// TimeToFire and MillisToRepeat start at DateTime.MinValue and 0 until set; no check ties
        /// them to each other or to the channel.
        /// </summary>
        DateTime timeToFire;
        long millisToRepeat;
        string status;
        string title;
        string content;
        string iconName;
        NotificationChannel channel;
        /// <summary>
        /// This flag starts true, so callers must set it to false to opt out.
        /// </summary>
        bool clearPreviousNotifications = true;

        public Notification(int id, NotificationChannel channel)
        {
            this.id = id;
            // The string form is computed once here. Id has a private setter that the class never
            // calls, so the two stay in step.
            this.idString = id.ToString();
            this.channel = channel;
        }

        public int Id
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

        public string IdString
        {
            get
            {
                return idString;
            }

            private set
            {
                idString = value;
            }
        }

        public DateTime TimeToFire
        {
            get
            {
                return timeToFire;
            }

            set
            {
                timeToFire = value;
            }
        }

        public long MillisToRepeat
        {
            get
            {
                return millisToRepeat;
            }

            set
            {
                millisToRepeat = value;
            }
        }

        public string Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
            }
        }

        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                title = value;
            }
        }

        public string Content
        {
            get
            {
                return content;
            }

            set
            {
                content = value;
            }
        }

        public string IconName
        {
            get
            {
                return iconName;
            }

            set
            {
                iconName = value;
            }
        }

        public bool ClearPreviousNotifications
        {
            get
            {
                return clearPreviousNotifications;
            }

            set
            {
                clearPreviousNotifications = value;
            }
        }

        public NotificationChannel Channel
        {
            get
            {
                return channel;
            }

            // Channel, like Id, is fixed at construction; this private setter is never called
            // here.
            private set
            {
                channel = value;
            }
        }
    }
}
