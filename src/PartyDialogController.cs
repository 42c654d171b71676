using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The party's speech bubbles: one a speaker, each with a Text inside; one shows at a time.
/// </summary>
public class PartyDialogController : MonoBehaviour
{
    // By the speaker index the party steps pass: 0 the host, 1 Jasmine, 2 Nicki.
    public Transform[] bubbles;

    private Transform m_Current;

    public void Show(string text, int speaker)
    {
        if (m_Current && m_Current != bubbles[speaker])
        {
            m_Current.DOKill();
            m_Current.gameObject.SetActive(false);
        }

        m_Current = bubbles[speaker];
        m_Current.GetComponentInChildren<Text>(true).text = text;
        m_Current.gameObject.SetActive(true);
        m_Current.localScale = Vector3.zero;
        m_Current.DOKill();
        m_Current.DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        if (m_Current)
        {
            Transform bubble = m_Current;
            m_Current = null;
            bubble.DOKill();
            bubble.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(() => {
                bubble.gameObject.SetActive(false);
            });
        }
    }
}
