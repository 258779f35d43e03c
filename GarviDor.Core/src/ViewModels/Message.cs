/*
 * Keeps the app's user-facing Japanese alert, title and button texts as constants, grouped by
 * feature. The groups cover vaccine scheduling, login and profile, calendar memos, data sync,
 * online reservation, a Twitter login notice and account linking. Embedded \n breaks decide where
 * dialogs wrap, so edits must keep them where a line break is wanted.
 */
namespace GarviDor.Core.ViewModels
{
	public class Message
	{
		public const string VaccineScheduleDateReset = "予防接種の予定を改めて立て直します。\n※今の予定はリセットされます。";
		public const string VaccineScheduleDateSetted = "接種予定日を登録しました。";
		public const string VaccineCompleteDateSetted = "接種日を記録しました。";
		public const string LGVaccineScheduleCalendarDateError = "接種推奨時期の範囲外の日付が選択されています。このまま進める場合は、事前に必ず、かかりつけのお医者さんにご相談ください。";
		public const string VaccinationScheduleAlertMessage = "※この予防接種ワクチンに定められた標準接種期間の範囲外になります。";
		public const string VaccinationAlertMessage = "※初回接種のタイミングにより、標準の接種回数と異なる場合があります。かかりつけのお医者さんにご相談ください。";
		public const string VaccinationLegalAlertMessage = "※以下のワクチンは法定接種期間外の接種予定となり、接種が自己負担となる場合があります。詳しくは、かかりつけのお医者さんにご相談ください。";
		public const string LGVaccineScheduleCalendarDateLessTodayMessage = "本日以降の日付を入力してください。";
        public const string LGVaccineScheduleCalendarDateRangeMessage = "無効な範囲の予定日が指定されました。";
		public const string LoginProfileConfirmViewAlertMessage = "お客様のアカウントは既にWeb版で登録済みです。\nアプリ版にもデータは引き継がれているので、このままご利用いただけます。";
		/// <summary>
		/// Unlike the others, this one ends with a CRLF pair, so any text appended after it starts
		/// on a new line.
		/// </summary>
		public const string LoginProfileConfirmViewFailLoginAlertMessage = "プロフィール登録に失敗しました。\r\n";
		public const string CalendarNoMemoMessage = "全角500文字以内で入力してください";
		public const string CalendarMemoUploadFailed = "メモ登録に失敗しました";
		public const string BadRequestMessage = "データ同期に失敗しました。\n再度ログインしなおしてください。";
		public const string JiimoOnlineReservationAbandonEditingAlertTitle = "まだ予約は完了していません。\nこのページから移動しますか？";
		public const string JiimoOnlineReservationAbandonEditingAlertMessage = "このページから移動すると、予約情報は保存されません。再度予約をする場合は、最初からやり直す必要があります。";
		//Twitter Announce
		public const string TwitterAnnounceAlertTitle = "Twitterアカウントでログインを\nご利用のお客様へ";
		/// <summary>
		/// The long notice uses blank lines (\n\n) to separate paragraphs and ends with a note
		/// pointing to the account-linking entry in settings.
		/// </summary>
		public const string TwitterAnnounceAlertMessage = "Twitterログイン機能の提供を停止予定です。\n\nお手数ですが、引き続き本アプリをご利用いただくため「アカウント連携する」より必ず他アカウントと連携いただくようお願いいたします。\n連携いただいたアカウントで、引き続きログインが可能になります。停止日については、改めてお知らせさせていただきます。\n\n※「設定 > アカウント連携」より、いつでも連携可能です。";
		public const string TwitterAnnounceConfirmButtonTitle = "アカウント連携する";
		//ID Cooperation
		public const string IDCooperationUnavailableIDMessage = "既に利用中のアカウントのため、連携することができませんでした。\n別のアカウントで連携いただきますようお願いいたします。";
		public const string IDCooperationFinishedTitle = "連携を完了しました";
		public const string IDCooperationDeleteTitle = "連携を解除しますか？";
		public const string IDCooperationDeleteMessage = "解除するとこのアカウントでログインができなくなります。再設定はアカウント連携画面よりいつでも連携可能です。";
		public const string IDCooperationDeleteOkButtonTitle = "解除する";
		public const string IDCooperationDeleteCancelButtonTitle = "解除しない";
		public const string IDCooperationDeleteFinishedTitle = "連携を解除しました";
		public const string IDCooperationCloseButtonTitle = "閉じる";
	}
}
