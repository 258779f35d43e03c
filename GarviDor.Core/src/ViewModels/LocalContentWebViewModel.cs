/*
 * Backs a web view screen that shows either a bundled local file or a remote page, with a title
 * and flags telling the view whether to show a menu and whether back returns to the main screen.
 * Init writes the backing fields directly, so no change notification fires during setup. FilePath
 * raises a notification only when it is set later. The class can also navigate to the terms page
 * or the FAQ page, and it builds e-mail text through the injected service.
 */
using MvvmCross.Core.ViewModels;
using GarviDor.Core.Services;

namespace GarviDor.Core.ViewModels {
	public class LocalContentWebViewModel : MvxViewModel {
		public static readonly string LocalToTermsScheme = "toterms";
		public static readonly string FaqScheme = "faq";
		IEmailService _emailService;
		public bool BackToMain = false;
		public bool NeedMenu = false;

		private string _filePath;
		public string FilePath {
			get {
				return _filePath;
			}
			set {
				_filePath = value;
				this.RaisePropertyChanged(() => this.FilePath);
			}
		}
		private string _title;
		public string Title {
			get {
				return _title;
			}
		}
		private bool _isLocalContents;
		public bool IsLocalContents {
			get {
				return _isLocalContents;
			}
			set {
				_isLocalContents = value;
			}
		}

		public LocalContentWebViewModel(IEmailService emailService) {
			_emailService = emailService;
		}

		/// <summary>
		/// A caller that passes only filePath and title gets local content with a menu and no
		/// return to main.
		/// </summary>
		public void Init(string filePath, string title, bool isLocalContents = true, bool backToMain = false, bool needMenu = true) {
			this._filePath = filePath;
			this._title = title;
			this._isLocalContents = isLocalContents;
			this.BackToMain = backToMain;
			this.NeedMenu = needMenu;
		}

		public void GotoTermsView() {
			ShowViewModel<LGWebViewModel>(new {url = "https://www.portal.example/terms#pp", title = "個人情報の取り扱いについて", needMenu = false, isFromFAQorTerms = true });
		}

		public void GoToFAQView() {
			// The FAQ page is opened as local content that returns to the main screen.
			ShowViewModel<LocalContentWebViewModel>(new {filePath = "page-faq.html", title = "よくある質問", isLocalContents = true, backToMain = true, needMenu = true});
		}

		public string CreateEmailTemplate() {
			return _emailService.CreateEmailTemplate();
		}

		/// <summary>
		/// The property names match Init's parameter names and keep the same true defaults for
		/// isLocalContents and needMenu.
		/// </summary>
		public class LocalContentWebParam
		{
			public string filePath { get; set; }
			public string title { get; set; }
			public bool isLocalContents { get; set; } = true;
			public bool needMenu { get; set; } = true;
		}
	}
}
