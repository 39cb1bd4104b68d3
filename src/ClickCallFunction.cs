using UnityEngine;

/// <summary>
/// The confirm menu's component. CallSureMenu fills in the message to send (fucName, with fucParam
/// when it is not empty) and the tag of the object that receives it; an empty tag means the
/// "GameController" object. The Sure button sends the message and closes the menu, the Cancel
/// button only closes it. A menu opened with pause set stopped time, and closing it starts time
/// again.
/// </summary>
public class ClickCallFunction : MonoBehaviour
{
	public bool pause;
	public string fucName;
	public string fucParam;
	public string tagToSendMessage;

	/// <summary>
	/// Turns the menu's buttons on or off; they are turned off once one is clicked, so a double
	/// click sends nothing twice.
	/// </summary>
	public void SetButtonState(bool state)
	{
		Transform buttonGrid = transform.Find("ButtonGrid");
		if (buttonGrid == null)
		{
			return;
		}
		for (int i = 0; i < buttonGrid.childCount; i++)
		{
			if (buttonGrid.GetChild(i).GetComponent<UIButton>() != null)
			{
				buttonGrid.GetChild(i).GetComponent<UIButton>().isEnabled = state;
			}
		}
	}

	public void SureButtonClicked()
	{
		CloseMenu();
		NGUITools.PlaySound(Resources.Load("Sound/Button/ConfirmButton") as AudioClip);
		GameObject receiver = GameObject.FindGameObjectWithTag(tagToSendMessage == null || tagToSendMessage == string.Empty ? "GameController" : tagToSendMessage);
		if (receiver == null || fucName == null || fucName == string.Empty)
		{
			return;
		}
		if (fucParam == null || fucParam == string.Empty)
		{
			receiver.SendMessage(fucName);
		}
		else
		{
			receiver.SendMessage(fucName, fucParam);
		}
	}

	public void CancelButtonClicked()
	{
		CloseMenu();
		NGUITools.PlaySound(Resources.Load("Sound/Button/ConfirmButton") as AudioClip);
	}

	private void CloseMenu()
	{
		SetButtonState(false);
		if (pause)
		{
			Time.timeScale = 1;
			pause = false;
		}
		GetComponent<TweenScale>().PlayReverse();
	}
}
