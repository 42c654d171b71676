using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

/// <summary>
/// Yes/no popup with a message (prefab "ConfirmPopUp"). It destroys itself after answering.
/// </summary>
public class ConfirmPopUpController : MonoBehaviour
{
	public static ConfirmPopUpController instance;

	public Image mask;
	public RectTransform container;
	public Text messageText;

	private Action<bool> m_onCallBack;

	void Awake()
	{
		Color c = mask.color;
		c.a = 0;
		mask.color = c;
		container.localScale = Vector3.zero;
	}

	public void Show(string message, Action<bool> callBack)
	{
		Messenger.DispatchEvent("event_popup");
		messageText.text = message;
		mask.DOFade(0.5f, 0.25f);
		AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
		container.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);
		m_onCallBack += callBack;
	}

	public void OnClickYES()
	{
		Answer(true);
	}

	public void OnClickNO()
	{
		Answer(false);
	}

	/// <summary>
	/// Only the first answer counts.
	/// </summary>
	private void Answer(bool result)
	{
		if (!enabled)
		{
			return;
		}
		enabled = false;
		AudioManager.Instance.PlaySoundEffect("UI/button_common");
		mask.DOFade(0, 0.25f);
		AudioManager.Instance.PlaySoundEffect("UI/pop_up_close");
		container.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
		{
			if (m_onCallBack != null)
			{
				m_onCallBack(result);
			}
			Destroy(gameObject);
		});
	}

	/// <summary>
	/// Puts the popup on the canvas and makes it the shown one.
	/// </summary>
	public static ConfirmPopUpController CreateAlert()
	{
		instance = Instantiate(Resources.Load<ConfirmPopUpController>("ConfirmPopUp"));
		instance.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
		instance.transform.localScale = Vector3.one;
		instance.transform.localPosition = Vector3.zero;
		return instance;
	}

	void OnDestroy()
	{
		instance = null;
	}
}
