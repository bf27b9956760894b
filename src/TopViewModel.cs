using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The top menu's message box: a message is printed and shown on the label, and its confirm button
/// closes it and calls the message's callback. Messages that come while one is shown wait their turn.
/// </summary>
public class TopViewModel : MonoBehaviour
{
	public enum MessageUI_Priority
	{
		Critical,
	}

	public enum MessageUI_BtnType
	{
		OnlyConfirm,
	}

	public delegate void TopMenuEventDelegate();

	private static TopViewModel m_Instance;
	public static TopViewModel Instance()
	{
		return m_Instance;
	}

	public GameObject m_goMessageBox;
	public UILabel m_lblMessage;
	public UIButton m_btnConfirm;

	private Queue<KeyValuePair<string, TopMenuEventDelegate>> m_vecMessage = new Queue<KeyValuePair<string, TopMenuEventDelegate>>();

	void Awake()
	{
		m_Instance = this;
		EventDelegate.Add(m_btnConfirm.onClick, onConfirmClick);
		m_goMessageBox.SetActive(false);
	}

	/// <summary>The cancel callback, count-down and data have no use with a confirm-only box.</summary>
	public void ShowMessageUI(MessageUI_Priority priority, MessageUI_BtnType btnType, string msg, TopMenuEventDelegate onConfirm, TopMenuEventDelegate onCancel = null, int countDown = 0, object data = null)
	{
		Debug.Log("Message: " + msg);
		m_vecMessage.Enqueue(new KeyValuePair<string, TopMenuEventDelegate>(msg, onConfirm));
		if (m_vecMessage.Count == 1)
			_show();
	}

	private void _show()
	{
		m_lblMessage.text = m_vecMessage.Peek().Key;
		m_goMessageBox.SetActive(true);
	}

	private void onConfirmClick()
	{
		TopMenuEventDelegate cb = m_vecMessage.Dequeue().Value;
		m_goMessageBox.SetActive(false);
		if (m_vecMessage.Count > 0)
			_show();
		if (cb != null)
			cb();
	}
}
