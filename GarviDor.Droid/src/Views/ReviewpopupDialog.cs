/*
 * Builds a non-cancelable review prompt with three buttons and reports an analytics event when it
 * appears and for whichever button is tapped. Show creates the dialog on first use and keeps it,
 * so the appearance event fires once per instance. The review button opens a market page, and the
 * mail button composes a support mail prefilled with device and app versions. The third button
 * only closes the dialog, and each button sends its event before dismissing.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using GarviDor.Core.Enums;
using GarviDor.Droid.Utils;
using System.Web;
using Android.Graphics;
using static Android.Views.View;
using Android.Util;
using GarviDor.Droid.Services;

namespace GarviDor.Droid.Views
{
	public class ReviewpopupDialog
	{
		// GA送信タイミング列挙型
		private enum GATiming
		{
			Appear,
			Review,
			Mail,
			Close
		}

		// オブジェクト
		// context
		protected Context _context;
		// ダイアログ
		protected AlertDialog _dialog;
		// タイプ
		protected ReviewpopupTypeEnum _type;

		// コンストラクタ
		public ReviewpopupDialog(Context context, ReviewpopupTypeEnum type)
		{
			_context	= context;
			_type	= type;
		}

		//-------------------------
		// メソッド
		//-------------------------
		// 生成
		protected void OnCreate()
		{
			View view = LayoutInflater.FromContext(_context).Inflate(Resource.Layout.ReviewpopupDialog, null);

			Button reviewButton = view.FindViewById<Button>(Resource.Id.SupportButon);
			Button mailButton = view.FindViewById<Button>(Resource.Id.MailButton);
			Button noRateButton = view.FindViewById<Button>(Resource.Id.NothingButton);

			// Viewot制御
			reviewButton.Click += (s, e) => {
				// The event is sent before the market activity is started, so it is recorded even
				// if starting the activity fails.
				ReviewGASend(GATiming.Review, _type);
				Intent reviewIntent = new Intent();
				reviewIntent.SetAction(Intent.ActionView);
				reviewIntent.SetData(Android.Net.Uri.Parse("market://details?id=com.example.maternitynotebook"));
				_context.StartActivity(reviewIntent);
				_dialog.Dismiss();
			};
			noRateButton.Click += (s, e) => {
				ReviewGASend(GATiming.Close, _type);
				_dialog.Dismiss();
			};
			mailButton.Click += (s, e) => {
				//お問い合わせのGA発報
				ReviewGASend(GATiming.Mail, _type);
				// The version name of this app's own package goes into the mail body along with
				// the device model and Android release.
				PackageInfo info = _context.PackageManager.GetPackageInfo(_context.PackageName, 0);
				string  model	= Android.OS.Build.Model;
				string  release	= Android.OS.Build.VERSION.Release;
				string  version	= info.VersionName;
				string  body	= $"◆お問い合わせ内容：\n\n<ここにお問い合わせ内容をご記入ください。>\n\n◆OSバージョン：\nDevice: {model}\nOS: Android {release}\n\n◆アプリバージョン：\nApp ver: {version}\n";
				//お問い合わせメール送信
				IntentManager.CreateMailIntent(_context, "support@maternity-notebook.example", "お問い合わせ【母子手帳アプリ】", body);

				_dialog.Dismiss();
			};

			//AlertDialogの生成
			_dialog = new AlertDialog.Builder(_context)
										.SetView(view)
										.SetCancelable(false)
										.Create();

			//アプリレビューのポップアップ表示のGA発報
			ReviewGASend(GATiming.Appear, _type);
		}

		// 表示
		public void Show()
		{
			// The dialog is created lazily here. OnCreate also sends the Appear event, so later
			// Show calls on the same instance redisplay the dialog without sending that event
			// again.
			if (_dialog == null)
			{
				OnCreate();
			}

			if (_dialog.IsShowing == false)
			{
				_dialog.Show();
			}
		}

		//-------------------------
		// 内部メソッド
		//-------------------------

		/// <summary>
		/// アプリレビューGA発報
		/// </summary>
		/// <param name="_timing">Timing.</param>
		/// <param name="_type">Type.</param>
		void ReviewGASend(GATiming _timing, ReviewpopupTypeEnum _type)
		{
			// Label comes from the type that triggered the popup and Action from the timing. For
			// example, tapping the mail button on a Vaccination popup sends reviewpopup_android
			// with label vaccination and the Mail action string.
			string Label = ""; 
			string Action = "";
			//起動のきっかけ
			switch (_type) {
			case ReviewpopupTypeEnum.Diary:
				Label = "diary"; 
				break;
			case ReviewpopupTypeEnum.Maternitygraph:
				Label = "maternitygraph";
				break;
			case ReviewpopupTypeEnum.Vaccination:
				Label = "vaccination";
				break;
			case ReviewpopupTypeEnum.Anniversary:
				Label = "anniversary";
				break;
			}

			switch (_timing){
			case GATiming.Appear:
				Action = "ポップアップ表示";
				break;
			case GATiming.Review:
				Action = "応援する";
				break;
			case GATiming.Mail:
				Action = "ご要望";
				break;
			case GATiming.Close:
				Action = "しない";
				break;
			}

			GAManager.SendEvent("reviewpopup_android", Action, Label);
		}
	}
}
