/*
 * Builds a modal yes/no popup from the "BackMapAlertPop" Resources prefab under the object tagged
 * "Canvas", fades in a half-transparent mask and scales the container in. The expected sequence is
 * CreateAlert, then Show with a callback, then a button calling OnClickYES or OnClickNO. Close
 * stores the answer, plays the closing tweens, hands the answer to the subscribed callbacks once
 * the container has shrunk, and then destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
public class BackMapAlertPopController : MonoBehaviour
{
    public static BackMapAlertPopController instance;

	
    public Image mask;

	
    public RectTransform container;

	
    private bool m_result;

	
    public event Action<bool> OnCallBack;

	/// <summary>
	/// Starts the mask fully transparent and the container at zero scale, so the tweens in Show
	/// animate in from nothing.
	/// </summary>
	private void Awake()
	{
        Color c = mask.color;
        c.a = 0;
        mask.color = c;

        container.localScale = Vector3.zero;
	}

	public void Show(Action<bool> callBack)
	{
		Messenger.DispatchEvent("event_popup");
		Canvas canvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
		if (canvas)
		{
			canvas.SendMessage("OnCameraStart", SendMessageOptions.DontRequireReceiver);
		}
        //display mask
        mask.DOFade(0.5f, 0.25f);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
		//show container
		container.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);

		//add callback
		OnCallBack += callBack;
	}

    /// <summary>
    /// Clicks count only while the component is enabled. Close disables it, so a second click
    /// during the closing tween is ignored and the callback fires once.
    /// </summary>
    public void OnClickYES()
	{
		if (enabled)
		{
            AudioManager.Instance.PlaySoundEffect("UI/button_common");
			m_result = true;
			Close();
		}
	}

    public void OnClickNO()
	{
		if (enabled)
		{
            AudioManager.Instance.PlaySoundEffect("UI/button_common");
			m_result = false;
			Close();
		}
	}

    private void Close()
	{
		enabled = false;
		//mask
        mask.DOFade(0, 0.25f);
        AudioManager.Instance.PlaySoundEffect("UI/pop_up_close");
		//container
		container.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() => { 
			if(OnCallBack != null)
			{
				OnCallBack(m_result);
			}
			OnCallBack = null;
			Destroy(gameObject);
		});
    }

    /// <summary>
    /// Returns null when the prefab cannot be loaded. Show still has to be called on the returned
    /// controller.
    /// </summary>
    public static BackMapAlertPopController CreateAlert()
    {
		RectTransform prefab = Resources.Load<RectTransform>("BackMapAlertPop");
        if (prefab)
        {
			RectTransform popup = GameObject.Instantiate(prefab);
            popup.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
			popup.localScale = Vector3.one;
			popup.localPosition = Vector3.zero;
			return popup.GetComponent<BackMapAlertPopController>();
        }
        return null;
    }

    void OnDestroy(){
        instance = null;
    }
}
