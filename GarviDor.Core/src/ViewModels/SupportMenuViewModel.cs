/*
 * Builds the support menu as untitled groups of titled items, each carrying the action to run when
 * it is selected. Start builds two variants: five groups including the foreign-language group, and
 * four groups without it. SupportMenuContentList picks the variant from IsLoggedIn each time it is
 * read. SupportItemSelectedCommand runs the chosen item's SelectAction, which opens a local or
 * remote web page or another screen. SettingMenuContent and SettingListGroup are the item type and
 * the keyed group type used for binding.
 */
namespace GarviDor.Core.ViewModels
{
    using GarviDor.Core.Manager;
    using GarviDor.Core.Utils;
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using MvvmCross.Core.ViewModels;

    public class SupportMenuViewModel : BaseViewModel
    {
        /// <summary>
        /// Index 0 holds the logged-in variant and index 1 the logged-out one; the field stays null
        /// until Start runs.
        /// </summary>
        private List<List<SettingListGroup>> _supportMenuContentList;

        public override void Start()
        {
            base.Start();

            // Each variant calls the group builders again, so the two variants never share group
            // or item instances.
            _supportMenuContentList = new List<List<SettingListGroup>>
            {
                new List<SettingListGroup>
                {
                    SupportGroup(),
                    PublishGroup(),
                    OtherGroup(),
                    ForeignerGroup(),
                    LicenseGroup(),
                },
                new List<SettingListGroup>
                {
                    SupportGroup(),
                    PublishGroup(),
                    OtherGroup(),
                    LicenseGroup(),
                }
            };
        }
        
        public List<SettingListGroup> SupportMenuContentList
        {
            get
            {
                // Start must have run first, because indexing the null field would throw. Reading
                // IsLoggedIn on every access lets the list follow the login state without being
                // rebuilt.
                if (!IsLoggedIn)
                {
                    return _supportMenuContentList[1];
                }
                return _supportMenuContentList[0];
            }
        }

        // alist item clicked use cross library
        private MvxCommand<SettingMenuContent> _supportItemSelectdCommand;
        public ICommand SupportItemSelectedCommand
        {
            get
            {
                // The bound item must be non-null, because its SelectAction is invoked directly
                // and its result is not checked.
                _supportItemSelectdCommand = _supportItemSelectdCommand ?? new MvxCommand<SettingMenuContent>(item =>
                    {
                        item.SelectAction();
                    });
                return _supportItemSelectdCommand;
            }
        }

        /// <summary>
        ///  ヘルプセクションの内容
        /// </summary>
        /// <returns></returns>
        private SettingListGroup SupportGroup()
        {
            var rtinfo = new List<SettingMenuContent>();
            //ご利用ガイド
            rtinfo.Add(new SettingMenuContent
            {
                Title = "ご利用ガイド",
                SelectAction = () =>
                {
                    const string url = "https://www.handbook-service.example/guide";
                    // A remote page goes through filePath with isLocalContents false and caching
                    // off.
                    ShowViewModel<LocalContentWebViewModel>(new { filePath = url, title = "ご利用ガイド", Cache = false, isLocalContents = false });

                }
            });
            //よくある質問
            rtinfo.Add(new SettingMenuContent
            {
                Title = "よくある質問",
                SelectAction = () =>
                {
                }
            });
            //お問い合わせ
            rtinfo.Add(new SettingMenuContent
            {
                Title = "お問い合わせ",
                SelectAction = () =>
                {
                    // Only filePath and title are passed, so every other parameter keeps the
                    // target view model's own default.
                    ShowViewModel<LocalContentWebViewModel>(new { filePath = "page-contact.html", title = "お問い合わせ" });
                }
            });
            //利用規約
            rtinfo.Add(new SettingMenuContent
            {
                Title = "利用規約",
                SelectAction = () =>
                {
                    // needMenu false hides the menu; goBackType is not passed, so LGWebViewModel
                    // keeps GoBackType at None.
                    ShowViewModel<LGWebViewModel>(new { url = "https://www.handbook-service.example/terms", title = "利用規約", needMenu = false, isNeedAsync = true });
                }
            });
            //個人情報の取り扱いについて
            rtinfo.Add(new SettingMenuContent
            {
                Title = "個人情報の取り扱いについて",
                SelectAction = () =>
                {
                    // Opens the same terms page as the item above, with a fragment added to jump
                    // within it.
                    ShowViewModel<LGWebViewModel>(new { url = "https://www.handbook-service.example/terms#pp", title = "個人情報の取り扱いについて", needMenu = false, isNeedAsync = true });
                }
            });
            //個人情報保護方針
            rtinfo.Add(new SettingMenuContent
            {
                Title = "個人情報保護方針",
                SelectAction = () =>
                {
                    // Uses the class-level PrivacyUrl as a remote page, with isLocalContents
                    // false.
                    ShowViewModel<LocalContentWebViewModel>(
                        new { filePath = PrivacyUrl, title = "個人情報保護方針", Cache = false, isLocalContents = false });
                }
            });
            // Every group in this class is created with a null key.
            return new SettingListGroup(null, rtinfo);
        }

        /// <summary>
        ///  掲載情報のガイド
        /// </summary>
        /// <returns></returns>
        private SettingListGroup PublishGroup()
        {
            var rtinfo = new List<SettingMenuContent>();
            //掲載情報について
            rtinfo.Add(new SettingMenuContent
            {
                Title = "掲載情報について",
                SelectAction = () =>
                {
                    // isNeedAsync is left out, so LGWebViewModel's Init default of true applies.
                    ShowViewModel<LGWebViewModel>(new { url = "https://www.handbook-service.example/SourceOfReference", title = "掲載情報について", needMenu = false });
                }
            });
            return new SettingListGroup(null, rtinfo);
        }

        /// <summary>
        /// そのほかのセクションの文字修飾など
        /// </summary>
        /// <returns></returns>
        private SettingListGroup OtherGroup()
        {
            var rtinfo = new List<SettingMenuContent>();

            //アプリケーションプライバシーポリシー
            rtinfo.Add(new SettingMenuContent
            {
                Title = "アプリケーションプライバシーポリシー",
                SelectAction = () =>
                {
                    ShowViewModel<LocalContentWebViewModel>(
                        new { filePath = "page-app.html", title = "アプリケーションプライバシーポリシー" });
                }
            });
            rtinfo.Add(new SettingMenuContent
            {
                Title = "サービス改善への協力",
                SelectAction = () =>
                {
                    // GAViewModel.Init takes this title.
                    ShowViewModel<GAViewModel>(new { title = "サービス改善への協力" });
                }
            });
            return new SettingListGroup(null, rtinfo);
        }

        /// <summary>
        ///  外国語をご利用の方の文字修飾など
        /// </summary>
        /// <returns></returns>
        private SettingListGroup ForeignerGroup()
        {
            var rtinfo = new List<SettingMenuContent>();
            //外国語をご利用の方
            rtinfo.Add(new SettingMenuContent
            {
                Title = "外国語をご利用の方",
                SelectAction = () =>
                {
                }
            });
            return new SettingListGroup(null, rtinfo);
        }

        /// <summary>
        /// オープンソースライセンス
        /// </summary>
        /// <returns></returns>
        private SettingListGroup LicenseGroup()
        {
            var rtinfo = new List<SettingMenuContent>();
            //オープンソースライセンス
            rtinfo.Add(new SettingMenuContent
            {
                Title = "オープンソースライセンス",
                SelectAction = () =>
                {
                    ShowViewModel<LocalContentWebViewModel>(
                        new { filePath = "license.html", title = "オープンソースライセンス" });
                }
            });
            return new SettingListGroup(null, rtinfo);
        }

        /// <summary>
        /// Public navigation call that none of the menu items here invokes; the view calls it
        /// directly.
        /// </summary>
        public void GoToMultiLanguageView()
        {
            ShowViewModel<MultiLanguageViewModel>();
        }

        /// <summary>
        /// Unlike the other local pages, the FAQ also passes isLocalContents = true and
        /// needMenu = true.
        /// </summary>
        public void GoToFAQView()
        {
            const string url = "page-faq.html";
            ShowViewModel<LocalContentWebViewModel>(new { filePath = url, title = "よくある質問", Cache = false, isLocalContents = true, needMenu = true });
        }

        /// <summary>
        /// Static, so it is initialized once for the type and shared by every instance's privacy
        /// item.
        /// </summary>
        private static readonly string PrivacyUrl = "http://www.company-site.example/?page_id=17";
    }

    /// <summary>
    /// SelectAction can be an empty lambda, in which case selecting the item does nothing.
    /// </summary>
    public class SettingMenuContent
    {
        public string Title { get; set; }
        public Action SelectAction { get; set; }
    }

    public class SettingListGroup : List<SettingMenuContent>
    {
        public string Key { get; set; }

        /// <summary>
        /// The List base constructor copies items into the group, so items must be non-null; later
        /// changes to the source collection do not reach the group.
        /// </summary>
        public SettingListGroup(string key, IEnumerable<SettingMenuContent> items)
            : base(items)
        {
            Key = key;
        }
    }
}
