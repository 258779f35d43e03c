/*
 * The base for per-deployment settings behind ISettings. Each concrete subclass supplies its area
 * identity, login and sign-up options, profile-input defaults and rules, feature toggles,
 * external-service keys and remote file paths. Every subclass must provide the abstract members.
 * The virtual flags default to off, so a subclass overrides only the features it turns on.
 * SettingsManager resolves the registered ISettings from the container, and code such as
 * FormatUtil reads these values through it at run time.
 */
namespace GarviDor.Core.Utils
{
    public abstract class AbstractDefaultSettings : ISettings
    {
        public abstract string LGCode { get; }
        public abstract string LGName { get;  }

        /// <summary>
        /// One login flag per ID kind. The NewAccount trio below controls sign-up separately, so
        /// login and registration can differ.
        /// </summary>
        public abstract bool LoginAccountUIDEnabled { get; }
        public abstract bool LoginAccountLNLNIDEnabled { get; }
        public abstract bool LoginAccountLGIDEnabled { get; }

        public abstract bool NewAccountUIDEnabled { get; }
        public abstract bool NewAccountLNLNIDEnabled { get; }
        public abstract bool NewAccountLGIDEnabled { get; }

        public abstract bool ChildProfileInputGenderUnknownAllowed { get; }

        public abstract bool ProfileInputLGCodeLimitationEnabled { get; }

        /// <summary>
        /// These default values are plain strings with no validation here. A subclass returns
        /// whatever text its deployment uses.
        /// </summary>
        public abstract string ProfileInputDefaultLGCode { get; }
        public abstract string ProfileInputDefaultLGName { get; }
        public abstract string ProfileInputDefaultZipCode { get; }
        public abstract string ProfileInputDefaultAddress { get; }

        /// <summary>
        /// Several profile-input rules have separate iOS and Android members. A subclass must set
        /// each platform on its own; one value does not imply the other.
        /// </summary>
        public abstract bool ProfileInputGenderiOSOptionalAllowed { get; }
        public abstract bool ProfileInputBirthdayiOSOptionalAllowed { get; }
        public abstract bool ProfileInputAddressiOSOptionalAllowed { get; }

        public abstract string ProfileInputZipCodeSample_iOS { get; }
        public abstract string ProfileInputZipCodeSample_Android { get; }

        public abstract bool ProfileInputShowDefaultZipCode_iOS { get; } 
        public abstract bool ProfileInputShowDefaultZipCode_Android { get; } 

        public abstract bool ProfileInputGenderUnknownAllowed_Android { get; }
        public abstract bool ProfileInputGenderUnknownAllowed_iOS { get; }

        public abstract string ProfileInputGenderNoticeMessage { get; }
        public abstract string ProfileInputGenderNoticeMessage_iOS { get; }
        public abstract string ProfileInputAddressNoticeMessage_Android { get; }
        public abstract string ProfileInputAddressNoticeMessage_iOS { get; }
        
        public abstract bool ShowMyPlan { get; }
        public abstract bool DeliveryGenreSingleParent { get; }
        public abstract bool DeliveryGenrePregnantWedding { get; }
        public abstract bool PregnancyDiagnosisEnabled { get; }
        public abstract string VaccineNotificationMessage { get; }
        public abstract bool MyNurseRegistrationEnabled { get; }
        public abstract bool MedicalInstitutionMemoEnabled { get; }
        public abstract bool VaccinationHistoryPdfOutputEnabled { get; }
        public abstract bool HeightWeightRecordsPdfOutputEnabled { get; }
        /// <summary>
        /// Image customization stays off unless a subclass overrides these to return true.
        /// </summary>
        public virtual bool TitleImageCustomizeEnabled { get{ return false; } }
        public virtual bool SplashImageCustomizeEnabled { get { return false; } }
        public virtual bool LogoImageCustomizeEnabled { get { return false; } }
        /// <summary>
        /// FormatUtil.SuitableSchduleMessage reads this flag. When it is true, the vaccine message
        /// leaves out the child's name.
        /// </summary>
        public abstract bool ChildIconAndColorChooseEnabled { get; }
        public abstract bool OpenFAQByBrowser { get; }
        public abstract bool ShowLoginFAQ { get; }
        public virtual bool ReviewpopupEnabled { get { return false; } }

        /// <summary>
        /// This is an array, so a deployment can list several URL patterns or none.
        /// </summary>
        public abstract string[] LGHomePageUrlPatterns { get; }
        public abstract bool ShowChildRaisingSiteLink { get; }

        public abstract string LGVaccineScheduleUserAgent { get; }
        public abstract string MultiLanguageUserAgent { get; }

        public abstract string PushName { get; }

        public abstract string TwitterLoginAppName { get; }

        public abstract string GATrackingId { get; }

        public abstract string NotificationConnectionString { get; }
        public abstract string NotificationHubPath { get; }

        public abstract string GoogleSignInClientId_iOS { get; }
        public abstract string GoogleSignInClientId_Android { get; }

        public abstract string FacebookSingInDisplayName { get; }

        public abstract string UrlScheme { get; }

        public abstract string NotificationTitle { get; }

        public abstract string AppVersionFilePath { get; }
        public abstract string NoticeFilePath { get; }

        public abstract string AppDownloadUrlForiOS { get; }
        public abstract string AppDownloadUrlForAndroid { get; }

        public virtual bool ShowMainViewTabDivider { get { return false; } }

        public virtual bool CrashLogEnabled { get { return false; } }

        /// <summary>
        /// The only member that returns a configuration object rather than a string, bool or array.
        /// </summary>
        public abstract IAuthConfiguration AuthConfiguration { get; }

        public virtual bool DynamicLinkEnable { get { return false; } }

        public abstract string AppCenterSecret_iOS { get; }
        public abstract string AppCenterSecret_Android { get; }

        /// <summary>
        /// These are virtual get-only auto-properties. Unless overridden they return null, whereas
        /// the virtual flags around them return false.
        /// </summary>
        public virtual string ProfileInputZipCodeHint_Android { get; }
        public virtual string ProfileInputZipCodeHint_iOS { get; }

        /// <summary>
        /// PDF export for these record kinds is off by default, unlike the abstract PDF flags
        /// above, which every subclass must decide.
        /// </summary>
        public virtual bool MhExportToPdfOutputEnabled { get { return false; } }
        public virtual bool DentalExportToPdfOutputEnabled { get { return false; } }
        public virtual bool IhExportToPdfOutputEnabled { get { return false; } }

        public virtual bool LorrimexDisabled { get { return false; } }

        public virtual bool BabyIconAndColorChooseEnabled { get { return false; } }
        /// <summary>
        /// This flag, like the others in this trailing group, stays false unless a subclass
        /// overrides it.
        /// </summary>
        public virtual bool SolneraAppTabBarLinearIsShow { get { return false; } }
    }
}
