/*
 * Push notification category keys as string constants, each value spelling its own field name;
 * because they are const, callers compile the values in.
 */
namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// プッシュ通知カテゴリー
    /// </summary>
    public static class NotificationTypes
    {
        public const string Program = "Program"; //予防接種

        public const string Operation = "Operation"; //予定

        public const string Suitable = "Suitable"; //おすすめ                                        

        /// <summary>
        /// NoVaccine is a separate key from Suitable, though both comments mention おすすめ.
        /// </summary>
        public const string NoVaccine = "NoVaccine"; //おすすめ通知

        public const string Event = "Event"; //イベント                                                       

        public const string Jiimo = "Jiimo"; //予防接種Jiimo  

        public const string Hospital = "Hospital";//医療

        /// <summary>
        /// JiimoOnline is its own key, distinct from Jiimo.
        /// </summary>
        public const string JiimoOnline = "JiimoOnline";//予防接種Jiimo
    }
}
