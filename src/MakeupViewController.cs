/*
 * Prepares the character for the makeup page and swaps its accessories and mouth at runtime. Init
 * must run first, because it sets m_Part and wires the body parts' painter canvases to the UI
 * tools. When GameManager holds a saved character, a clone of it replaces the default one.
 * Replacement art is loaded from streaming assets. The old texture is destroyed unless
 * CheckCanDestroySprite finds it in the saved copy. Save stores a hidden, persistent clone after
 * half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MakeupViewController : MonoBehaviour
{

    public Transform jamsime;

    public Material mouthUMat;
    public Material mouthDMat;

    /// <summary>
    /// m_Part is the live character. m_SavePart belongs to the saved copy and protects the sprites
    /// that both share from being destroyed.
    /// </summary>
    private BodyPart m_Part;
    private BodyPart m_SavePart;

    public ParticleSystem earingLParticle;
    public ParticleSystem earingRparticle;
    public ParticleSystem necklaceParticle;
    public ParticleSystem mouthParticle;
    public ParticleSystem hairParticle;
    public ParticleSystem headwearParticle;

    public void Init()
    {

        m_Part = jamsime.GetComponentInChildren<BodyPart>();

        if (GameManager.Instance.savedJasmine != null)
        {
            // Destroy is deferred, and m_Part is reassigned from the clone below, so the old part
            // is no longer used.
            Destroy(jamsime.GetChild(0).gameObject);

            m_SavePart = GameManager.Instance.savedJasmine.GetComponentInChildren<BodyPart>(true);

            GameObject jasmine = Instantiate(GameManager.Instance.savedJasmine);
            m_Part = jasmine.GetComponentInChildren<BodyPart>(true);

            // Assigning parent keeps the world transform, hence the scale and position resets that
            // follow.
            jasmine.transform.parent = jamsime;
            jasmine.transform.localScale = Vector3.one;
            jasmine.transform.localPosition = Vector3.zero;

            jasmine.SetActive(true);
        }

        // The character is parked at local x = 8 and hidden until something shows it.
        Vector3 pos = jamsime.localPosition;
        pos.x = 8f;
        jamsime.localPosition = pos;

        jamsime.gameObject.SetActive(false);

        // If there is no brow texture, the cached default is used as the source. The parent
        // renderer is hidden, and the cache entry is cleared.
        if (m_Part.brow.sourceTexture == null)
        {
            m_Part.brow.sourceTexture = BasePageManager.cacheTexture2D["module3/eyebrow/brow_0.png"];
            m_Part.brow.isShowSource = true;
            m_Part.brow.Init();

            m_Part.brow.transform.parent.GetComponent<Renderer>().enabled = false;
            BasePageManager.cacheTexture2D["module3/eyebrow/brow_0.png"] = null;
        }

        MakeupUIController ui = MakeupManager.Instance.uiController;
        ui.blusherTool.painterCanvas = m_Part.blusher;
        ui.eyelineTool.painterCanvas = m_Part.eyeline;
        ui.eyelashTool.painterCanvas = m_Part.eyelash;
        ui.browTool.painterCanvas = m_Part.brow;
        // Eyeshadow and lipstick each paint onto two canvases.
        ui.eyeshadowTool.painterCanvas = m_Part.eyeshadow_c;
        ui.eyeshadowTool.painterCanvas2 = m_Part.eyeShadow;
        ui.lipstickTool.painterCanvas = m_Part.lipstick_u;
        ui.lipstickTool.painterCanvas2 = m_Part.lipstick_d;

        jamsime.GetComponentInChildren<Animator>(true).Play("jasmine_breath");
    }

    public void PlayAnim( string anim )
	{

		jamsime.GetComponentInChildren<Animator>().Play( anim );
	}

    public void CancelEarrings()
    {
        DestroyDress(m_Part.earring);
    }

    public void ChangeEarrings(string i)
    {
        // For example, i = "3" gives "module3/earring/earring3.png". The hair and headwear paths
        // put an underscore before the index.
        string url = "module3/earring/earring" + i + ".png";

        StartCoroutine(LoadTextureAndReplace(url, m_Part.earring));

        GamePageManager.gamePageInstance.PlayRandomSound();
        earingLParticle.Play();
        earingRparticle.Play();
    }

    public void CancelHair()
    {
        DestroyDress(m_Part.hair);

        // Cancelling hair re-shows the other hair pieces, which ChangeHair hides.
        foreach (Transform t in m_Part.otherHairs)
        {
            t.gameObject.SetActive(true);
        }
    }

    public void ChangeHair(string i)
    {
        string url = "module3/hair/hair_" + i + ".png";

        StartCoroutine(LoadTextureAndReplace(url, m_Part.hair, (obj) => {
            // The other hairs are hidden only when the new hair loaded successfully.
            if(obj){
                foreach (Transform t in m_Part.otherHairs)
                {
                    t.gameObject.SetActive(false);
                }
            }
        }));

        GamePageManager.gamePageInstance.PlayRandomSound();
        hairParticle.Play();
    }

    public void CancelHeadwear()
    {
        DestroyDress(m_Part.headwear);
    }

    public void ChangeHeadwear(string i)
    {
        string url = "module3/headwear/headwear_" + i + ".png";

        StartCoroutine(LoadTextureAndReplace(url, m_Part.headwear));
        GamePageManager.gamePageInstance.PlayRandomSound();
        headwearParticle.Play();
    }

    public void CancelNecklace()
    {
        DestroyDress(m_Part.necklace);
    }

    public void ChangeNecklace(string i)
    {
        string url = "module3/necklace/necklace" + i + ".png";

        StartCoroutine(LoadTextureAndReplace(url, m_Part.necklace));
        GamePageManager.gamePageInstance.PlayRandomSound();
        necklaceParticle.Play();
    }

    public void ChangeMouth( string i )
    {
		Bone2D.Armature armature = jamsime.GetComponentInChildren<Bone2D.Armature>();

		string path = "module3/mouth/d/" + i + "d.png";
		// The lower and upper halves load in separate coroutines, so either may finish first.
		StartCoroutine( LoadTexture( path, ( t ) => {

            Renderer rd = armature.GetAttachmentByName("mouth_d");
            // The current texture is destroyed only if it exists and is under 512 pixels wide.
            if (rd.sharedMaterial.mainTexture && rd.sharedMaterial.mainTexture.width < 512)
            {
                DestroyImmediate(rd.sharedMaterial.mainTexture);
            }

            armature.ChangeSpriteMesh("mouth_d", t, mouthDMat);
        } ) );

		path = "module3/mouth/u/" + i + "u.png";
		StartCoroutine( LoadTexture( path, ( t ) => {

            Renderer rd = armature.GetAttachmentByName("mouth_u");
            if (rd.sharedMaterial.mainTexture && rd.sharedMaterial.mainTexture.width < 512)
            {
                DestroyImmediate(rd.sharedMaterial.mainTexture);
            }

            armature.ChangeSpriteMesh("mouth_u", t, mouthUMat);
		} ) );

		GamePageManager.gamePageInstance.PlayRandomSound();
        mouthParticle.Play();
    }

    /// <summary>
    /// Frees the sprite and its texture but leaves the renderer's reference, which Unity then
    /// compares as null.
    /// </summary>
    private void DestroyDress(SpriteRenderer render)
    {
        if (render.sprite && render.sprite.texture && CheckCanDestroySprite(render.sprite))
        {
            DestroyImmediate(render.sprite.texture, false);
            DestroyImmediate(render.sprite, false);
        }
    }

    /// <summary>
    /// Passes the loaded texture to the callback, or null after an error.
    /// </summary>
    IEnumerator LoadTexture(string url, System.Action<Texture2D> callBack = null)
    {
        var www = new WWW(FileUtil.streamingAssetPath + url);

        yield return www;

        if (www.isDone)
        {
            if (www.error == null || www.error.Length == 0)
            {

                Texture2D tempTexture = www.textureNonReadable;
                tempTexture.wrapMode = TextureWrapMode.Clamp;

                if(callBack != null)
                    callBack(tempTexture);

            }
            else
            {

                print(www.error);

                if (callBack != null)
                    callBack(null);
            }
        }

        // Dispose runs on both the success and the error path.
        www.Dispose();
    }

    IEnumerator LoadTextureAndReplace(string url, SpriteRenderer sr, System.Action<bool> callBack = null)
    {

        var www = new WWW(FileUtil.streamingAssetPath + url);

        yield return www;

        // The old sprite is freed only when the new one loaded; after a failed load it stays.
        if (www.isDone)
        {

            // Packed sprites and sprites shared with the saved copy are never destroyed.
            if (sr.sprite && !sr.sprite.packed && sr.sprite.texture && CheckCanDestroySprite(sr.sprite) && (www.error == null || www.error.Length == 0))
            {
                DestroyImmediate(sr.sprite.texture, false);
                DestroyImmediate(sr.sprite, false);
            }

            if (www.error == null || www.error.Length == 0)
            {

                Texture2D tempTexture = www.textureNonReadable;
                tempTexture.wrapMode = TextureWrapMode.Clamp;

                // The sprite is pivoted at its center at 100 pixels per unit, so a 200×100 texture
                // spans 2×1 units.
                sr.sprite = Sprite.Create(tempTexture, new Rect(0, 0, tempTexture.width, tempTexture.height), Vector2.one * 0.5f, 100, 0, SpriteMeshType.FullRect);
                tempTexture.name = url;

                // The callback gets true only after the new sprite is set, and false on error.
                if(callBack != null)
                    callBack(true);
                
            }else{
                
                print(www.error);

                if (callBack != null)
                    callBack(false);
            }
        }

        www.Dispose();
    }

    /// <summary>
    /// Returns true when there is no saved copy. Otherwise it returns false if CheckSameSprite
    /// finds the sprite in the saved copy.
    /// </summary>
    private bool CheckCanDestroySprite( Sprite sp )
    {
        if (m_SavePart != null)
        {
            return !m_SavePart.CheckSameSprite(sp);
        }

        return true;
    }

    public void Save()
    {
        if (GameManager.Instance.savedJasmine != null)
        {
            // The previous snapshot is destroyed before the new one is taken.
            Destroy(GameManager.Instance.savedJasmine);
        }

        m_Part.GetComponentInChildren<Animator>().SetTrigger("jasmine_breath");

        StartCoroutine( _DelaySave() );
    }

    IEnumerator _DelaySave()
    {

        yield return new WaitForSeconds( 0.5f );
        
        // The clone is taken 0.5 seconds after the breathing trigger was set.
        GameManager.Instance.savedJasmine = Instantiate(m_Part.gameObject);
        GameManager.Instance.savedJasmine.name = "jasmine";
        // The clone refers to the same sprites as the live character. Keeping m_SavePart current
        // stops later changes from destroying them.
        m_SavePart = GameManager.Instance.savedJasmine.GetComponentInChildren<BodyPart>(true);

        GameManager.Instance.savedJasmine.SetActive(false);
        // The snapshot is kept inactive and far off-screen at x = 3000. It also survives scene
        // loads.
        GameManager.Instance.savedJasmine.transform.localPosition = new Vector3(3000, 0, 0);

        DontDestroyOnLoad(GameManager.Instance.savedJasmine);
    }
}
