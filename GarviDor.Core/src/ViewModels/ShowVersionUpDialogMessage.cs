/*
 * A messenger message that asks the view for a version-up dialog; a null title or message falls
 * back to a built-in Japanese default.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
	public class ShowVersionUpDialogMessage : MvxMessage
	{
		public string Title { get; set; }
		public string Message { get; set; }

		public ShowVersionUpDialogMessage(object sender, string title, string message) : base(sender) 
		{
			Title = title != null ? title : "バージョンアップのお願い";
			this.Message = message != null ? message : "お使いのアプリはバージョンアップが必要です。最新版のアプリをインストールしてください。";
		}
	}
}
