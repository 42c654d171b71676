/*
 * Plays a scripted party scene in seven steps. Init first dresses the room with sprites chosen by
 * GameManager indices. Each step walks characters across the map with DOTween, plays a voiced
 * dialogue line and a pose, then triggers the UI camera and shows navigation buttons. m_Step
 * records the current step, and the left and right UI actions wired in Start read it to pick the
 * coroutine to run. Map scrolling targets zone transforms shifted by m_MapOffsetX, which Start
 * computes from the viewport width. After Step7 sets m_isOver, Step5 and Step6 behave differently
 * when replayed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PartyViewController : MonoBehaviour
{
    
    public SpriteRenderer bg1;

  
    public SpriteRenderer bg2;

   
    public Transform map;

  
    public Transform zone1;

 
    public Transform zone2;

   
    public Transform zone3;

 
    public Transform zone4;


 
    public MapLayer maplayer;

    /// <summary>
    /// Computed once in Start as (7.68 - viewport width) * 0.5. For example, a width of 6.4 gives
    /// 0.64. It is added to every zone position sent to the map layer and subtracted again when
    /// step methods work out the middle x of a zone.
    /// </summary>
    private float m_MapOffsetX;


 
    public SpriteRenderer decoration;

 
    public SpriteRenderer smallrugs;


   
    public SpriteRenderer station;


 
    public SpriteRenderer table;


  
    public SpriteRenderer board;


  
    public SpriteRenderer cakes;


  
    public SpriteRenderer lightings;

 
    public SpriteRenderer sofa;


 
    public SpriteRenderer carpet;

    
    public Transform nickStand;


  
    public Transform nickSit;



  
    public Transform denzel;


  
    public Transform jasmine;


    
    public Transform andre;


   
    public Transform amy;


   
    public Transform dora;



    /// <summary>
    /// Used with SetSpeedBased, so this is a speed of 2 units per second rather than a duration. A
    /// walk of 4 units therefore takes 2 seconds.
    /// </summary>
    private const float WALK_SPEED = 2f;

    //operation step
    private int m_Step;

    /// <summary>
    /// Set true only at the end of Step7. Afterwards Step5 first walks Jasmine back to x 10, and
    /// Step6 also shows the left button.
    /// </summary>
    private bool m_isOver;


    /// <summary>
    /// Applies the saved state before the scene plays. When a saved Jasmine object exists, it
    /// replaces the first child under jasmine, reset to the parent's origin at unit scale. The
    /// table and sofa receive a default sprite first, which stays when their index is -1. For any
    /// index above -1, the key is built from the index, for example cakesIdx 2 gives
    /// "module1/food/cakes_2.png". That key is then looked up in BasePageManager.cacheSprite, so it
    /// is expected to be there.
    /// </summary>
    public void Init()
    {
        if (GameManager.Instance.savedJasmine != null)
        {
            Destroy(jasmine.GetChild(0).gameObject);
            GameObject obj = GameManager.Instance.savedJasmine;
            obj.transform.parent = jasmine;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(true);
        }

        bg1.sprite = BasePageManager.cacheSprite["module1/ctw007_bg_5.png"];
        bg2.sprite = BasePageManager.cacheSprite["module1/ctw007_bg_6.png"];

        table.sprite = BasePageManager.cacheSprite["module1/table/table_1.png"];
        sofa.sprite = BasePageManager.cacheSprite["module1/sofa/sofa_1.png"];

        string path = string.Empty;
        if (GameManager.Instance.decoraIdx > -1)
        {
            path = "module1/decoration/decoration_" + GameManager.Instance.decoraIdx + ".png";
            decoration.sprite = BasePageManager.cacheSprite[path];
        }
        if (GameManager.Instance.smallrugsIdx > -1)
        {
            path = "module1/smallrugs/smallrugs_" + GameManager.Instance.smallrugsIdx + ".png";
            smallrugs.sprite = BasePageManager.cacheSprite[path];
        }
        if (GameManager.Instance.stationIdx > -1)
        {
            path = "module1/station/station_" + GameManager.Instance.stationIdx + ".png";
            station.sprite = BasePageManager.cacheSprite[path];
        }
        if (GameManager.Instance.tableIdx > -1)
        {
            path = "module1/table/table_" + GameManager.Instance.tableIdx + ".png";
            table.sprite = BasePageManager.cacheSprite[path];
        }
        if (GameManager.Instance.boardIdx > -1)
        {
            path = "module1/borad/board_" + GameManager.Instance.boardIdx + ".png";
            board.sprite = BasePageManager.cacheSprite[path];
        }
        if (GameManager.Instance.cakesIdx > -1)
        {
            path = "module1/food/cakes_" + GameManager.Instance.cakesIdx + ".png";
            cakes.sprite = BasePageManager.cacheSprite[path];
        }
        if (GameManager.Instance.lightingIdx > -1)
        {
            path = "module1/lighting/lighting_" + GameManager.Instance.lightingIdx + ".png";
            lightings.sprite = BasePageManager.cacheSprite[path];
        }
        if (GameManager.Instance.sofaIdx > -1)
        {
            path = "module1/sofa/sofa_" + GameManager.Instance.sofaIdx + ".png";
            sofa.sprite = BasePageManager.cacheSprite[path];
        }
        if (GameManager.Instance.carpetIdx > -1)
        {
            path = "module1/carpet/carpet_" + GameManager.Instance.carpetIdx + ".png";
            carpet.sprite = BasePageManager.cacheSprite[path];

        }
    }

    /// <summary>
    /// Each MoveToZone method scrolls the map layer over 0.75 seconds to the zone's position plus
    /// m_MapOffsetX. This is the same target Start uses for the initial placement.
    /// </summary>
    public void MoveToZone1()
    {
        maplayer.MoveTo(zone1.localPosition + new Vector3(m_MapOffsetX, 0, 0), 0.75f);
	}

    public void MoveToZone2()
    {
		maplayer.MoveTo(zone2.localPosition + new Vector3(m_MapOffsetX, 0, 0), 0.75f);
	}

    public void MoveToZone3()
    {
        maplayer.MoveTo(zone3.localPosition + new Vector3(m_MapOffsetX, 0, 0), 0.75f);
	}

    public void MoveToZone4()
    {
        maplayer.MoveTo(zone4.localPosition + new Vector3(m_MapOffsetX, 0, 0), 0.75f);
	}



    /// <summary>
    /// Reads the viewport width only after two end-of-frame waits. It places the map at zone 1 and
    /// only then hands the left and right button callbacks to the UI controller.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        m_MapOffsetX = (7.68f - GetComponent<SpriteMapViewport>().viewPort.width) * 0.5f;

        maplayer.transform.localPosition = zone1.localPosition + new Vector3(m_MapOffsetX, 0, 0);

        PartyPageManager.Instance.uiController.OnLeftAction = OnLeftAction;
        PartyPageManager.Instance.uiController.OnRightAction = OnRightAction;
    }

    /// <summary>
    /// Left means going back: step 4 replays Step4, step 6 runs Step5, and step 7 hides the finish
    /// button and runs Step6. Left is ignored at any other step.
    /// </summary>
    private void OnLeftAction()
    {
        if (m_Step == 4)
        {
            Step4();
        }
        else if (m_Step == 6)
        {
            StartCoroutine(Step5());
        }
        else if (m_Step == 7)
        {
            PartyPageManager.Instance.uiController.HideFinishBtn();
            StartCoroutine(Step6());
        }
    }

    /// <summary>
    /// Right advances: each step from 1 to 6 starts the next one, and step 7 has no right action.
    /// Step4 is a plain method, so it is called directly rather than through StartCoroutine.
    /// </summary>
    private void OnRightAction()
    {

        if (m_Step == 1)
        {
            StartCoroutine(Step2());
        }
        else if (m_Step == 2)
        {
            StartCoroutine(Step3());
        }
        else if (m_Step == 3)
        {
            Step4();
        }
        else if (m_Step == 4)
        {
            StartCoroutine(Step5());
        }
        else if (m_Step == 5)
        {
            StartCoroutine(Step6());
        }
        else if (m_Step == 6)
        {
            StartCoroutine(Step7());
        }
    }

    /// <summary>
    /// Waits three end-of-frame points. If started in the same frame as Start, this outlasts
    /// Start's two, so m_MapOffsetX is already set when middleX is computed.
    /// </summary>
    public IEnumerator Step1()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        m_Step = 1;

        Animator nickAnim = nickStand.GetComponentInChildren<Animator>();
        Animator denzelAnim = denzel.GetComponentInChildren<Animator>();

        denzelAnim.Play("denzel_walk");
        nickAnim.Play("walk");

        // The middle x of zone 1 in the characters' space. For example, with zone1 x at 0 and an
        // offset of 0.64, middleX is 3.2, so Nick stops at 4.2 and Denzel at 2.0.
        float middleX = zone1.localPosition.x - m_MapOffsetX + 3.84f;

        nickStand.DOLocalMoveX(middleX + 1, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear);

        // Only Denzel's walk is awaited. Nick's tween runs in parallel and finishes according to
        // his own distance.
        yield return denzel.DOLocalMoveX(middleX - 1.2f, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).WaitForCompletion();
        yield return new WaitForSeconds(0.2f);

        denzelAnim.Play("denzel_breath");
        nickAnim.Play("huxi");
        yield return new WaitForSeconds(0.1f);
        AudioManager.Instance.PlaySoundEffect("Party/1 - Wow_Nicki");
        PartyPageManager.Instance.uiController.dialogController.Show("Wow Nicki,you're with your date!", 0);

        yield return new WaitForSeconds(3f);
        PartyPageManager.Instance.uiController.dialogController.Hide();
        yield return new WaitForSeconds(0.1f);
        AudioManager.Instance.PlaySoundEffect("Party/2 - nicki_Meet", 1f, 0.5f);
        PartyPageManager.Instance.uiController.dialogController.Show("Nah~ Meet Denzel~", 2);
        nickAnim.Play("Moduel_6_Nicki_Nah~");

        yield return new WaitForSeconds(1.5f);
        PartyPageManager.Instance.uiController.dialogController.Hide();
        yield return new WaitForSeconds(.5f);
        denzelAnim.Play("denzel_hi");
        AudioManager.Instance.PlaySoundEffect("Party/Hi Denzel");
        yield return new WaitForSeconds(1f);
        denzelAnim.Play("denzel_pose");
        nickAnim.Play("paizaao");

        yield return new WaitForSeconds(0.8f);
        // Every step ends this way: the pose has 0.8 seconds to play, the UI camera is triggered,
        // and the right button appears half a second later so the next step can be requested.
        PartyPageManager.Instance.uiController.OnCamera();

        yield return new WaitForSeconds(0.5f);
        PartyPageManager.Instance.uiController.ShowRightBtn();
    }

    public IEnumerator Step2()
    {
        m_Step = 2;

        float middle1X = zone1.localPosition.x - m_MapOffsetX + 3.84f;
        float middle2X = zone2.localPosition.x - m_MapOffsetX + 3.84f;

        Animator nickAnim = nickStand.GetComponentInChildren<Animator>();
        Animator denzelAnim = denzel.GetComponentInChildren<Animator>();

        denzelAnim.Play("denzel_walk");
        nickAnim.Play("walk");

        // Nick walks past zone 2 and is destroyed when he arrives. Later steps use nickSit instead
        // of nickStand.
        nickStand.DOLocalMoveX(middle2X + 1, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(nickStand.gameObject);
        });

        // On arrival Denzel is snapped to (29, 1.97, -4) and flipped by making his x scale
        // negative.
        denzel.DOLocalMoveX(middle2X - 1, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            denzelAnim.Play("denzel_breath");
            denzel.localPosition = new Vector3(9 + 20, 1.97f, -4);
            denzel.localScale = new Vector3(-Mathf.Abs(denzel.localScale.x), denzel.localScale.y, 1);
        });

        // Jasmine and Andre start entering zone 1 one second after the first pair sets off, while
        // those tweens are still running.
        yield return new WaitForSeconds(1f);

        Animator jasmineAnim = jasmine.GetComponentInChildren<Animator>();
        Animator andreAnim = andre.GetComponentInChildren<Animator>();

        andreAnim.Play("andre_walk");
        jasmineAnim.Play("jasmine_walk");

        jasmine.DOLocalMoveX(middle1X - 1, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear);

        yield return andre.DOLocalMoveX(middle1X + 1, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).WaitForCompletion();
        yield return new WaitForSeconds(0.2f);


        andreAnim.Play("andre_breath");
        jasmineAnim.Play("jasmine_breath");
        yield return new WaitForSeconds(0.3f);
        jasmineAnim.Play("jasmine_m6_okhereis");
        AudioManager.Instance.PlaySoundEffect("Party/4 - Ok_here_Andre");
        PartyPageManager.Instance.uiController.dialogController.Show("Ok, here's Andre.", 1);

        yield return new WaitForSeconds(2f);
        PartyPageManager.Instance.uiController.dialogController.Hide();
        yield return new WaitForSeconds(0.1f);
        andreAnim.Play("andre_hi");
        AudioManager.Instance.PlaySoundEffect("Party/Hi");
        yield return new WaitForSeconds(1.25f);
        andreAnim.Play("andre_pose");
        jasmineAnim.Play("jasmine_pose");
        yield return new WaitForSeconds(.8f);
        PartyPageManager.Instance.uiController.OnCamera();
        yield return new WaitForSeconds(0.5f);
        PartyPageManager.Instance.uiController.ShowRightBtn();
    }

    public IEnumerator Step3()
    {
        m_Step = 3;
        float middle1X = zone1.localPosition.x - m_MapOffsetX + 3.84f;
        float middle2X = zone2.localPosition.x - m_MapOffsetX + 3.84f;

        Animator jasmineAnim = jasmine.GetComponentInChildren<Animator>();
        Animator andreAnim = andre.GetComponentInChildren<Animator>();

        andreAnim.Play("andre_walk");
        jasmineAnim.Play("jasmine_walk");

        // Andre and Jasmine walk toward zone 2's middle, then snap to fixed x positions of 12.27
        // and 10 whatever their walk ended on. These completions are not awaited, so the coroutine
        // continues after its 3-second wait.
        andre.DOLocalMoveX(middle2X + 0.75f, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            andreAnim.Play("andre_breath");
            andre.localPosition = new Vector3(9f + 3.27f, andre.localPosition.y, andre.localPosition.z);
        });

        jasmine.DOLocalMoveX(middle2X - 0.75f, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            jasmineAnim.Play("jasmine_breath");
            jasmine.localPosition = new Vector3(7f + 3f, jasmine.localPosition.y, jasmine.localPosition.z);
        });

        // The line calling Dora and Amy starts 3 seconds in, while Dora's walk is awaited and the
        // dialogue stays open until she arrives.
        yield return new WaitForSeconds(3f);
        AudioManager.Instance.PlaySoundEffect("Party/3 - Dora_and_Amy", 1f, 0f);
        PartyPageManager.Instance.uiController.dialogController.Show("Dora & Amy, quickly! It's your turn.", 0);

        Animator doraAnim = dora.GetComponentInChildren<Animator>();
        Animator amyAnim = amy.GetComponentInChildren<Animator>();

        doraAnim.Play("dora_walk");
        amyAnim.Play("amy_walk");

        amy.DOLocalMoveX(middle1X - 1, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear);

        yield return dora.DOLocalMoveX(middle1X + 1, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).WaitForCompletion();
        yield return new WaitForSeconds(0.2f);
        PartyPageManager.Instance.uiController.dialogController.Hide();
        amyAnim.Play("amy_breath");
        doraAnim.Play("dora_breath");

        yield return new WaitForSeconds(0.2f);
        amyAnim.Play("amy_hi");
        doraAnim.Play("dora_hi");

        yield return new WaitForSeconds(1.5f);
        amyAnim.Play("amy_pose");
        doraAnim.Play("dora_pose");

        yield return new WaitForSeconds(.8f);
        PartyPageManager.Instance.uiController.OnCamera();
        yield return new WaitForSeconds(0.5f);
        PartyPageManager.Instance.uiController.ShowRightBtn();
    }

    /// <summary>
    /// Runs without yielding and chains itself into Step5 rather than waiting for a button. Dora
    /// and Amy walk to zone 2 and then snap to x 17.5 and 20.53.
    /// </summary>
    public void Step4()
    {
        m_Step = 4;

        float middle2X = zone2.localPosition.x - m_MapOffsetX + 3.84f;

        Animator doraAnim = dora.GetComponentInChildren<Animator>();
        Animator amyAnim = amy.GetComponentInChildren<Animator>();

        doraAnim.Play("dora_walk");
        amyAnim.Play("amy_walk");

        dora.DOLocalMoveX(middle2X + 0.75f, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            doraAnim.Play("dora_breath");
            dora.localPosition = new Vector3(11f + 3.5f + 3, dora.localPosition.y, dora.localPosition.z);
        });

        amy.DOLocalMoveX(middle2X - 0.75f, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
        {
            amyAnim.Play("amy_breath");
            amy.localPosition = new Vector3(20.53f, amy.localPosition.y, amy.localPosition.z);

            // Only Amy's arrival starts the 2-second scroll to zone 2. Step5 begins in that
            // scroll's completion callback, so Dora's tween is not waited on.
            maplayer.MoveTo(zone2.localPosition + new Vector3(m_MapOffsetX, 0, 0), 2f, () =>
            {
                StartCoroutine(Step5());
            });

        });
    }

    public IEnumerator Step5()
    {
        m_Step = 5;

        Animator jasmineAnim = jasmine.GetComponentInChildren<Animator>();
        // Only after the scene has been finished once: Jasmine walks back to x 10 while the map
        // scrolls to zone 2. She is then set to a positive x scale.
        if (m_isOver)
        {

            yield return new WaitForSeconds(0.2f);

            jasmineAnim.Play("jasmine_walk");
            // Picks the facing from where Jasmine stands relative to the target. From x 25.3 flipX
            // is -1, so her x scale is negative while she walks left to 10.
            float flipX = jasmine.localPosition.x < 10 ? 1 : -1;
            jasmine.localScale = new Vector3(Mathf.Abs(jasmine.localScale.x) * flipX, jasmine.localScale.y, 1);
            MoveToZone2();
             yield return jasmine.DOLocalMoveX(10, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).WaitForCompletion();

            yield return new WaitForSeconds(0.2f);

            jasmine.localScale = new Vector3(Mathf.Abs(jasmine.localScale.x), jasmine.localScale.y, 1);
            jasmineAnim.Play("jasmine_breath");
        }

        yield return new WaitForSeconds(0.2f);


        jasmineAnim.Play("jasmine_m6_heyguys");
        AudioManager.Instance.PlaySoundEffect("Party/5 - Hey_guys");
        PartyPageManager.Instance.uiController.dialogController.Show("Hey, guys. Go inside~ We've arrived 1920s~", 1);

        yield return new WaitForSeconds(5f);
        PartyPageManager.Instance.uiController.dialogController.Hide();

        yield return new WaitForSeconds(0.5f);
        // Andre's animator is looked up again here because this coroutine only cached Jasmine's.
        andre.GetComponentInChildren<Animator>().Play("andre_pose");
        jasmineAnim.Play("jasmine_pose");

        yield return new WaitForSeconds(.8f);
        PartyPageManager.Instance.uiController.OnCamera();
        yield return new WaitForSeconds(0.5f);
        PartyPageManager.Instance.uiController.ShowRightBtn();
    }

    public IEnumerator Step6()
    {
        m_Step = 6;

        yield return new WaitForSeconds(0.2f);

        Animator jasmineAnim = jasmine.GetComponentInChildren<Animator>();

        jasmineAnim.Play("jasmine_walk");
        // Same facing rule as Step5, with target x 19, while the map scrolls to zone 3. Starting
        // from 10 gives flipX 1.
        float flipX = jasmine.localPosition.x < 19 ? 1 : -1;
        jasmine.localScale = new Vector3(Mathf.Abs(jasmine.localScale.x) * flipX, jasmine.localScale.y, 1);
        MoveToZone3();
        yield return jasmine.DOLocalMoveX(19, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).WaitForCompletion();

        yield return new WaitForSeconds(0.2f);

        jasmineAnim.Play("jasmine_breath");

        yield return new WaitForSeconds(0.2f);
        jasmineAnim.Play("jasmine_m6_hatrysome");
        AudioManager.Instance.PlaySoundEffect("Party/6 - Ha_try_some");
        PartyPageManager.Instance.uiController.dialogController.Show("Ha, try some delicious food. Enjoy our party time.", 1);

        yield return new WaitForSeconds(4);
        PartyPageManager.Instance.uiController.dialogController.Hide();

        yield return new WaitForSeconds(0.5f);
        amy.GetComponentInChildren<Animator>().Play("amy_pose");
        dora.GetComponentInChildren<Animator>().Play("dora_pose");
        jasmineAnim.Play("jasmine_pose");

        yield return new WaitForSeconds(0.8f);
        PartyPageManager.Instance.uiController.OnCamera();
        yield return new WaitForSeconds(0.5f);
        PartyPageManager.Instance.uiController.ShowRightBtn();
        // The left button appears from this step only once the scene is over, which lets
        // OnLeftAction at step 6 go back to Step5.
        if (m_isOver)
        {
            PartyPageManager.Instance.uiController.ShowLeftBtn();
        }
    }

    public IEnumerator Step7()
    {
        m_Step = 7;

        yield return new WaitForSeconds(0.2f);

        Animator jasmineAnim = jasmine.GetComponentInChildren<Animator>();

        jasmineAnim.Play("jasmine_walk");
        // Walks Jasmine to x 25.3 while the map scrolls to zone 4. From 19 flipX is 1.
        float flipX = jasmine.localPosition.x < 25.3f ? 1 : -1;
        jasmine.localScale = new Vector3(Mathf.Abs(jasmine.localScale.x) * flipX, jasmine.localScale.y, 1);
        MoveToZone4();
        yield return jasmine.DOLocalMoveX(25.3f, WALK_SPEED).SetSpeedBased().SetEase(Ease.Linear).WaitForCompletion();

        yield return new WaitForSeconds(0.2f);

        jasmineAnim.Play("jasmine_breath");

        yield return new WaitForSeconds(0.2f);
        jasmineAnim.Play("jasmine_m6_ladiesand");
        AudioManager.Instance.PlaySoundEffect("Party/7 - Ladies_and_gentleman");
        PartyPageManager.Instance.uiController.dialogController.Show("Ladies and gentleman, welcome~", 1);

        yield return new WaitForSeconds(3);
        PartyPageManager.Instance.uiController.dialogController.Hide();

        yield return new WaitForSeconds(0.5f);
        // Uses nickSit because nickStand was destroyed at the end of its walk in Step2.
        nickSit.GetComponentInChildren<Animator>().Play("paizao");
        denzel.GetComponentInChildren<Animator>().Play("denzel_pose");
        jasmineAnim.Play("jasmine_pose");

        yield return new WaitForSeconds(0.8f);
        PartyPageManager.Instance.uiController.OnCamera();
        yield return new WaitForSeconds(0.5f);
        // m_isOver is set just before the check, so completing Step7 always shows both the finish
        // and the left buttons. Setting it also switches Step5 and Step6 to their replay
        // behaviour.
        m_isOver = true;
        PartyPageManager.Instance.uiController.ShowFinishBtn();
        if (m_isOver)
        {
            PartyPageManager.Instance.uiController.ShowLeftBtn();
        }
    }
}
