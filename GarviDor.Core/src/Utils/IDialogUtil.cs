/*
 * Declares dialog operations taking a title, a message and Action callbacks for the buttons.
 */
using System;

namespace GarviDor.Core.Utils
{
	public interface IDialogUtil
	{
		void ShowConfirmDialog (string title, string message, Action action);
		void ShowCompleteDialog (string title, string message, Action action);
		/// <summary>
		/// Each Action is paired with the button-name parameter that follows it.
		/// </summary>
		void ShowTwoButtonDialog (string title, string message, Action leftAction, string leftButtonName, Action rightAction, string rightButtonName);
	}
}
