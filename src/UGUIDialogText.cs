/*
 * Shows a speech bubble whose text follows the clip index reported by the AnimationAudios onChange
 * callback. An index inside words shows that line and pops the bubble in; any other index, such as
 * -1, shrinks the bubble if it is active. Start replaces whatever onChange handler was set before.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UGUIDialogText : MonoBehaviour
{
    [Multiline]
    public string[] words;

    public Transform textDialog;
    private Text m_text;

    private AnimationAudios m_animAudios;

    void Start()
    {
        m_text = textDialog.gameObject.GetComponentInChildren<Text>();
        textDialog.localScale = Vector3.zero;

        m_animAudios = GetComponent<AnimationAudios>();
        m_animAudios.onChange = onAudioChange;
    }

    void onAudioChange(int index)
    {
        if (index > -1 && index < words.Length)
        {
            textDialog.gameObject.SetActive(true);
            m_text.text = words[index];
            // Killing running tweens stops a pop-in and a shrink from fighting over the scale.
            textDialog.DOKill();
            textDialog.DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
        else
        {
            if(textDialog.gameObject.activeSelf)
            {
                textDialog.DOKill();
                // The bubble stays active at zero scale after hiding, so a later index can simply
                // grow it again.
                textDialog.DOScale(0, 0.3f).SetEase(Ease.InBack);
            }                
        }
    }
}
