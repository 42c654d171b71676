// Dressup: the first bar opens one of eight icon bars in the second bar: seven of clothes (items
// from module5/<bar>/<bar>_<i>.png) and the fans made in Fan DIY. The intro dialog comes first.
using System;
using Stars;
using UnityEngine;
using UnityEngine.UI;

public static class DressupScene
{
	static readonly string[] s_bars = { "Headwear", "Necklace", "Earring", "Cloth", "Dress", "Shoe", "Tippet", "DiyFan" };

	[Scene("Dressup")]
	static void Build()
	{
		Kit.Camera();
		RectTransform canvas = Kit.Canvas();
		Kit.Image(Kit.Make("Background", canvas).transform, "dressup_bg");
		DressupManager m = new GameObject("DressupManager").AddComponent<DressupManager>();
		// The fan icons of every keel and sector style and colour Fan DIY offers, and its pendants.
		foreach (string part in new[] { "keel", "sector" })
			for (int s = 1; s <= 2; s++)
				for (int c = 1; c <= 8; c++)
					Preload(m, string.Format("module2/{0}/{0}{1}_{2}_s.png", part, s, c), null);
		for (int p = 1; p <= 3; p++)
			Preload(m, "module2/pendant/pendant_" + p + ".png", "pendant_" + p);

		// The character: Container (zoomed on the head, its origin) / Jamsime (slides in) / Jasmine.
		DressupViewController view = m.viewController = new GameObject("DressupView").AddComponent<DressupViewController>();
		view.container = Kit.At(Kit.Make("Container", view.transform).transform, 0, 2);
		view.jamsime = Kit.At(Kit.Make("Jamsime", view.container).transform, 0, -2.5f);
		Kit.Fill(Kit.Make("Jasmine", view.jamsime, typeof(Animator), typeof(BodyPart)).GetComponent<BodyPart>());

		// The intro: Jasmine of the dialog comes in from the left under a dark mask.
		DressupDialogController dialog = m.dialogController = new GameObject("DressupDialog").AddComponent<DressupDialogController>();
		dialog.jasmine = Kit.At(Kit.Make("Jasmine", dialog.transform, typeof(Animator)).transform, -7.5f, -2);
		dialog.audioClip = Resources.Load<AudioClip>("Voice/m5_thetrending");

		// The bars: the first holds one icon a bar, the second shows the bar picked, with a back button.
		DressupUIController ui = m.uiController = canvas.gameObject.AddComponent<DressupUIController>();
		ui.firstIconBar = Kit.At((RectTransform)Kit.Make("FirstIconBar", canvas).transform, -90, 0);
		ui.firstContent = (RectTransform)Kit.Make("Content", ui.firstIconBar).transform;
		ui.secondIconBar = Kit.At((RectTransform)Kit.Make("SecondIconBar", canvas).transform, -150, 0);
		ui.secondContent = (RectTransform)Kit.Make("Content", ui.secondIconBar).transform;
		Kit.Image(Kit.OnClick(Kit.At(Kit.Make("BtnBack", ui.secondIconBar).transform, 0, 330), ui.HideSecondBar), "btn_back");
		ui.secondIconBar.gameObject.SetActive(false);
		ui.fanIconPrefab = Resources.Load<RectTransform>("DressupFanIcon");
		Kit.Fill(ui);
		Kit.Image(Kit.OnClick(Kit.At(ui.buttonFinish.transform, 60, 300), ui.OnClickFinish), "btn_finish");
		ui.diyFanIcons.gameObject.AddComponent<ToggleGroup>();
		dialog.mask = Kit.Add<Image>("Mask", canvas);
		dialog.mask.rectTransform.sizeDelta = new Vector2(1024, 768);
		dialog.dialog = Kit.Image(Kit.At(Kit.Make("Dialog", canvas).transform, 120, 200), "dressup_dialog").transform;
		dialog.mask.gameObject.SetActive(false);
		dialog.dialog.gameObject.SetActive(false);

		Action<string>[] change = { view.ChangeHeadwear, view.ChangeNecklace, view.ChangeEarring, view.ChangeCloth, view.ChangeDress, view.ChangeShoe, view.ChangeTippet };
		for (int i = 0; i < s_bars.Length; i++)
		{
			RectTransform bar = (RectTransform)ui.transform.Find(s_bars[i] + "Icons");
			Icon(ui.firstContent, "Btn" + s_bars[i], -90 * i).onClickEvent.AddListener(() => ui.ShowSecondIconBar(bar));
			for (int j = 1; i < change.Length && j <= 3; j++)
			{
				// Items 1 and 2 are free; 3 waits for the all-content purchase.
				ToolIconButton item = Icon(bar, j + string.Empty, 90 - 90 * j);
				Action<string> c = change[i];
				item.onClickEvent.AddListener(() => c(item.name));
				if (j == 3)
				{
					item.lockType = ToolIconButton.LockType.Content;
					Kit.Image(Kit.Make("Lock", item.transform).transform, "lock");
				}
			}
			bar.sizeDelta = new Vector2(90, 270);
		}
	}

	static void Preload(BasePageManager m, string path, string key)
	{
		m.preloadAssets.Add(new BasePageManager.Asset { path = path, key = key ?? path.Substring(path.LastIndexOf('/') + 1).Replace(".png", "") });
	}

	static ToolIconButton Icon(Transform bar, string name, float y)
	{
		GameObject go = Kit.Make(name, bar, typeof(ToolIconButton));
		Kit.Image(Kit.At(go.transform, 0, y), "icon_" + bar.name.ToLowerInvariant() + "_" + name.ToLowerInvariant());
		return go.GetComponent<ToolIconButton>();
	}

	// The icon of a designed fan: its sector, keel and pendant pictures.
	[Prefab("DressupFanIcon")]
	static GameObject FanIcon()
	{
		GameObject go = Kit.Make("FanIcon", null, typeof(RectTransform), typeof(Toggle), typeof(ToolIconButton));
		foreach (string part in new[] { "Sector", "Keel", "Pendant" })
			Kit.Add<Image>(part, go.transform);
		return go;
	}
}
