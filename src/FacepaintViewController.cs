/*
 * Owns the character shown in face paint and the BodyPart whose facepaint1, facepaint2 and
 * facepaint3 layers get painted. Init swaps in a copy of GameManager's savedJasmine when one
 * exists, and points both tools' canvases at the part being shown. Textures are loaded from
 * streaming assets by coroutines that hand results to callbacks. Save replaces savedJasmine with a
 * persistent copy of the painted character.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class FacepaintViewController : MonoBehaviour {

	public Transform jamsime;

	/// <summary>
	/// The part being painted, inside the displayed character.
	/// </summary>
	BodyPart m_Part;
	/// <summary>
	/// The matching part inside the saved copy. It lets checks skip destroying sprites the copy
	/// still uses.
	/// </summary>
	BodyPart m_SavePart;

	public ParticleSystem paint3Particle;

	public void Init ()
	{
		m_Part = jamsime.GetComponentInChildren<BodyPart> ();
		// The default child 0 is replaced by an instance of the saved character, and m_Part is
		// taken from that instance, including inactive children.
		if (GameManager.Instance.savedJasmine != null) {
			Destroy (jamsime.GetChild (0).gameObject);
			m_SavePart = GameManager.Instance.savedJasmine.GetComponentInChildren<BodyPart> (true);
			GameObject jasmineSave = Instantiate (GameManager.Instance.savedJasmine);
			m_Part = jasmineSave.GetComponentInChildren<BodyPart> (true);
			jasmineSave.transform.parent = jamsime;
			jasmineSave.transform.localScale = Vector3.one;
			jasmineSave.transform.localPosition = Vector3.zero;
			jasmineSave.SetActive (true);
		}

		jamsime.gameObject.SetActive (false);
		Vector3 pos = jamsime.localPosition;
		// The character starts hidden at local x = 8.
		pos.x = 8;
		jamsime.localPosition = pos;
		jamsime.gameObject.SetActive (false);

		jamsime.GetComponentInChildren<Animator> (true).Play ("jasmine_breath");

		// This has to come after m_Part is chosen, so the tools paint onto the copy that is on
		// screen.
		FacepaintManager.Instance.uiController.paint1Tool.painterCanvas = m_Part.facepaint1;
		FacepaintManager.Instance.uiController.paint2Tool.painterCanvas = m_Part.facepaint2;
	}

	public void PlayAnim (string name)
	{
		jamsime.GetComponentInChildren<Animator> ().Play (name);
	}

	public void ClearPaint1 ()
	{
		m_Part.facepaint1.ClearCanvas ();
	}

	public void ClearPaint2 ()
	{
		m_Part.facepaint2.ClearCanvas ();
	}


	public void ShowPaint1 (int i)
	{
		// With i = 2 this loads module4/facepaint1/facepaint_1_2_0.png. The old source texture is
		// destroyed at once and the new one is assigned when loading finishes. The canvas is
		// initialised only once, on its first texture.
		string url = "module4/facepaint1/facepaint_1_" + i + "_0.png";
		if (m_Part.facepaint1.sourceTexture) {
			DestroyImmediate (m_Part.facepaint1.sourceTexture);
		}
		StartCoroutine (LoadTexture (url, (Texture2D t) => {
			m_Part.facepaint1.sourceTexture = t;
			if (!m_Part.facepaint1.isInited) {
				m_Part.facepaint1.Init ();
			}

			m_Part.facepaint1.ShowScribbleComplete ();
		}));
	}

	public void ShowPaint2 (int i)
	{
		string url = "module4/facepaint2/facepaint_2_" + i + "_0.png";
		if (m_Part.facepaint2.sourceTexture) {
			DestroyImmediate (m_Part.facepaint2.sourceTexture);
		}
		StartCoroutine (LoadTexture (url, (Texture2D t) => {
			m_Part.facepaint2.sourceTexture = t;
			if(!m_Part.facepaint2.isInited){
				m_Part.facepaint2.Init();
			}
			
			m_Part.facepaint2.ShowScribbleComplete ();
		}));
	}

	public void CancelPaint3 ()
	{
		// The current paint3 sprite and its texture are destroyed unless the saved copy uses the
		// same sprite.
		if (m_Part.facepaint3.sprite && m_Part.facepaint3.sprite.texture &&
		    CheckCanDestroySprite (m_Part.facepaint3.sprite)) {
			DestroyImmediate (m_Part.facepaint3.sprite.texture, false);
			DestroyImmediate (m_Part.facepaint3.sprite, false);
		}
	}

	public void ChangePaint3 (string i)
	{
		string url = "module4/facepaint3/facepaint_3_" + i + ".png";
		StartCoroutine (LoadTextureAndReplace (url,m_Part.facepaint3));

		GamePageManager.gamePageInstance.PlayRandomSound ();
		paint3Particle.Play ();
	}



	IEnumerator LoadTextureAndReplace (string url, SpriteRenderer sr, System.Action<bool> callBack = null)
	{
		WWW www = new WWW (FileUtil.streamingAssetPath + url);
		yield return www;
		if (www.isDone) {
			// The old sprite is destroyed only if the load succeeded, it is not packed, and it is
			// not shared with the saved copy. The new sprite has a centred pivot and 100 pixels
			// per unit, and the callback receives true or false.
			if (sr.sprite && !sr.sprite.packed && sr.sprite.texture &&
			    CheckCanDestroySprite (sr.sprite) && (www.error == null || www.error.Length == 0)) {
				DestroyImmediate (sr.sprite.texture, false);
				DestroyImmediate (sr.sprite, false);
			}
			if (www.error == null || www.error.Length == 0) {
				Texture2D tex = www.textureNonReadable;
				tex.wrapMode = TextureWrapMode.Clamp;
				sr.sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), Vector2.one * 0.5f, 100f, 0, SpriteMeshType.FullRect);
				tex.name = url;
				if (callBack != null) {
					callBack (true);
				}
			} else {
				print (www.error);
				if (callBack != null) {
					callBack (false);
				}
			}
		}
		www.Dispose ();
	}



	IEnumerator LoadTexture (string url, System.Action<Texture2D> callBack = null)
	{
		WWW www = new WWW (FileUtil.streamingAssetPath + url);
		yield return www;
		if (www.isDone) {
			// On error the message is printed and the callback receives null.
			if (www.error == null || www.error.Length == 0) {
				Texture2D tex = www.textureNonReadable;
				tex.wrapMode = TextureWrapMode.Clamp;
				if (callBack != null) {
					callBack (tex);
				}
			} else {
				print (www.error);
				if (callBack != null) {
					callBack (null);
				}
			}
		}
		www.Dispose ();
	}

	/// <summary>
	/// Returns true when there is no saved copy; otherwise it returns false if the saved part uses
	/// the same sprite.
	/// </summary>
	bool CheckCanDestroySprite (Sprite sp)
	{
		if (m_SavePart != null) {
			return !m_SavePart.CheckSameSprite (sp);
		}
		return true;
	}

	public void Save ()
	{
		if (GameManager.Instance.savedJasmine != null) {
			Destroy (GameManager.Instance.savedJasmine);
		}
		// The old saved copy is destroyed, and the copy is taken 0.5 s after the breath trigger.
		m_Part.GetComponentInChildren<Animator> ().SetTrigger ("jasmine_breath");
		StartCoroutine (_DelaySave ());
	}

	IEnumerator _DelaySave ()
	{
		yield return new WaitForSeconds (0.5f);
		// The copy is renamed, hidden, moved out to x = 3000 and kept across scene loads.
		GameManager.Instance.savedJasmine = Instantiate (m_Part.gameObject);
		GameManager.Instance.savedJasmine.name = "jasmine";
		m_SavePart = GameManager.Instance.savedJasmine.GetComponentInChildren<BodyPart> (true);
		GameManager.Instance.savedJasmine.SetActive (false);
		GameManager.Instance.savedJasmine.transform.localPosition = new Vector3 (3000, 0, 0);
		DontDestroyOnLoad (GameManager.Instance.savedJasmine);
	}
}
