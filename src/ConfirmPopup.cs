/*
 * A Popup with a content label and confirm and cancel buttons.
 */
using UnityEngine;

public class ConfirmPopup : Popup
{
    public UILabel contentLabel;
    public UIButton confirmBtn;
    public UIButton cancelBtn;

	public string Content { get { return contentLabel.text; } set { contentLabel.text = value; } }
}
