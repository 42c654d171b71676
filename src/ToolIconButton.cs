using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// An icon of an icon bar. A tap on an unlocked icon fires onClickEvent; a tap on a locked one opens
/// the shop popup instead and fires nothing. The optional child "Lock" shows the lock.
/// </summary>
public class ToolIconButton : MonoBehaviour, IPointerClickHandler
{
    public enum LockType
    {
        None,
        Content,
        Level
    }

    public string id;
    public LockType lockType = LockType.None;
    public UnityEvent onClickEvent = new UnityEvent();

    /// <summary>
    /// Callers may set lockType between Instantiate and Start, so the lock image follows it here.
    /// An icon built after its purchase (the page unlocks the icons once) unlocks itself.
    /// </summary>
    void Start()
    {
        if ((lockType == LockType.Content && UnlockManager.instance.GetUnlockAllContent())
            || (lockType == LockType.Level && UnlockManager.instance.GetUnlockAllLevel()))
        {
            lockType = LockType.None;
        }
        ShowLock();
    }

    public void Unlock()
    {
        lockType = LockType.None;
        ShowLock();
    }

    void ShowLock()
    {
        Transform lockImage = transform.FindChild("Lock");
        if (lockImage)
        {
            lockImage.gameObject.SetActive(lockType != LockType.None);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (lockType != LockType.None)
        {
            Transform popUp = Instantiate(Resources.Load<Transform>("IapPopUp"));
            popUp.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
            popUp.localScale = Vector3.one;
            popUp.localPosition = Vector3.zero;
            return;
        }
        onClickEvent.Invoke();
    }
}
