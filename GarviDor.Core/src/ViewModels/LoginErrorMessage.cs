/*
 * Carries a login error text through the MvvmCross messenger; a null message leaves Message unset.
 */
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
	public class LoginErrorMessage : MvxMessage
	{
		public string Message { get; set; }

		public LoginErrorMessage(object sender, string message) : base(sender)
		{
			if (message != null)
			{
				Message = message;
			}
		}
	}
}
