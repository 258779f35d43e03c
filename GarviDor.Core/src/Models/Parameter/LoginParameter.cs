using System;
using System.Linq;
using GarviDor.Core.Enums;

namespace GarviDor.Core.Models.Parameter
{
    /// <summary>
    /// ログイン画面連携用パラメータ
    /// </summary>
    public class LoginDto
    {
        /// <summary>
        /// J-Web連携用のトークン
        /// </summary>
        /// <value>The access token.</value>
        public string AccessToken { get; set;  }

        /// <summary>
        /// WEB AccessToken
        /// </summary>
        /// <value>The Web AccessToken.</value>
        public string AccessTokenForWEB { get; set;  }

        /// <summary>
        /// スケジューラからかどうか
        /// </summary>
        /// <value>true:スケジューラから;false:直接起動されたもの</value>
        public bool WithinScheduler { get; set; }

        /// <summary>
        /// ユーザID
        /// </summary>
        /// <value>The user I.</value>
        public string UserID { get; set;  }

        /// <summary>
        /// 自治体コード
        /// </summary>
        public string LGCode { get; set;  }

        /// <summary>
        /// 自治体タイトル
        /// </summary>
        public string LGAppTitle { get; set; }

        /// <summary>
        /// 市区町村
        /// 重複する自治体IDがあった時のみセットされる
        /// その他の場合は「0」が返却される
        /// </summary>
        public string CityName { get; set; }

        /// <summary>
        /// 郵便番号
        /// </summary>
        public string ZipCode { get; set; }    
            
        /// <summary>
        /// セッションID
        /// </summary>
        public string SessionID { get; set; }
            
        /// <summary>
        /// My MeByo登録状態
        /// </summary>
        public bool IsMyMeByoRegistered { get; set; }

        /// <summary>
        /// デフォルトアプリタイトルかどうか
        /// </summary>
        public bool IsDefaultTitle { get; set; }

        /// <summary>
        /// ログイン時の繊維先
        /// </summary>
        public string LoginProvider { get; set; }

        /// <summary>
        /// かしいもサービス継続のパーミッションが付与されているか
        /// </summary>
        public bool HasJiimoServicePermission { get; set; }
    }

    /// <summary>
    /// children APIのレスポンス返却用のオブジェクト
    /// </summary>
    public class ChildDto
    {
        /// <summary>
        /// 胎児ID
        /// </summary>
        /// <value>The fetus I.</value>
        public string FetusID { get; set; }

        /// <summary>
        /// 子ども情報ID
        /// </summary>
        public string ChildID { get; set; }

        /// <summary>
        /// データタイプ
        /// (0:胎児, 1:生まれてる子ども)
        /// </summary>
        public int DataType { get; set; }

        /// <summary>
        /// 子ども氏名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///  性別
        /// </summary>        
        public int Sex { get; set; }

        /// <summary>
        /// 出産予定日
        /// </summary>
        public string DueDate { get; set; }

        /// <summary>
        /// 生年月日
        /// </summary>
        public string BirthDate { get; set; }

    }

    /// <summary>
    /// リフレッシュトークンDto
    /// </summary>
    public class RefreshTokenDto
    {
        /// <summary>
        /// J-Web連携用のトークン
        /// </summary>
        /// <value>The access token.</value>
        public string AccessToken { get; set;  }

        /// <summary>
        /// スケジューラからかどうか
        /// </summary>
        /// <value>true:スケジューラから;false:直接起動されたもの</value>
        public bool WithinScheduler { get; set; }

        /// <summary>
        /// ユーザID
        /// </summary>
        /// <value>The user I.</value>
        public string UserID { get; set;  }

        /// <summary>
        /// 自治体コード
        /// </summary>
        public string LGCode { get; set;  }

        /// <summary>
        /// 市区町村
        /// 重複する自治体IDがあった時のみセットされる
        /// その他の場合は「0」が返却される
        /// </summary>
        public string CityName { get; set; }

        /// <summary>
        /// 自治体タイトル
        /// </summary>
        public string LGAppTitle { get; set; }

        /// <summary>
        /// 郵便番号
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// My MeByo登録状態
        /// </summary>
        public bool IsMyMeByoRegistered { get; set; }

        /// <summary>
        /// デフォルトアプリタイトルかどうか
        /// </summary>
        public bool IsDefaultTitle { get; set; }

        /// <summary>
        ///  リダイレクトURL
        /// </summary>
        public string RedirectionUrl { get; set; }

        /// <summary>
        /// ワクチンローカル通知を行うか
        /// </summary>
        public bool IsVaccineLocalPushEnabled { get; set; }

    }

    /// <summary>
    /// 年
    /// </summary>
    public class YearItem
    {
        /// <summary>
        /// 年(1900～)
        /// </summary>
        public string Year { get; set; }

        /// <summary>
        /// Returns Year so a picker bound to these items shows the year text directly.
        /// </summary>
        public override string ToString()
        {
            return Year;
        }
    }

    /// <summary>
    /// Dashboard state for a child's vaccinations and primary doctor, bundled for display.
    /// </summary>
    public class InfantdashboardDto
    {
        /// <summary>
        /// 子供のワクチンスケジュールがあるか？
        /// 子供のワクチン選択しているかどうかの情報
        /// </summary>
        /// <value><c>true</c> if has vaccine selection; otherwise, <c>false</c>.</value>
        public bool HasChildVaccineSelection { get; set; }

        /// <summary>
        /// 次回の接種情報があるかどうか
        /// </summary>
        /// <value><c>true</c> if has vaccine schedules; otherwise, <c>false</c>.</value>
        public bool HasNextVaccineSchedule  { get; set; }

        /// <summary>
        /// かかりつけ医があるかどうか
        /// </summary>
        public bool HasPrimaryDoctor { get; set; }

        /// <summary>
        /// かかりつけ医ID
        /// </summary>
        public string PrimaryDoctorId { get; set; }

        /// <summary>
        /// 次回の接種ワクチン予定日
        /// </summary>
        public string NextVaccinationScheduledDate  { get; set; }

        /// <summary>
        /// 次回の接種ワクチン予定リスト
        /// </summary>
        public System.Collections.Generic.List<NextVaccination> NextVaccinePlans { get; set; }

        /// <summary>
        /// 次回の接種ワクチンスケジュールリスト
        /// </summary>
        public System.Collections.Generic.List<NextVaccination> NextVaccineSchedules { get; set; }
    }

    /// <summary>
    /// 次回の接種情報
    /// </summary>
    public class NextVaccination
    {
        /// <summary>
        /// 日付形式
        /// </summary>
        private const string DateFormat = "yyyy年MM月dd日";
        /// <summary>
        /// 日付の文字列を表示用に整形する
        /// </summary>
        private const string DateSpanTextForamt = "{0}～{1}";

        /// <summary>
        /// 子供ID
        /// </summary>
        public string ChildId { get; set; }

        /// <summary>
        /// ワクチン情報を取得する
        /// </summary>
        public GarviDor.Core.Models.Entity.LGVaccine Vaccine { get; set; }

        /// <summary>
        /// ワクチンスケジュール情報を取得する
        /// </summary>
        public GarviDor.Core.Models.Entity.LGVaccineSchedule VaccineSchedule { get; set; }

        /// <summary>
        /// ワクチン完了者情報を取得する。
        /// </summary>
        public System.Collections.Generic.IEnumerable<GarviDor.Core.Models.Entity.LGChildVaccineRecord> ChildVaccineRecords { get; set; }

        /// <summary>
        /// ワクチンが選択されているか
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// アラートメッセージ
        /// </summary>
        public string AlertMessage  { get; set; }

        /// <summary>
        /// 前回接種日
        /// </summary>
        public DateTime? PrevVaccinationDate { get; set; }

        /// <summary>
        /// Start of the vaccination window; null means EstimatedDate and ViewEstimatedDate are null
        /// unless out of range.
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// End of the vaccination window; null means the schedule is never treated as out of range.
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// 完了者の場合、予定完了日。それ以外ならnull
        /// </summary>
        public DateTime? ScheduleDate 
        { 
            get 
            { 
                // The guard ensures First below finds a match, so it cannot throw for lack of one.
                if(!HasChildVaccineRecod)
                {
                    return null;
                }
                // With several matching records, only the first in enumeration order is used.
                return ChildVaccineRecords.First(x => 
                    x.VaccineID == VaccineSchedule.VaccineID &&
                    x.Phase == VaccineSchedule.Phase &&
                    x.Step == VaccineSchedule.Step
                    ).ScheduledDate;
            }
        }

        /// <summary>
        /// 完了者の場合、完了完了日。それ以外ならnull
        /// </summary>
        public DateTime? CompletedDate
        {
            get 
            {
                if(!HasChildVaccineRecod)
                {
                    return null;
                }
                return ChildVaccineRecords.First(x => 
                    x.VaccineID == VaccineSchedule.VaccineID &&
                    x.Phase == VaccineSchedule.Phase &&
                    x.Step == VaccineSchedule.Step
                    ).CompletionDate;
            }
        }

        /// <summary>
        /// ワクチン完了者情報があるかどうか
        /// </summary>
        public bool HasChildVaccineRecod
        {
            get
            {
                if(ChildVaccineRecords==null)
                {
                    return false;
                }
                // A record matches only when vaccine, phase and step all equal the schedule's;
                // VaccineSchedule must be set when records exist or this throws.
                return ChildVaccineRecords.Any(x => 
                    x.VaccineID == VaccineSchedule.VaccineID &&
                    x.Phase == VaccineSchedule.Phase &&
                    x.Step == VaccineSchedule.Step
                );
            }
        }

        /// <summary>
        /// 接種可能日
        /// </summary>
        public DateTime? AllowNextVaccinationDate { get; set; }

        /// <summary>
        /// 次回接種予定日
        /// </summary>
        public DateTime? EstimatedDate 
        {
            get 
            {
                if(StartDate == null)
                {
                    // 日付の前提条件が存在しない場合
                    return null;
                }
                // Example: StartDate 4/1 and allowed date 4/10 gives 4/10; allowed date 3/20 gives
                // 4/1, the later of the two.
                if(AllowNextVaccinationDate == null) // 次接種可能日が存在しない場合
                {
                    return StartDate; // 接種開始期間を返す
                }
                return AllowNextVaccinationDate > StartDate ? AllowNextVaccinationDate : StartDate;
            }
        }

        /// <summary>
        /// 画面上に表示する次回接種予定日
        /// </summary>
        public DateTime? ViewEstimatedDate 
        {
            get
            {
                // When the earliest allowed date is past EndDate, the window start is shown
                // instead of a date that falls outside the window.
                if (VaccinationScopeIsOutOfRange == true)
                {
                    return StartDate;
                }
                return EstimatedDate;
            }
        }

        /// <summary>
        /// 接種範囲外かどうか
        /// </summary>
        public bool VaccinationScopeIsOutOfRange
        {
            get
            {
                if (AllowNextVaccinationDate == null)
                {
                    return false;
                }
                
                if (EndDate == null)
                {
                    return false;
                }
                
                // Lifted DateTime? comparison; both values are non-null here after the checks
                // above.
                return AllowNextVaccinationDate.Value > EndDate;
            }
        }

        /// <summary>
        /// 法定接種可能日(開始)
        /// </summary>
        public DateTime? LegalVaccinationStartDate { get; set; }

        /// <summary>
        /// 法定接種可能日(終了)
        /// </summary>
        public DateTime? LegalVaccinationEndDate { get; set; }

        /// <summary>
        /// 日付の文字列を表示用に整形する
        /// </summary>
        /// <returns>The date span text.</returns>
        public string FormatDateSpanText()
        {
            // A missing date becomes an empty string, so a window with no end formats as
            // "2020年04月01日～".
            return string.Format(
                DateSpanTextForamt, 
                StartDate == null ? null : ((DateTime)StartDate).ToString(DateFormat),
                EndDate == null ? null : ((DateTime)EndDate).ToString(DateFormat)
            );
        }
    }
}
