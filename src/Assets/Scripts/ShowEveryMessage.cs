/*
 * Shows short-lived text tips and loading overlays, each as a GameObject switched on and later
 * off. Text tips toggle panels owned by the Manager_Panel singleton or this component's own
 * panels, and write the message into a child named "Text". Each then starts a coroutine that hides
 * the panel after a delay, which is two seconds unless a time is given. Each panel family keeps
 * its own Coroutine handle, and RestartTimer stops the pending hide before starting a new one. So
 * a tip shown again while visible stays up for a full delay from the latest call. Loading overlays
 * have no timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowEveryMessage :SingleMode<ShowEveryMessage> {

	public GameObject messageLoadPanel;
	public GameObject messageLoadPanel_Other;

	public GameObject messageTakePhotoPanel;

    public GameObject loadFacePanel_Android;

	public GameObject panelOther_showMessage;

	bool showToolTip = false;
	string toolTipMessage;
	//正在计时隐藏的提示：新提示出现时停止旧的计时
	Coroutine panelOther_waitTimerToolTip;
	/// <summary>
	/// Shared by every ShowToolTip overload, so a later call replaces the hide timer of an earlier
	/// one whatever its delay; a 2-second tip shown one second after a 5-second one hides both at 3
	/// s.
	/// </summary>
	Coroutine waitTimerToolTip;
	Coroutine waitTimerToolTip1;
	/// <summary>
	/// Shared by ShowModelToolTip and ShowModelToolTip1, which both drive the take-photo message
	/// panel from Manager_Panel.
	/// </summary>
	Coroutine waitTimerTakePhotoToolTip;
	void Start () {
		
	}

	/// <summary>
	/// Stops the running hide coroutine if there is one and returns the new handle, which the
	/// caller stores back in the same field. Example: a tip shown at 0 s and again at 1.5 s hides
	/// at 3.5 s, not 2 s, because the first timer never reaches its hide step.
	/// </summary>
	Coroutine RestartTimer(Coroutine running, IEnumerator timer)
	{
		if (running != null)
		{
			StopCoroutine(running);
		}
		return StartCoroutine(timer);
	}

	public void PanelOther_ShowToolTip(string str)
    {
		panelOther_showMessage.SetActive(true);
		panelOther_showMessage.transform.Find("Text").GetComponent<Text>().text = str;

		panelOther_waitTimerToolTip = RestartTimer(panelOther_waitTimerToolTip, PanelOther_WaitTimerToolTip());
    }

	public void ShowToolTip(string str)
	{
		// A call with only a string binds to this overload, not to the one with an optional isUp,
		// because C# prefers the candidate that needs no default argument. This one passes 50
		// where the other calls pass 24, and it resets the panel to centre.
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowMessage, "Panel_ShowMessage", 50, true);
		SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.transform.Find("Text").GetComponent<Text>().text = str;
		SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.GetComponent<RectTransform>().localPosition = Vector3.zero;

		waitTimerToolTip = RestartTimer(waitTimerToolTip, WaitTimerToolTip());
	}

	public void ShowToolTip(string str,bool isUp=false)
	{
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowMessage, "Panel_ShowMessage", 24, true);
		SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.transform.Find("Text").GetComponent<Text>().text = str;
		// isUp raises the panel 270 units above centre in its parent's local space; otherwise it
		// goes back to centre, so an earlier raised tip does not leave it offset.
		if (isUp)
		{
			SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.GetComponent<RectTransform>().localPosition = new Vector3(0, 270, 0);
		}
		else
		{
			SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.GetComponent<RectTransform>().localPosition = Vector3.zero;
		}
		
		waitTimerToolTip = RestartTimer(waitTimerToolTip, WaitTimerToolTip());
	}


	public void ShowToolTip(string str,int timer)
    {
		showToolTip = true;
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowMessage, "Panel_ShowMessage", 24, true);
		SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.transform.Find("Text").GetComponent<Text>().text = str;

		// Waits the given number of seconds instead of two; it does not set the panel position, so
		// the tip appears wherever the last tip left the panel.
		waitTimerToolTip = RestartTimer(waitTimerToolTip, WaitTimerToolTip(timer));
	}

	public void ShowLoadFaceTip()
    {
		loadFacePanel_Android.SetActive(true);
	}

	public void HideLoadFaceTip()
	{
		loadFacePanel_Android.SetActive(false);
	}

	public void ShowToolTip1(string str)
	{
		showToolTip = true;
		toolTipMessage = str;
		messageTakePhotoPanel.SetActive(true);

		// Has its own timer, so it never cuts short or extends the tips on the Manager_Panel
		// panels.
		waitTimerToolTip1 = RestartTimer(waitTimerToolTip1, WaitTimerToolTip1());
	}

	public void ShowToolTip()
	{
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowMessage, "Panel_ShowMessage", 24, true);
		// Fixed network message, used when the device reports no connection, as in
		// User.SaveModleInformation.
		SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.transform.Find("Text").GetComponent<Text>().text = "网络未连接，请检查网络...";

		waitTimerToolTip = RestartTimer(waitTimerToolTip, WaitTimerToolTip());
	}

	public void ShowModelToolTip(string str)
	{
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowTakePhotoMessage, "Panel_ShowTakePhotoMessage", 24, true);
		SingleMode<Manager_Panel>.Instance.Panel_ShowTakePhotoMessage.transform.Find("Text").GetComponent<Text>().text = str;

		waitTimerTakePhotoToolTip = RestartTimer(waitTimerTakePhotoToolTip, WaitTimerTakePhotoToolTip());
	}

	public void ShowModelToolTip1()
	{
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowTakePhotoMessage, "Panel_ShowTakePhotoMessage", 24, true);
		SingleMode<Manager_Panel>.Instance.Panel_ShowTakePhotoMessage.transform.Find("Text").GetComponent<Text>().text = "亲，请先关闭优惠券领取界面~";

		waitTimerTakePhotoToolTip = RestartTimer(waitTimerTakePhotoToolTip, WaitTimerTakePhotoToolTip());
	}

	/// <summary>
	/// Loading overlays have no timer: each stays visible until HideToolTipLoading,
	/// HideToolTipLoadingOther or HideToolTipLoadingAndLoadingOther turns it off.
	/// </summary>
	public void ShowToolTipLoading()
	{
		messageLoadPanel.SetActive(true);
	}

	public void ShowToolTipLoadingOther()
	{
		messageLoadPanel_Other.SetActive(true);
	}

	public void HideToolTipLoading()
	{
		messageLoadPanel.SetActive(false);
	}

	public void HideToolTipLoadingOther()
    {
		messageLoadPanel_Other.SetActive(false);
	}

	public void HideToolTipLoadingAndLoadingOther()
    {
		messageLoadPanel.SetActive(false);
		messageLoadPanel_Other.SetActive(false);
	}

	public void HideToolTip()
    {
		// Hides at once but leaves waitTimerToolTip running, so a pending hide coroutine still
		// repeats the same hide and clear when its delay ends.
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowMessage, "Panel_ShowMessage", 24, false);
		SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.transform.Find("Text").GetComponent<Text>().text = string.Empty;
	}
    IEnumerator PanelOther_WaitTimerToolTip()
    {
		// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the tip stays visible
		// until another call hides it.
		yield return new WaitForSeconds(2);
        panelOther_showMessage.SetActive(false);
        panelOther_showMessage.transform.Find("Text").GetComponent<Text>().text = string.Empty;
    }

	IEnumerator WaitTimerToolTip()
	{
		yield return new WaitForSeconds(2);
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowMessage, "Panel_ShowMessage", 24, false);
		SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.transform.Find("Text").GetComponent<Text>().text = string.Empty;
	}

	IEnumerator WaitTimerToolTip1()
	{
		yield return new WaitForSeconds(2);
		messageTakePhotoPanel.SetActive(false);
	}

	IEnumerator WaitTimerTakePhotoToolTip()
	{
		yield return new WaitForSeconds(2);
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowTakePhotoMessage, "Panel_ShowTakePhotoMessage", 24, false);
	}

	IEnumerator WaitTimerToolTip(int timer)
	{
		yield return new WaitForSeconds(timer);
		SingleMode<Manager_Panel>.Instance.ShowOrHidePanel(SingleMode<Manager_Panel>.Instance.Panel_ShowMessage, "Panel_ShowMessage", 24, false);
		SingleMode<Manager_Panel>.Instance.Panel_ShowMessage.transform.Find("Text").GetComponent<Text>().text = string.Empty;
	}
}
