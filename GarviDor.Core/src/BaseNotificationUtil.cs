/*
 * Turns a list of scheduled local-notification parameters into registrations. The public method
 * filters the entries and numbers them, and a subclass override of the protected hook does the
 * actual registering. The ids passed to the hook run from 0 upward without gaps. The count used is
 * kept in a protected field for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GarviDor.Core.Utils;
using GarviDor.Core.Views;

namespace GarviDor.Core
{
    public abstract class BaseNotificationUtil
    {
        #region content and category key
        public static readonly string ContentKey = "BaseNotificationUtilContentKey";
        public static readonly string IDKey = "BaseNotificationUtilIDKey";
        public static readonly string CategoryKey = "BaseNotificationUtilCategoryKey";
        public static readonly string DateKey = "BaseNotificationUtilDateKey";
        public static readonly string ChildIDKey = "BaseNotificationUtilChildIDKey";
        public static readonly string ScheduleTypeKey = "BaseNotificationUtilScheduleTypeKey";
        public static readonly string VaccineRecordPromotionKey = "BaseNotificationUtilVaccineRecordPromotionKey";
        #endregion

        /// <summary>
        /// Holds the number of notifications registered by the last call that had a non-empty list.
        /// A null or empty list leaves the previous value in place.
        /// </summary>
        protected int _registedNotificationCount = 0;
        /// <summary>
        /// The cap counts the notifications actually registered; unparsable and past entries use
        /// up no slots.
        /// </summary>
        private static readonly int NotificationNumLimit = 64;

        public BaseNotificationUtil()
        {
        }

        public void RegistAllLocalNotification(List<LocalNotificationParam> list)
        {
            if (list == null || !list.Any()) { return; }

            var num = 0;
            // TakeWhile reads num afresh for each element, so entries skipped below use up no
            // slot. With 70 future entries, ids 0 to 63 are registered and the rest are never
            // examined.
            foreach (var notification in list.TakeWhile(_ => num < NotificationNumLimit))
            {
                var time = DateUtil.NullDate;
                try
                {
                    // The text must be exactly twelve digits in year, month, day, hour, minute
                    // order. Any other text is skipped.
                    time = DateTime.ParseExact(notification.NotificateDatetime, "yyyyMMddHHmm", null);
                }
                catch (FormatException)
                {
                    continue;
                }

                // 1. Skip if already passed
                if (time <= DateTime.Now) { continue; }

                // 2. Set Notification
                RegistLocalNotification(num, notification);
                num++;
            }
            _registedNotificationCount = num;
        }

        protected virtual void RegistLocalNotification(int id, LocalNotificationParam param)
        {
        }
    }
}
