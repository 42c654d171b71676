// The prefabs that the game loads through Resources: loading screens, popups, the block layer.
using UnityEngine;
using UnityEngine.UI;

// The shop popup of the scenes: a plain panel that its close button destroys.
public class PopUpPanel : MonoBehaviour
{
	public void Close()
	{
		Destroy(gameObject);
	}
}

public static class Prefabs
{
	[Prefab("Loading")]
	static GameObject Loading()
	{
		return Full<Loading>("Loading", "loading").gameObject;
	}

	// The launch's loading screen goes on to the next scene at once.
	[Prefab("Loading2")]
	static GameObject Loading2()
	{
		Loading l = Full<Loading>("Loading2", "loading2");
		l.delay = 0;
		return l.gameObject;
	}

	[Prefab("BlockLayer")]
	static GameObject BlockLayer()
	{
		return Full<BlockLayer>("BlockLayer", "blank").gameObject;
	}

	[Prefab("ConfirmPopUp")]
	static GameObject ConfirmPopUp()
	{
		ConfirmPopUpController c = PopUp<ConfirmPopUpController>("ConfirmPopUp");
		c.messageText.transform.SetParent(c.container, false);
		Buttons(c.container, "BtnYes", c.OnClickYES, "BtnNo", c.OnClickNO);
		return c.gameObject;
	}

	[Prefab("BackMapAlertPop")]
	static GameObject BackMapAlertPop()
	{
		BackMapAlertPopController c = PopUp<BackMapAlertPopController>("BackMapAlertPop");
		Buttons(c.container, "BtnYes", c.OnClickYES, "BtnNo", c.OnClickNO);
		return c.gameObject;
	}

	[Prefab("RateUsPopUp")]
	static GameObject RateUsPopUp()
	{
		RateUsPopUp c = PopUp<RateUsPopUp>("RateUsPopUp");
		Buttons(c.container, "BtnRate", c.OnClickRate, "BtnLater", c.OnClickLater);
		return c.gameObject;
	}

	[Prefab("IapPopUp")]
	static GameObject IapPopUp()
	{
		PopUpPanel c = PopUp<PopUpPanel>("IapPopUp");
		Kit.Image(Kit.OnClick(Kit.At(Kit.Make("BtnClose", c.transform.Find("Container")).transform, 300, 200), c.Close), "btn_close");
		return c.gameObject;
	}

	// A full-screen object of its own (not on the scene's canvas) with component T.
	static T Full<T>(string name, string sprite) where T : Component
	{
		GameObject go = Kit.Make(name, null, typeof(RectTransform), typeof(Canvas), typeof(T));
		Kit.Image(Kit.Make("Background", go.transform).transform, sprite).rectTransform.sizeDelta = new Vector2(1024, 768);
		go.transform.localScale = Vector3.one * 0.01f;
		return go.GetComponent<T>();
	}

	// A popup for the canvas: a half-dark Mask, a Container panel, then c's other fields filled.
	static T PopUp<T>(string name) where T : Component
	{
		T c = Kit.Make(name, null, typeof(RectTransform), typeof(T)).GetComponent<T>();
		Image mask = Kit.Add<Image>("Mask", c.transform);
		mask.color = new Color(0, 0, 0, 0.5f);
		mask.rectTransform.sizeDelta = new Vector2(1024, 768);
		Kit.Image(Kit.Make("Container", c.transform).transform, name.ToLowerInvariant() + "_bg").rectTransform.sizeDelta = new Vector2(700, 500);
		return Kit.Fill(c);
	}

	static void Buttons(Transform parent, string a, UnityEngine.Events.UnityAction onA, string b, UnityEngine.Events.UnityAction onB)
	{
		Kit.Image(Kit.OnClick(Kit.At(Kit.Make(a, parent).transform, -150, -150), onA), a.ToLowerInvariant());
		Kit.Image(Kit.OnClick(Kit.At(Kit.Make(b, parent).transform, 150, -150), onB), b.ToLowerInvariant());
	}
}
