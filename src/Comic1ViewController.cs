/*
 * Plays a scripted four-panel comic intro and then moves on to the map scene. Awake records where
 * three of the panels sit in the layout, then parks every panel off screen or at zero scale. Init
 * assigns the cached sprites, and ShowComic schedules every tween with a staggered delay so each
 * panel returns to its recorded spot. The last tween slides the character in and starts the
 * StartDialog coroutine, which ends by calling Over. OnSkip can cut the sequence short, and both
 * paths go through Over, whose enabled check loads the next scene only once.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Comic1ViewController : MonoBehaviour
{
    public Transform jasmine;
    public Transform btnSkip;

    public Transform comic1;
    public Transform comic2;
    public Transform comic3;
    public Transform comic4;
    public Transform dialogTex;

    /// <summary>
    /// Layout positions captured in Awake before the panels are moved away; comic3 needs none
    /// because it is hidden by scale instead of position.
    /// </summary>
    Vector3 m_Comic1;
    Vector3 m_Comic2;
    Vector3 m_Comic4;

    void Awake()
    {
        btnSkip.localScale = Vector3.zero;
        m_Comic1 = comic1.localPosition;
        m_Comic2 = comic2.localPosition;
        m_Comic4 = comic4.localPosition;

        // The panels start off to the left, to the right and below, so the tweens in ShowComic
        // slide them back in from those sides.
        comic1.localPosition = new Vector3(-6, comic1.localPosition.y, 0);
        comic2.localPosition = new Vector3(6, comic2.localPosition.y, 0);
        comic3.localScale = Vector3.zero;
        comic4.localPosition = new Vector3(0, -11, 0);
    }

    public void Init()
    {
        // Each panel's sprite is looked up by path in BasePageManager.cacheSprite, so these
        // entries must exist before Init is called.
        comic1.GetComponentInChildren<SpriteRenderer>().sprite = BasePageManager.cacheSprite["comic1/1.png"];
        comic2.GetComponentInChildren<SpriteRenderer>().sprite = BasePageManager.cacheSprite["comic1/2.png"];
        comic3.GetComponentInChildren<SpriteRenderer>().sprite = BasePageManager.cacheSprite["comic1/3.png"];
        comic4.GetComponentInChildren<SpriteRenderer>().sprite = BasePageManager.cacheSprite["comic1/4.png"];
    }

    public void ShowComic()
    {
        // Each sound's third argument matches its tween's delay (0.5, 4, 8 and 11 seconds),
        // keeping sound and motion on one timeline that starts at this call.
        AudioManager.Instance.PlaySoundEffect("Comic1/1", 1, 0.5f);
        comic1.DOLocalMove(m_Comic1, 1).SetDelay(0.5f);

        AudioManager.Instance.PlaySoundEffect("Comic1/2", 1, 4f);
        comic2.DOLocalMove(m_Comic2, 1).SetDelay(4f);

        AudioManager.Instance.PlaySoundEffect("Comic1/3", 1, 8);
        comic3.DOScale(1, 0.75f).SetDelay(8f).SetEase(Ease.OutBack);

        AudioManager.Instance.PlaySoundEffect("Comic1/4", 1, 11);
        comic4.DOLocalMove(m_Comic4, 1).SetDelay(11f);

        // At 14 s the character slides in, after the last panel has finished moving (11 s delay
        // plus a 1 s move); the dialog coroutine starts only when this tween completes.
        jasmine.DOLocalMoveX(-1.55f, 0.75f).SetDelay(14).OnComplete(()=> 
        {
            StartCoroutine(StartDialog());
        });
        // The skip button pops in at 3.5 s; until then it stays at the zero scale set in Awake.
        btnSkip.DOScale(0.75f, 0.5f).SetDelay(3.5f).SetEase(Ease.OutBack);
    }

    IEnumerator StartDialog()
    {
        Animator animator = jasmine.GetComponentInChildren<Animator>();

        // Timeline: the bubble pops in 0.25 s after the character arrives, stays for 5.5 s, then
        // shrinks, and 1.5 s later Over loads the map.
        yield return new WaitForSeconds(0.25f);
        dialogTex.gameObject.SetActive(true);
        dialogTex.localScale = Vector3.zero;
        dialogTex.DOScale(1, 0.25f).SetEase(Ease.OutBack);
        AudioManager.Instance.PlaySoundEffect("Comic1/5");
        animator.Play("jasmine_comic");
        yield return new WaitForSeconds(5.5f);
        dialogTex.DOScale(0, 0.25f).SetEase(Ease.InBack).OnComplete(()=> 
        {
            Destroy(dialogTex.gameObject);
        });
        yield return new WaitForSeconds(1.5f);
        Over();
    }

    IEnumerator SetMaskColor(Color32 color, float delay)
    {
        yield return new WaitForSeconds(delay);
        Camera.main.backgroundColor = color;
    }


    void Over()
    {
        // enabled acts as a once-only guard: whichever of OnSkip or the dialog ending arrives
        // first clears it, so the Loading object is created at most once.
        if (enabled)
        {
            AudioManager.Instance.StopAllCoroutines();
            enabled = false;
            Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
            loading.nextScene = "MapPage";
        }
    }

    public void OnSkip()
    {
        if (enabled)
        {
            // Stopping this component's own coroutines halts StartDialog, so it cannot reach Over
            // a second time; tweens already scheduled by ShowComic are not killed here.
            StopAllCoroutines();
            AudioManager.Instance.PlaySoundEffect("UI/button_common");
            Over();
        }
    }
}
