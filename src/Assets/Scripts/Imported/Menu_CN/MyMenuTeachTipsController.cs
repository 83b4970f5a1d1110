/*
 * Shows a tip message in the label and activates itself; hide deactivates it.
 */
using UnityEngine;

public class MyMenuTeachTipsController : MonoBehaviour {

	public UILabel msg;

	public void show(string msg)
	{
		this.msg.text = msg;

		gameObject.SetActive(true);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}
}
