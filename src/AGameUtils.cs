using UnityEngine;

/// <summary>
/// Shared helpers for the menus.
/// </summary>
public class AGameUtils {

	/// <summary>
	/// Opens the player's mail composer on a feedback mail.
	/// </summary>
	public static void SendFeedbackMail () {
		Application.OpenURL("mailto:?subject=Feedback");
	}
}
