/*
 * Lets the player drag a tool over an area to spawn foam at check points, reporting progress and
 * finishing once enough points are covered. Start hooks the SpriteDrag events and calls Init when
 * checkData is set. Init must run before any drag or removal, because it creates the foam
 * dictionary and takes the point list. Foam is keyed by each point's coordinates, so a point holds
 * at most one foam. When the threshold is reached, AddFoam disables dragging and sends the tool
 * back, and onComplete fires only after that return tween finishes. RemoveFoam lets other code
 * clear foam within a radius, using the same keys.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class SpriteFoamTool : MonoBehaviour
{
    public Sprite used;
    public Transform foamPrefab;
    public Transform foamAddContainer;
    public float randomOffset = 0.25f;
    public float randomScale = 0.5f;
    [Range(0,1)]public float addFoamCompleteRate = 0.9f;
    public ScribbleCheckData checkData;
    public Action onComplete;
    public Action<float> onProgress;

    public GameObject tip;
    public GameObject draggingTip;

    [Header("Sound Effect")]
    public string addFoamSoundPath;
    public string removeFoamSoundPath;
    public string startDragSoundPath;
    public string dragingToolSoundPath;
    public string startDragSoundTipPath;
    /// <summary>
    /// Check points taken from the check data, in foamAddContainer's local space.
    /// </summary>
    private List<Vector2> foamZonePoints;
    /// <summary>
    /// Maps the "x-y" key of a check point to the foam spawned there; its count drives both
    /// progress values.
    /// </summary>
    private Dictionary<string, Transform> foamsDictionary;
    private bool m_isOver;

    private ScribbleCheckData m_checkData;
    private SpriteDrag m_Drag;
    private Sprite m_default;

    private SpriteRenderer m_render;

    void Start()
    {
        m_Drag = GetComponent<SpriteDrag>();
        m_Drag.OnBeginDragAction += OnBeginDragAction;
        m_Drag.OnDragAction += OnDragAction;
        m_Drag.OnEndDragAction += OnEndDragAction;
        m_Drag.OnTweenBackAction += OnTweenBackAction;

        if (m_Drag.dragTarget)
        {
            m_render = m_Drag.dragTarget.GetComponent<SpriteRenderer>();
        }
        else
        {           
            m_render = transform.GetComponent<SpriteRenderer>();
        }

        // Remembered so the tool's sprite can be restored after a drag ends or after the tool
        // returns.
        m_default = m_render.sprite;

        if (checkData)
        {
            Init(checkData);
        }
    }



    /// <summary>
    /// onComplete fires here, once the tool has tweened back, not at the moment the threshold is
    /// reached in AddFoam.
    /// </summary>
    void OnTweenBackAction(SpriteDrag obj)
    {
        if (m_isOver)
        {
            if (onComplete != null)
                onComplete.Invoke();
        }
        m_render.sprite = m_default;
    }

    public void Init(ScribbleCheckData data)
    {
        m_checkData = data;
        foamZonePoints = m_checkData.checkPoints;
        // A fresh dictionary on each Init; foam objects spawned earlier are not destroyed here.
        foamsDictionary = new Dictionary<string, Transform>();
        m_isOver = false;
        m_Drag.canDrag = true;
    }

    void OnBeginDragAction(SpriteDrag obj)
    {
        if (!string.IsNullOrEmpty(startDragSoundPath))
        {
            AudioManager.Instance.PlaySoundEffect(startDragSoundPath);
        }
        if (!string.IsNullOrEmpty(dragingToolSoundPath))
        {
            // Looping sound while dragging; it is stopped in OnEndDragAction or when the threshold
            // is reached.
            AudioManager.Instance.PlayMusic(dragingToolSoundPath, 1, true, true);
        }
        if (!string.IsNullOrEmpty(startDragSoundTipPath))
        {
            AudioManager.Instance.PlayMusic(startDragSoundTipPath, 1, false, false);
        }
        if (used)
        {
            m_render.sprite = used;
        }


        if (tip)
        {
            tip.SetActive(false);
        }
        if (draggingTip)
        {
            draggingTip.SetActive(true);
        }

    }

    void OnDragAction(SpriteDrag obj)
    {
        if (!m_isOver)
        {
            // Foam is added under triggerPos when one is assigned, otherwise under the drag target
            // itself.
            Transform center = obj.triggerPos ? obj.triggerPos : obj.dragTarget;
            AddFoam(center.position);
        }
    }

    void OnEndDragAction(SpriteDrag obj)
    {
        if (!string.IsNullOrEmpty(dragingToolSoundPath))
        {
            AudioManager.Instance.StopMusicByPath(dragingToolSoundPath);
        }
        m_render.sprite = m_default;
        if (draggingTip)
        {
            draggingTip.SetActive(false);
        }

    }

    void AddFoam(Vector3 worldPos)
    {
        if (foamAddContainer == null)
        {
            return;
        }
        // Check points are in the container's local space, so the world position is converted
        // first.
        Vector2 local = foamAddContainer.InverseTransformPoint(worldPos);
        if (!m_isOver)
        {
            for (int i = 0; i < foamZonePoints.Count; i++)
            {
                Vector2 point = foamZonePoints[i];
                // For example, point (1.5, -2) gives the key "1.5--2".
                string key = point.x + "-" + point.y;
                // The reach radius is gridSize.x * 0.01, so a gridSize.x of 50 covers points
                // within 0.5 units of the tool; a single drag frame can fill several points.
                if (!foamsDictionary.ContainsKey(key) && Vector2.Distance(local, point) < m_checkData.gridSize.x * 0.01f)
                {
                    Transform foam = Instantiate(foamPrefab);
                    foam.parent = foamAddContainer;
                    foam.localScale = Vector3.zero;
                    // The jittered position moves each foam up to randomOffset from its point, and
                    // the depth decreases by 0.01 for each child the container already has, so
                    // every new foam gets its own depth.
                    foam.localPosition = new Vector3(point.x + UnityEngine.Random.Range(-randomOffset, randomOffset),
                        point.y + UnityEngine.Random.Range(-randomOffset, randomOffset),
                        -foamAddContainer.childCount * 0.01f);
                    // DOScale with a single float scales all axes evenly, to the prefab's x scale
                    // plus or minus randomScale.
                    foam.DOScale(foamPrefab.localScale.x + UnityEngine.Random.Range(-randomScale, randomScale), 0.3f);
                    foamsDictionary[key] = foam;
                    if (!string.IsNullOrEmpty(addFoamSoundPath))
                    {
                        AudioManager.Instance.PlaySoundEffect(addFoamSoundPath);
                    }
                    // For example, 18 of 20 points covered gives 0.9, which meets the default
                    // rate.
                    float rate = foamsDictionary.Count / (float)m_checkData.checkPoints.Count;
                    if (rate >= addFoamCompleteRate)
                    {
                        if (!string.IsNullOrEmpty(dragingToolSoundPath))
                        {
                            AudioManager.Instance.StopMusicByPath(dragingToolSoundPath);
                        }
                        m_Drag.canDrag = false;
                        m_Drag.transform.localScale = Vector3.one;
                        m_isOver = true;
                        m_render.sprite = m_default;
                        if (draggingTip)
                        {
                            draggingTip.SetActive(false);
                        }
                        m_Drag.BackPosition();
                        // Returning here skips the onProgress call for the frame that completes
                        // the task.
                        return;
                    }
                }
            }
        }
        if (onProgress != null)
        {
            // Shifted by 1 - addFoamCompleteRate so that reaching the threshold reads as 1: with a
            // rate of 0.9, 18/20 + 0.1 = 1.0, and an empty area starts at 0.1.
            onProgress.Invoke(foamsDictionary.Count / (float)m_checkData.checkPoints.Count + (1 - addFoamCompleteRate));
        }
    }

    /// <summary>
    /// Any foam within radius of the given point (in container space) is shrunk and removed.
    /// Progress here is the fraction removed out of all points, not only the covered ones: with 20
    /// points and 5 foams left it reports 0.75.
    /// </summary>
    public void RemoveFoam(Vector3 worldPos, float radius)
    {
        Vector2 local = foamAddContainer.InverseTransformPoint(worldPos);
        for (int i = 0; i < foamZonePoints.Count; i++)
        {
            Vector2 point = foamZonePoints[i];
            string key = point.x + "-" + point.y;
            if (foamsDictionary.ContainsKey(key) && Vector2.Distance(local, point) < radius)
            {
                RemoveFoamAnim(foamsDictionary[key]);
                foamsDictionary.Remove(key);
            }
        }

        if (onProgress != null)
        {
            onProgress.Invoke(1 - foamsDictionary.Count / (float)foamZonePoints.Count);
        }
    }

    void RemoveFoamAnim(Transform foam)
    {
        if (!string.IsNullOrEmpty(removeFoamSoundPath))
        {
            AudioManager.Instance.PlaySoundEffect(removeFoamSoundPath);
        }
        // The object is destroyed only after its 0.25 s shrink finishes, but it leaves the
        // dictionary right away.
        foam.DOScale(0.0f, 0.25f).OnComplete(() => { Destroy(foam.gameObject); });
    }

    /// <summary>
    /// Also true right after Init, before any foam has been added.
    /// </summary>
    public bool IsCleanOver()
    {
        return foamsDictionary.Count == 0;
    }
}
