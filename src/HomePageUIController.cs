/*
 * Drives the home page UI. Start records each control's anchored position, moves the controls
 * off-screen and hides the play button. ShowLogo and ShowPlayButton, called from the home page
 * manager's intro, animate them back in. The class also persists the sound toggle and opens the
 * shop, privacy page and rate-us popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HomePageUIController : MonoBehaviour
{
	public RectTransform logo;
	public RectTransform btnPlay;
	public RectTransform btnShop;
	public RectTransform btnSound;
	public RectTransform btnPrivacy;
	public RectTransform btnRateus;

	private Vector2 m_logoPos;
	private Vector2 m_shopPos;
	private Vector2 m_soundPos;
	private Vector2 m_privacyPos;
	private Vector2 m_rateUsPos;

	void Start ()
	{
		m_logoPos = logo.anchoredPosition;
		m_shopPos = btnShop.anchoredPosition;
		m_soundPos = btnSound.anchoredPosition;
		m_privacyPos = btnPrivacy.anchoredPosition;
		m_rateUsPos = btnRateus.anchoredPosition;

		btnSound.anchoredPosition += Vector2.up * 200;
		btnPrivacy.anchoredPosition += Vector2.up * 200;
		btnShop.anchoredPosition += Vector2.left * 200;
		// Rate-us starts from the shop button's already shifted spot rather than from its own
		// position plus an offset.
		btnRateus.anchoredPosition = btnShop.anchoredPosition;
		logo.anchoredPosition = new Vector2 (logo.anchoredPosition.x, 670);

		btnPlay.localScale = Vector3.zero;
		btnPlay.gameObject.SetActive (false);

		// The stored value is inverted relative to the toggle. The default 1 means sound on with
		// the toggle off, and 0 means muted with the toggle on. LaunchManager uses the same value
		// directly as the listener volume.
		int state = PlayerPrefs.GetInt ("audio", 1);
		btnSound.GetComponent<Toggle> ().isOn = state == 0;
		// The listener is added after isOn is set, so restoring the saved state does not trigger
		// OnAudioChange.
		btnSound.GetComponent<Toggle> ().onValueChanged.AddListener (OnAudioChange);
	}

	public void OnClickShop()
	{
		AudioManager.Instance.PlaySoundEffect ("UI/button_common");
		Transform popUp = Instantiate (Resources.Load<Transform> ("IapPopUp"));
		// Popups are parented under the Canvas-tagged object, and their scale and position are
		// reset so they sit centred at normal size.
		popUp.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform);
		popUp.localScale = Vector3.one;
		popUp.localPosition = Vector3.zero;
	}

	void OnAudioChange(bool flag)
	{
		AudioManager.Instance.PlaySoundEffect ("UI/button_common");
		btnSound.GetComponent<Toggle> ().isOn = flag;
		PlayerPrefs.SetInt ("audio", flag ? 0 : 1);
		AudioListener.volume = flag ? 0 : 1;
		PlayerPrefs.Save ();
	}

	public void ShowLogo()
	{
		AudioManager.Instance.PlayMusic ("UI/title", 1, false, true);
		// Once the logo lands it bobs 10 units up and down indefinitely, and the side buttons
		// slide back to their recorded positions.
		logo.DOAnchorPosY (m_logoPos.y, 0.5f).SetEase (Ease.OutBack).OnComplete (() => {
            logo.DOAnchorPosY(m_logoPos.y + 10, 1.25f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
			btnPrivacy.DOAnchorPos (m_privacyPos, 0.5f);
			btnSound.DOAnchorPos (m_soundPos, 0.5f);
			btnShop.DOAnchorPos (m_shopPos, 0.5f);
			btnRateus.DOAnchorPos (m_rateUsPos, 0.5f);
			logo.GetComponentInChildren<ParticleSystem> ().Play ();
		});
	}

	public void ShowPrivacy()
	{
        AudioManager.Instance.PlaySoundEffect ("UI/button_common");
		Application.OpenURL ("http://www.studio.example/privacy/");
	}

	public void ShowRateus()
	{
        AudioManager.Instance.PlaySoundEffect ("UI/button_common");
		RateUsPopUp rateUs = Instantiate (Resources.Load<RateUsPopUp> ("RateUsPopUp"));
		rateUs.transform.SetParent (GameObject.FindGameObjectWithTag ("Canvas").transform);
		rateUs.transform.localScale = Vector3.one;
		rateUs.transform.localPosition = Vector3.zero;
	}

	public void ShowPlayButton()
	{
		btnPlay.gameObject.SetActive (true);
		AudioManager.Instance.PlaySoundEffect ("UI/show");
		btnPlay.transform.DOScale (1, 0.75f).SetEase (Ease.OutBack);
		// FastBeyond360 makes -360 a full turn; otherwise it would resolve to no rotation.
		btnPlay.transform.DOLocalRotate (new Vector3 (0, 0, -360), 0.75f, RotateMode.FastBeyond360);
	}
}
