namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Memo button states start at 1, so a default 0 matches no member.
    /// </summary>
    public enum ScheduleMemoButtonStatesEnum
    {
        /// <summary>
        /// 初期状態
        /// </summary>
        PrimaryState = 1,

        /// <summary>
        /// 入力状態(キーボード出現状態)
        /// </summary>
        InputtingState,

        /// <summary>
        /// 保存状態(＋,Ｘ表示)
        /// </summary>
        SaveState,

        /// <summary>
        /// 編集状態(新規データ、更新データ)
        /// </summary>
        EditState
    }
}
