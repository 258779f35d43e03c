/*
 * Stores and reads app settings as typed values in the context's default SharedPreferences, with
 * one key constant for each setting. Each setting has a setter that edits and applies one value,
 * and a getter that returns a default when the key is absent. Both return early when the context
 * is null, and the getters then return false, "" or 0. The per-category push getters fall back to
 * the master push switch when they are unset, and GAManager reads several of them to report push
 * settings. The registration id is stored encrypted through AESUtils, and the two Add methods
 * build counters on top of their get/set pairs.
 */
using Android.Content;
using Android.Preferences;

namespace GarviDor.Droid.Utils
{
    public class SharedPreferenceManager
    {
        #region プッシュ通知

        /// <summary>
        /// The key strings are what gets persisted. Changing a value here leaves data already saved
        /// under the old string unreachable, so existing installs would read the default instead.
        /// </summary>
        public static readonly string PreferenceKey_PushStatus = "PreferenceKey_PushStatus";
        public static readonly string PreferenceKey_InfantExaminationPushStatus = "PreferenceKey_InfantExaminationPushStatus";
        public static readonly string PreferenceKey_PregnancyExaminationPushStatus = "PreferenceKey_PregnancyExaminationPushStatus";
        public static readonly string PreferenceKey_VaccinePushStatus = "PreferenceKey_VaccinePushStatus";
        public static readonly string PreferenceKey_EventPushStatus = "PreferenceKey_EventPushStatus";

        /// <summary>
        /// String setting. Its getter returns a fixed default string when the key is absent.
        /// </summary>
        public static readonly string PreferenceKey_PushTime = "PreferenceKey_PushTime";

        /// <summary>
        /// Of these five reminder-timing keys, CurrentDay and ThreeDaysBefore default to true in
        /// their getters, while Yesterday, WeekBefore and MonthBefore default to false.
        /// </summary>
        public static readonly string PreferenceKey_CurrentDayPush = "PreferenceKey_CurrentDayPush";
        public static readonly string PreferenceKey_YesterdayPush = "PreferenceKey_YesterdayPush";
        public static readonly string PreferenceKey_ThreeDaysBeforePush = "PreferenceKey_ThreeDaysBeforePush";
        public static readonly string PreferenceKey_WeekBeforePush = "PreferenceKey_WeekBeforePush";
        public static readonly string PreferenceKey_MonthBeforePush = "PreferenceKey_MonthBeforePush";
        public static void SetPushStatus(Context context, bool isPushOn)
        {
            if (context == null) return;
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so a later Get in the same process already sees the new value.
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_PushStatus, isPushOn);
            editor.Apply();
        }

        public static bool GetPushStatus(Context context)
        {
            // A null context gives false, while a key that was never written gives true.
            if (context == null) return false;
            // The master push switch defaults to on, so a fresh install reads true.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_PushStatus, true);
        }

        public static void SetInfantExaminationPushStatus(Context context, bool isPushOn)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_InfantExaminationPushStatus, isPushOn);
            editor.Apply();
        }

        public static bool GetInfantExaminationPushStatus(Context context)
        {
            // With a null context this returns GetPushStatus(null), which is false.
            if (context == null) return GetPushStatus(context);
            // The default is the master switch, so an unset category follows it. If the master is
            // false and this key was never written, the result is false. Once
            // SetInfantExaminationPushStatus has written a value, that value is returned whatever
            // the master holds.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_InfantExaminationPushStatus, GetPushStatus(context));
        }

        public static void SetPregnancyExaminationPushStatus(Context context, bool isPushOn)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_PregnancyExaminationPushStatus, isPushOn);
            editor.Apply();
        }

        public static bool GetPregnancyExaminationPushStatus(Context context)
        {
            if (context == null) return GetPushStatus(context);
            // Uses the same fallback to the master switch as the infant examination getter.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_PregnancyExaminationPushStatus, GetPushStatus(context));
        }

        public static void SetVaccinePushStatus(Context context, bool isPushOn)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_VaccinePushStatus, isPushOn);
            editor.Apply();
        }

        public static bool GetVaccinePushStatus(Context context)
        {
            if (context == null) return GetPushStatus(context);
            // Uses the same fallback to the master switch: an unset vaccine key reports whatever
            // GetPushStatus returns.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_VaccinePushStatus, GetPushStatus(context));
        }

        public static void SetEventPushStatus(Context context, bool isPushOn)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_EventPushStatus, isPushOn);
            editor.Apply();
        }

        public static bool GetEventPushStatus(Context context)
        {
            if (context == null) return GetPushStatus(context);
            // Uses the same fallback to the master switch: an unset event key reports whatever
            // GetPushStatus returns.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_EventPushStatus, GetPushStatus(context));
        }

        public static void SetPushTime(Context context, string pushTime)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutString(PreferenceKey_PushTime, pushTime);
            editor.Apply();
        }

        public static string GetPushTime(Context context)
        {
            // A null context returns "", which differs from the fixed default string returned when
            // the key is absent.
            if (context == null) return "";
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreferenceKey_PushTime, "201501010800");
        }

        public static void SetCurrentDayPush(Context context, bool isPushOn)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_CurrentDayPush, isPushOn);
            editor.Apply();
        }

        public static bool GetCurrentDayPush(Context context)
        {
            if (context == null) return false;
            // Defaults to true when the key was never written.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_CurrentDayPush, true);
        }

        public static void SetYestodayPush(Context context, bool isPushOn)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_YesterdayPush, isPushOn);
            editor.Apply();
        }

        public static bool GetYestodayPush(Context context)
        {
            if (context == null) return false;
            // Defaults to false when unset, unlike the current-day reminder.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_YesterdayPush, false);
        }

        public static void SetThreeDaysBeforePush(Context context, bool isPushOn)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_ThreeDaysBeforePush, isPushOn);
            editor.Apply();
        }

        public static bool GetThreeDaysBeforePush(Context context)
        {
            if (context == null) return false;
            // Defaults to true when unset, like the current-day reminder.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_ThreeDaysBeforePush, true);
        }

        public static void SetWeekBeforePush(Context context, bool isPushOn)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_WeekBeforePush, isPushOn);
            editor.Apply();
        }

        public static bool GetWeekBeforePush(Context context)
        {
            if (context == null) return false;
            // Defaults to false when unset.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_WeekBeforePush, false);
        }

        public static void SetMonthBeforePush(Context context, bool isPushOn)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_MonthBeforePush, isPushOn);
            editor.Apply();
        }

        public static bool GetMonthBeforePush(Context context)
        {
            if (context == null) return false;
            // Defaults to false when unset, so a fresh install reports this reminder as off.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_MonthBeforePush, false);
        }
        #endregion

        public static readonly string PreferenceKey_AccessToken = "PreferenceKey_AccessToken";

        public static readonly string PreferenceKey_SharingCode = "PreferenceKey_SharingCode";

        public static readonly string PreferenceKey_Cookies = "PreferenceKey_Cookies";

        public static readonly string PreferenceKey_SessionId = "PreferenceKey_SessionId";

        public static readonly string PreferenceKey_AccessTokenForWeb = "PreferenceKey_AccessTokenForWeb";

        /// <summary>
        /// The stored string differs from the field name. GAManager reads this same key through
        /// Acr.Settings.
        /// </summary>
        public static readonly string PreferenceKey_UserID = "SettingServiceKey_UserID";

        public static readonly string PreferenceKey_GAOptOut = "Key_GAOptOut";

        public static readonly string PreferenceKey_DailyScheduleViewSource = "PreferenceKey_DailyScheduleViewSource";

        public static readonly string PreferenceKey_CalendarSelectedDate = "PreferenceKey_CalendarSelectedDate";

        public static readonly string PreferenceKey_RegistrationID = "PreferenceKey_RegistrationID";

        public static readonly string PreferenceKey_RegisteredTag = "PreferenceKey_RegisteredTag";

        public static readonly string PreferenceKey_CheckAppKilled = "PreferenceKey_CheckAppKilled";

        public static readonly string PreferenceKey_CheckOpenAppFirstTime = "PreferenceKey_CheckOpenAppFirstTime";

        public static readonly string PreferenceKey_IsShowedReviewpopup = "UserDefaultsKey_IsShowedReviewpopup";

        public static readonly string PreferenceKey_SubmitDiaryNumber = "UserDefaultsKey_SubmitDiaryNumber";

        public static readonly string PreferenceKey_SubmitAnniversaryNumber = "UserDefaultsKey_SubmitAnniversaryNumber";

        public static void SetSharingCode(Context context, string shareCode)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutString(PreferenceKey_SharingCode, shareCode);
            editor.Apply();
        }

        public static string GetSharingCode(Context context)
        {
            if (context == null) return "";
            // Returns "" both for a missing key and for a null context, so callers cannot tell
            // these two cases apart.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreferenceKey_SharingCode, "");
        }

        public static string GetCookies(Context context)
        {
            if (context == null) return "";
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreferenceKey_Cookies, "");
        }

        public static void SetCookies(Context context, string cookies)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutString(PreferenceKey_Cookies, cookies);
            editor.Apply();
        }

        public static void SetUserID(Context context, string userID)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutString(PreferenceKey_UserID, userID);
            editor.Apply();
        }

        public static string GetUserID(Context context)
        {
            if (context == null) return "";
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreferenceKey_UserID, "");
        }

        public static bool GetGAOptOut(Context context)
        {
            if (context == null) return false;
            // The stored opt-out flag reads false until SetGAOptOut(true) has been written.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_GAOptOut, false);
        }

        public static void SetGAOptOut(Context context, bool optout)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_GAOptOut, optout);
            editor.Apply();
        }

        public static void SetDailyScheduleViewSource(Context context, int dailyScheduleViewSource)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutInt(PreferenceKey_DailyScheduleViewSource, dailyScheduleViewSource);
            editor.Apply();
        }

        public static int GetDailyScheduleViewSource(Context context)
        {
            if (context == null) return 0;
            // Returns 0 both for a null context and for a missing key.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetInt(PreferenceKey_DailyScheduleViewSource, 0);
        }

        public static void SetCalendarSelectedDate(Context context, string selectedDate)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutString(PreferenceKey_CalendarSelectedDate, selectedDate);
            editor.Apply();
        }

        public static string GetCalendarSelectedDate(Context context)
        {
            if (context == null) return "";
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreferenceKey_CalendarSelectedDate, "");
        }

        public static void SetRegistrationID(Context context, string registrationID)
        {
            if (context == null) return;
            // The id is encrypted with AESUtils before it is written, so the stored string is
            // ciphertext and has to be read back through GetRegistrationID.
            var encryptedText = AESUtils.AESEncrypt(registrationID);
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutString(PreferenceKey_RegistrationID, encryptedText);
            editor.Apply();
        }

        public static string GetRegistrationID(Context context)
        {
            if (context == null) return "";

            // An absent key yields "", and that value is still passed through AESDecrypt.
            var encryptedText = PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreferenceKey_RegistrationID, "");
            return AESUtils.AESDecrypt(encryptedText);
        }

        public static void SetRegisteredTag(Context context, string registeredTag)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            // Stored as plain text, unlike the registration id.
            editor.PutString(PreferenceKey_RegisteredTag, registeredTag);
            editor.Apply();
        }

        public static string GetRegisteredTag(Context context)
        {
            if (context == null) return "";
            return PreferenceManager.GetDefaultSharedPreferences(context).GetString(PreferenceKey_RegisteredTag, "");
        }

        /// <summary>
        /// Acr.Settings.Settings.Local.Get<bool>(PreferenceKey_CheckAppKilled, false);として代替
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isAppKilled"></param>
        public static void SetAppIsKilled(Context context, bool isAppKilled)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_CheckAppKilled, isAppKilled);
            editor.Apply();
        }

        /// <summary>
        /// Acr.Settings.Settings.Local.Get<bool>(PreferenceKey_CheckAppKilled, false);として代替
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool GetAppIsKilled(Context context)
        {
            if (context == null) return false;
            // Defaults to false when never written.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_CheckAppKilled, false);
        }

        public static void SetOpenAppFirstTime(Context context, bool isFistTime)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_CheckOpenAppFirstTime, isFistTime);
            editor.Apply();
        }

        public static bool IsOpenAppFirstTime(Context context)
        {
            if (context == null) return false;
            // Defaults to true, so a fresh install reads true until SetOpenAppFirstTime(false) is
            // written. A null context returns false instead.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_CheckOpenAppFirstTime, true);
        }


        public static bool GetIsShowedReviewpopup(Context context)
        {
            if (context == null) return false;
            // Defaults to false, so the flag reads false until SetIsShowedReviewpopup(true) is
            // written.
            return PreferenceManager.GetDefaultSharedPreferences(context).GetBoolean(PreferenceKey_IsShowedReviewpopup, false);
        }

        public static void SetIsShowedReviewpopup(Context context, bool isShowedReviewpopup)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutBoolean(PreferenceKey_IsShowedReviewpopup, isShowedReviewpopup);
            editor.Apply();
        }

        public static void SetSubmitDiaryNumber(Context context, int submitDiaryNumber)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutInt(PreferenceKey_SubmitDiaryNumber, submitDiaryNumber);
            editor.Apply();
        }

        public static int GetSubmitDiaryNumber(Context context)
        {
            if (context == null) return 0;
            return PreferenceManager.GetDefaultSharedPreferences(context).GetInt(PreferenceKey_SubmitDiaryNumber, 0);
        }

        /// <summary>
        /// Example: a stored 4 becomes 5, and a counter never written reads 0 and stores 1. With a
        /// null context the read gives 0 and the write is skipped, so nothing is stored.
        /// </summary>
        public static void AddSubmitDiaryNumber(Context context)
        {
            var submittedNumber = GetSubmitDiaryNumber(context);
            submittedNumber++;
            SetSubmitDiaryNumber(context, submittedNumber);
        }

        public static void SetSubmitAnniversaryNumber(Context context, int submitAnniversaryNumber)
        {
            if (context == null) return;
            var editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            editor.PutInt(PreferenceKey_SubmitAnniversaryNumber, submitAnniversaryNumber);
            editor.Apply();
        }

        public static int GetSubmitAnniversaryNumber(Context context)
        {
            if (context == null) return 0;
            return PreferenceManager.GetDefaultSharedPreferences(context).GetInt(PreferenceKey_SubmitAnniversaryNumber, 0);
        }

        /// <summary>
        /// Uses the same counter pattern as the diary count: it reads 0 when unset, so the first
        /// call stores 1.
        /// </summary>
        public static void AddSubmitAnniversaryNumber(Context context)
        {
            var submittedNumber = GetSubmitAnniversaryNumber(context);
            submittedNumber++;
            SetSubmitAnniversaryNumber(context, submittedNumber);
        }
    }
}
