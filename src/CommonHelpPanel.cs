/*
 * Shows or hides a child panel named helpPanel when either the button on this object or the
 * panel's own mask button is clicked.
 */
using UnityEngine;

public class CommonHelpPanel : MonoBehaviour 
{
	private GameObject m_helpPanel;
	private UIButton m_helpButton;
	private UIButton m_maskButton;

	void Awake()
	{
		m_helpButton = transform.GetComponent<UIButton>();
		m_helpPanel = transform.FindChild("helpPanel").gameObject;
		m_maskButton = m_helpPanel.gameObject.transform.FindChild("mask").GetComponent<UIButton>();

		EventDelegate etHelp = new EventDelegate(OnClickHelpButton);
		m_helpButton.onClick.Add(etHelp);
		m_maskButton.onClick.Add(etHelp);
	}

	/// <summary>
	/// Both buttons share one delegate, so clicking the mask while the panel is open closes it.
	/// </summary>
	void OnClickHelpButton()
	{
		if (m_helpPanel != null && m_maskButton != null)
		{
			m_helpPanel.gameObject.SetActive(!m_helpPanel.activeSelf);
		}
	}
}
