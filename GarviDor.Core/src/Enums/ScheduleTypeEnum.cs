namespace GarviDor.Core.Enums
{
    /// <summary>
    /// スケジュール一覧画面での表示種別
    /// </summary>
    public enum ScheduleTypeEnum
    {
        /// <summary>
        /// 当日スケジュールのみ(この日の予定がない場合は、「今日はお子様が参加される予定はありません」を表示)
        /// </summary>
        OnlyCurrentDaySchedule,

        /// <summary>
        /// すべてのスケジュール(次回の予定がない場合は、「現在の予定はありません」を表示)
        /// </summary>
        AllSchedule,

        /// <summary>
        /// 当日スケジュールを一番上に表示し、その下にその他のスケジュールを表示
        /// </summary>
        MixedSchedule,

        /// <summary>
        /// スケジュールがない場合(「スケジュールは見つかれませんでした」を表示)
        /// </summary>
        NoSchedule
    }
}
