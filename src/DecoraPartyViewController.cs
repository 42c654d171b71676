/*
 * Drives the party-decorating scene through nine sprite slots. Each Change method stores the
 * chosen item index for one slot, loads that item's image from streaming assets in a coroutine,
 * plays the slot's particle effect and a random sound, and pans the map layer to the zone holding
 * that slot. Init must run first to set the backgrounds and the default table and sofa images,
 * which match those slots' starting index of 1; the other slots start at -1, meaning empty.
 * CancelRenderers clears a slot and its index, SaveChanged copies all nine indices to GameManager,
 * and InitScroll and ScrollShowScene run the opening and closing pans with dragging turned off.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class DecoraPartyViewController : MonoBehaviour {

    public SpriteRenderer bg1;
    public SpriteRenderer bg2;

    public Transform map;
    public Transform zone1;
    public Transform zone2;
    public Transform zone3;
    public Transform zone4;
    public MapLayer maplayer;

    /// <summary>
    /// Horizontal shift added to every zone target except the zone1 legs of ScrollShowScene; it
    /// stays 0 until Start has finished.
    /// </summary>
    float m_MapOffsetX;

    public SpriteRenderer decoration;
    public SpriteRenderer smallrugs;
    public SpriteRenderer station;
    public SpriteRenderer table;
    public SpriteRenderer board;
    public SpriteRenderer cakes;
    public SpriteRenderer lightings;
    public SpriteRenderer sofa;
    public SpriteRenderer carpet;

    /// <summary>
    /// Chosen item index per slot, where -1 means no chosen item. Table and sofa start at 1 because
    /// Init shows table_1 and sofa_1.
    /// </summary>
    int m_DecoraIdx = -1;
    int m_SmallrugsIdx = -1;
    int m_StationIdx = -1;
    int m_TableIdx = 1;
    int m_BoardIdx = -1;
    int m_CakesIdx = -1;
    int m_LightingIdx = -1;
    int m_SofaIdx = 1;
    int m_CarpetIdx = -1;

    /// <summary>
    /// These sprites come from the page's sprite cache, so the first later load on the table or
    /// sofa replaces them without destroying them.
    /// </summary>
    public void Init() {
        bg1.sprite = BasePageManager.cacheSprite["module1/ctw007_bg_5.png"];
        bg2.sprite = BasePageManager.cacheSprite["module1/ctw007_bg_6.png"];
        table.sprite = BasePageManager.cacheSprite["module1/table/table_1.png"];
        sofa.sprite = BasePageManager.cacheSprite["module1/sofa/sofa_1.png"];
    }
    /// <summary>
    /// Reads the viewport only after two frames have ended, so zone moves made before then use an
    /// offset of 0. With a viewport width of 6.0 the offset is (7.68 - 6.0) * 0.5 = 0.84.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        m_MapOffsetX = (7.68f - GetComponent<SpriteMapViewport>().viewPort.width) * 0.5f;
    }

	/// <summary>
	/// All four zone moves take 5 seconds and shift the zone's local position by the same x offset.
	/// </summary>
	public void MoveToZone1()
    {
        maplayer.MoveTo(zone1.localPosition + new Vector3(0f + m_MapOffsetX, 0, 0), 5f);
    }
    public void MoveToZone2()
    {
        maplayer.MoveTo(zone2.localPosition + new Vector3(0f + m_MapOffsetX, 0, 0), 5f);
    }
    public void MoveToZone3()
    {
        maplayer.MoveTo(zone3.localPosition + new Vector3(0f + m_MapOffsetX, 0, 0), 5f);
    }
    public void MoveToZone4()
    {
        maplayer.MoveTo(zone4.localPosition + new Vector3(0f + m_MapOffsetX, 0, 0), 5f);
    }

    /// <summary>
    /// The index is stored before the image has loaded, then the map pans. Decoration, small rugs
    /// and station sit in zone 2; table, board and cakes in zone 3; light, sofa and carpet in zone
    /// 4. For i = 3 the path is module1/decoration/decoration_3.png.
    /// </summary>
    public void ChangeDecoration(int i)
    {
        m_DecoraIdx = i;
        string url = "module1/decoration/decoration_" + i + ".png";
        ChangeRenderers(url, decoration);
        MoveToZone2();
    }

    public void ChangeSmallrugs(int i)
    {
        m_SmallrugsIdx = i;
        string url = "module1/smallrugs/smallrugs_" + i + ".png";
        ChangeRenderers(url, smallrugs);
        MoveToZone2();
    }

    public void ChangeStation(int i)
    {
        m_StationIdx = i;
        string url = "module1/station/station_" + i + ".png";
        ChangeRenderers(url, station);
        MoveToZone2();
    }

    public void ChangeTable(int i)
    {
        m_TableIdx = i;
        string url = "module1/table/table_" + i + ".png";
        ChangeRenderers(url, table);
        MoveToZone3();
    }

    public void ChangeBoard(int i)
    {
        m_BoardIdx = i;
        string url = "module1/borad/board_" + i + ".png";
        ChangeRenderers(url, board);
        MoveToZone3();
    }

    public void ChangeCakes(int i)
    {
        m_CakesIdx = i;
        string url = "module1/food/cakes_" + i + ".png";
        ChangeRenderers(url, cakes);
        MoveToZone3();
    }

    public void ChangeLight(int i)
    {
        m_LightingIdx = i;
        string url = "module1/lighting/lighting_" + i + ".png";
        ChangeRenderers(url, lightings);
        MoveToZone4();
    }

    public void ChangeSofa(int i)
    {
        m_SofaIdx = i;
        string url = "module1/sofa/sofa_" + i + ".png";
        ChangeRenderers(url, sofa);
        MoveToZone4();
    }

    public void ChangeCarpet(int i)
    {
        m_CarpetIdx = i;
        string url = "module1/carpet/carpet_" + i + ".png";
        ChangeRenderers(url, carpet);
        MoveToZone4();
    }

    /// <summary>
    /// Frees the slot's texture and sprite right away, unless the page's sprite cache holds them,
    /// and empties the slot, so the next load finds no sprite to destroy.
    /// </summary>
    public void CancelRenderers(SpriteRenderer sr)					// 释放掉原来的 图片 占用的 内存
    {
        if (sr.sprite && sr.sprite.texture && !BasePageManager.cacheSprite.ContainsValue(sr.sprite)) {
            UnityEngine.Object.DestroyImmediate(sr.sprite.texture, false);
            UnityEngine.Object.DestroyImmediate(sr.sprite, false);
        }
        sr.sprite = null;
        // Slots are matched by reference, so a renderer that is none of the nine only loses its
        // sprite and no index changes.
        if (sr == decoration) {
            m_DecoraIdx = -1;
        } else if (sr == smallrugs) {
            m_SmallrugsIdx = -1;
        } else if (sr == station) {
            m_StationIdx = -1;
        } else if (sr == table) {
            m_TableIdx = -1;
        } else if (sr == board) {
            m_BoardIdx = -1;
        } else if (sr == cakes) {
            m_CakesIdx = -1;
        } else if (sr == lightings) {
            m_LightingIdx = -1;
        } else if (sr == sofa) {
            m_SofaIdx = -1;
        } else if (sr == carpet) {
            m_CarpetIdx = -1;
        }
    }




    /// <summary>
    /// The particle effect and sound start at once, but the new sprite appears only when
    /// LoadTexture finishes in a later frame. Two quick changes on one slot start two loads, and
    /// whichever finishes last stays shown.
    /// </summary>
    private void ChangeRenderers(string url, SpriteRenderer sr)    // 更换精灵图片
    {
        // The effect is optional: a slot with no ParticleSystem in itself or its children skips
        // it.
        ParticleSystem ps = sr.GetComponentInChildren<ParticleSystem>();
        if (ps)
        {
            ps.Play();
        }
        StartCoroutine(LoadTexture(url, sr));

        GamePageManager.gamePageInstance.PlayRandomSound();
    }
    /// <summary>
    /// Copies all nine slot indices to GameManager, with -1 for slots cleared by CancelRenderers or
    /// never chosen.
    /// </summary>
    public void SaveChanged()
    {
        GameManager.Instance.decoraIdx = m_DecoraIdx;
        GameManager.Instance.smallrugsIdx = m_SmallrugsIdx;
        GameManager.Instance.stationIdx = m_StationIdx;
        GameManager.Instance.tableIdx = m_TableIdx;
        GameManager.Instance.boardIdx = m_BoardIdx;
        GameManager.Instance.cakesIdx = m_CakesIdx;
        GameManager.Instance.lightingIdx = m_LightingIdx;
        GameManager.Instance.sofaIdx = m_SofaIdx;
        GameManager.Instance.carpetIdx = m_CarpetIdx;
    }
    /// <summary>
    /// The old sprite and texture are destroyed once the request finishes, even if it failed,
    /// unless the page's sprite cache holds them. After an error the slot is left without an image
    /// while the stored index still points to it.
    /// </summary>
    IEnumerator LoadTexture(string url, SpriteRenderer sr,System.Action<bool> callBack=null)
    {
        WWW www = new WWW(FileUtil.streamingAssetPath + url);

        yield return www;
        // After the yield the request has finished, whether or not it failed.
        if (www.isDone) {
            if (sr.sprite && sr.sprite.texture && !BasePageManager.cacheSprite.ContainsValue(sr.sprite)) {
                UnityEngine.Object.DestroyImmediate(sr.sprite.texture, false);
                UnityEngine.Object.DestroyImmediate(sr.sprite, false);
            }//释放掉原来的 图片 占用的 内存
            if (www.error == null || www.error.Length == 0) {
                Texture2D tex = www.textureNonReadable;
                tex.wrapMode = TextureWrapMode.Clamp;
                // The sprite spans the whole texture, pivots at its centre and maps 100 pixels to
                // one world unit, so a 200x100 image is 2 by 1 units.
                sr.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f, 100f);
                if (callBack != null) {
                    callBack.Invoke(true);
                }
            } else if (callBack != null) {
                callBack.Invoke(false);
            }
        }
        // The request is disposed after both success and failure.
        www.Dispose();
    }

    /// <summary>
    /// Blocks dragging during a 2-second pan to x = 7.68, then restores dragging and tells
    /// DecoraPartyManager to start the game.
    /// </summary>
    public void InitScroll()
    {
        maplayer.dragEnable = false;
        maplayer.MoveTo(new Vector2(0 + 7.68f, 0f), 2f, () => {
            maplayer.dragEnable = true;
            DecoraPartyManager.Instance.StartGame();
        });
    }
    /// <summary>
    /// Saves the indices first, then picks a tour by world x. If zone2 is nearer x = 0 than zone3,
    /// the map pans to zone1 over 5 seconds and then to zone3 over 0.75. Otherwise it pans to zone4
    /// and then to zone1. The zone1 legs add no offset, and dragging is not turned back on here.
    /// </summary>
    public void ScrollShowScene()
    {
        maplayer.dragEnable = false;
        SaveChanged();
        if (Mathf.Abs(zone2.position.x) < Mathf.Abs(zone3.position.x)) {
            maplayer.MoveTo(zone1.localPosition, 5f, () => {
                maplayer.MoveTo(zone3.localPosition + new Vector3(0f + m_MapOffsetX, 0, 0), 0.75f, null);
            });
        } else {
            maplayer.MoveTo(zone4.localPosition + new Vector3(0f + m_MapOffsetX, 0, 0), 5f, () => {
                maplayer.MoveTo(zone1.localPosition, 0.75f, null);
            });
        }
    }

}
