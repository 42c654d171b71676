// DecoraParty (the party room decorated from two icon bars) and PartyPage (the party in the room).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class PartyScenes
{
	// The room's slots in the bars' order, as their pictures are named.
	static readonly string[] s_slots = { "decoration", "smallrugs", "station", "table", "board", "cakes", "lighting", "sofa", "carpet" };

	// Places in the room, the map layer: its pictures run from x 0, where zone 1 begins, to 45. A
	// zone is a slice 7.68 wide from its x, which MoveTo(zone + offset) centres in the view. Zone 2
	// lies where step 3 walks Jasmine and Andre and then places them (10, 12.27); zone 3 lies more
	// than a slice past it, so that from zone 2 the showcase finds zone 2 the nearer. The guests
	// wait left of the view and walk in rightwards.
	static readonly Dictionary<string, Vector2> s_at = new Dictionary<string, Vector2>
	{
		{ "bg1", new Vector2(11.25f, 0) }, { "bg2", new Vector2(33.75f, 0) },
		{ "zone1", new Vector2(0, 0) }, { "zone2", new Vector2(6, 0) }, { "zone3", new Vector2(14, 0) }, { "zone4", new Vector2(22, 0) },
		{ "decoration", new Vector2(11, 2) }, { "smallrugs", new Vector2(10, -3) }, { "station", new Vector2(12.5f, 0) },
		{ "table", new Vector2(19, -1) }, { "board", new Vector2(17, 1.5f) }, { "cakes", new Vector2(19, 0) },
		{ "lightings", new Vector2(27, 3) }, { "sofa", new Vector2(27, -1) }, { "carpet", new Vector2(27, -3) },
		{ "nickStand", new Vector2(-1, -1.5f) }, { "denzel", new Vector2(-2, -1.5f) }, { "jasmine", new Vector2(-2, -1.5f) },
		{ "andre", new Vector2(-1, -1.5f) }, { "amy", new Vector2(-2, -1.5f) }, { "dora", new Vector2(-1, -1.5f) }, { "nickSit", new Vector2(28, -1) },
	};

	// The map holds the map layer, with view T on it: backgrounds, zones, slots (with particles),
	// characters. The map stands so that where PartyViewController.Start puts the layer (zone 1 plus
	// the offset, -1.28) the view shows the room from 2.88 to 13.12: the walks of steps 1 to 4, from
	// zone 1's middle to zone 2's.
	static T Room<T>() where T : MonoBehaviour
	{
		Transform map = Kit.At(Kit.Make("Map", null).transform, -6.72f, 0);
		GameObject go = Kit.Make("MapLayer", map, typeof(MapLayer), typeof(SpriteMapViewport), typeof(T));
		T view = go.GetComponent<T>();
		typeof(T).GetField("map").SetValue(view, map);
		typeof(T).GetField("maplayer").SetValue(view, go.GetComponent<MapLayer>());
		Kit.Fill(view);
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			Component c = f.GetValue(view) as Component;
			if (c == null || !s_at.ContainsKey(f.Name))
				continue;
			Kit.At(c.transform, s_at[f.Name].x, s_at[f.Name].y);
			if (c is SpriteRenderer && !f.Name.StartsWith("bg"))
				Kit.Make("Particle", c.transform, typeof(ParticleSystem));
			else if (c.GetType() == typeof(Transform) && !f.Name.StartsWith("zone"))
				Kit.Make(f.Name == "jasmine" ? "jasmine" : "Body", c.transform, typeof(Animator));
		}
		return view;
	}

	// What both pages' Init read from the cache.
	static List<BasePageManager.Asset> Preload()
	{
		List<BasePageManager.Asset> list = new List<BasePageManager.Asset>();
		foreach (string p in new[] { "ctw007_bg_5", "ctw007_bg_6", "table/table_1", "sofa/sofa_1" })
			list.Add(new BasePageManager.Asset { path = "module1/" + p + ".png" });
		return list;
	}

	// A button waiting off-screen at x: not to be pressed until the page slides it in.
	static void Btn(Button b, float x, UnityAction action, string sprite)
	{
		Kit.Image(Kit.OnClick(Kit.At(b.transform, x, 0), action), sprite);
		b.enabled = false;
	}

	// An icon of a bar, firing action; locked ones show a Lock child.
	static ToolIconButton Icon(string name, Transform bar, UnityAction action, ToolIconButton.LockType locked = ToolIconButton.LockType.None)
	{
		ToolIconButton icon = Kit.Add<ToolIconButton>(name, bar);
		icon.id = name;
		icon.lockType = locked;
		icon.onClickEvent.AddListener(action);
		Kit.Image(icon, "icon_" + name);
		if (locked != ToolIconButton.LockType.None)
			Kit.Image(Kit.Make("Lock", icon.transform).transform, "lock");
		Kit.At(icon.transform, 0, 150 - bar.childCount * 100);
		return icon;
	}

	[Scene("DecoraParty")]
	static void BuildDecoraParty()
	{
		Kit.Camera();
		DecoraPartyViewController view = Room<DecoraPartyViewController>();
		RectTransform canvas = Kit.Canvas();
		DecoraPartyUIController ui = canvas.gameObject.AddComponent<DecoraPartyUIController>();
		ui.firstIconBar = (RectTransform)Kit.At(Kit.Make("FirstIconBar", canvas).transform, -90, 0);
		ui.firstContent = (RectTransform)Kit.Make("FirstContent", ui.firstIconBar).transform;
		ui.secondIconBar = (RectTransform)Kit.At(Kit.Make("SecondIconBar", canvas).transform, -150, 0);
		ui.secondContent = (RectTransform)Kit.Make("SecondContent", ui.secondIconBar).transform;
		ui.secondIconBar.gameObject.SetActive(false);
		Kit.Fill(ui);
		Btn(ui.buttonFinish, 60, ui.OnClickFinish, "btn_finish");
		Kit.Image(Kit.OnClick(Kit.At(Kit.Make("BtnBack", ui.secondIconBar).transform, 0, 250), ui.HideSecondBar), "btn_back");

		RectTransform[] bars = { ui.decoraIcons, ui.smallrugsIcons, ui.stationIcons, ui.tableIcons, ui.boardIcons, ui.cakesIcons, ui.lightingIcons, ui.sofaIcons, ui.carpetIcons };
		Action<int>[] change = { view.ChangeDecoration, view.ChangeSmallrugs, view.ChangeStation, view.ChangeTable, view.ChangeBoard, view.ChangeCakes, view.ChangeLight, view.ChangeSofa, view.ChangeCarpet };
		SpriteRenderer[] slots = { view.decoration, view.smallrugs, view.station, view.table, view.board, view.cakes, view.lightings, view.sofa, view.carpet };
		for (int s = 0; s < 9; s++)
		{
			RectTransform bar = bars[s];
			Action<int> c = change[s];
			SpriteRenderer slot = slots[s];
			bar.sizeDelta = new Vector2(100, 400);
			// The last category opens with the levels.
			Icon(s_slots[s], ui.firstContent, () => ui.ShowSecondIconBar(bar), s == 8 ? ToolIconButton.LockType.Level : ToolIconButton.LockType.None);
			Icon("Cancel", bar, () => view.CancelRenderers(slot));
			for (int i = 1; i <= 3; i++)
			{
				int n = i;
				// The third of a bar opens with the content.
				Icon(s_slots[s] + "_" + i, bar, () => c(n), i == 3 ? ToolIconButton.LockType.Content : ToolIconButton.LockType.None);
			}
		}

		DecoraPartyDialogController dialog = Kit.Fill(new GameObject("DialogController").AddComponent<DecoraPartyDialogController>());
		Kit.Make("Body", Kit.At(dialog.jasmine, -7.5f, -1.5f), typeof(Animator));
		Kit.Image(Kit.At(dialog.dialog, 1.5f, 2), "dialog_oknow");
		dialog.dialog.gameObject.SetActive(false);
		dialog.audioClip = Resources.Load<AudioClip>("DecoraParty/jasmine_m1_oknow");

		DecoraPartyManager m = new GameObject("DecoraPartyManager").AddComponent<DecoraPartyManager>();
		m.ViewController = view;
		m.uiController = ui;
		m.dialogController = dialog;
		m.preloadAssets = Preload();
	}

	[Scene("PartyPage")]
	static void BuildPartyPage()
	{
		Kit.Camera();
		PartyViewController view = Room<PartyViewController>();
		RectTransform canvas = Kit.Canvas();
		PartyUIController ui = Kit.Fill(canvas.gameObject.AddComponent<PartyUIController>());
		Btn(ui.buttonFinish, 60, ui.OnClickFinish, "btn_finish");
		Btn(ui.btnLeft, -60, ui.OnLeft, "btn_left");
		Btn(ui.btnRight, 60, ui.OnRight, "btn_right");
		// Speech bubbles by speaker: the host, Jasmine, Nicki.
		string[] speakers = { "Host", "Jasmine", "Nicki" };
		ui.dialogController.bubbles = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			Transform b = Kit.At(Kit.Image(Kit.Make(speakers[i] + "Bubble", ui.dialogController.transform).transform, "bubble").transform, i * 300 - 300, 250);
			Kit.Add<Text>("Text", b);
			b.gameObject.SetActive(false);
			ui.dialogController.bubbles[i] = b;
		}

		PartyPageManager m = new GameObject("PartyPageManager").AddComponent<PartyPageManager>();
		m.ViewController = view;
		m.uiController = ui;
		m.preloadAssets = Preload();
	}
}
