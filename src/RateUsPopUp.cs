using UnityEngine;
using DG.Tweening;

/// <summary>
/// Rating prompt (prefab "RateUsPopUp"): rate opens the store page and records that the player
/// rated; later just closes.
/// </summary>
public class RateUsPopUp : MonoBehaviour
{
	public RectTransform container;

	void Awake()
	{
		container.localScale = Vector3.zero;
	}

	void Start()
	{
		AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
		container.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
	}

	public void OnClickRate()
	{
		if (enabled)
		{
			Application.OpenURL(UnlockManager.downloadLink);
			UnlockManager.instance.SetRateused();
			Close();
		}
	}

	public void OnClickLater()
	{
		if (enabled)
		{
			Close();
		}
	}

	private void Close()
	{
		enabled = false;
		AudioManager.Instance.PlaySoundEffect("UI/button_common");
		container.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() => Destroy(gameObject));
	}
}
