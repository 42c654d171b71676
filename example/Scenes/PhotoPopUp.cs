// The party's camera popup: a flash over the canvas that fades and goes.
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PhotoPopUp : MonoBehaviour
{
	public Image flash;

	IEnumerator Start()
	{
		yield return flash.DOFade(0, 0.6f).WaitForCompletion();
		Destroy(gameObject);
	}

	[Prefab("PhotoPopUp")]
	static GameObject Build()
	{
		PhotoPopUp p = Kit.Make("PhotoPopUp", null, typeof(RectTransform), typeof(PhotoPopUp)).GetComponent<PhotoPopUp>();
		Kit.Fill(p).flash.rectTransform.sizeDelta = new Vector2(1024, 768);
		return p.gameObject;
	}
}
