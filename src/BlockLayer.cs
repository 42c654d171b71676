/*
 * Shows an input-blocking layer by instantiating a Resources prefab, and removes the current one
 * either at once or after a delay.
 */
using UnityEngine;

public class BlockLayer : MonoBehaviour
{
    private static BlockLayer m_instance;

    private void Start()
    {
        // m_instance is set in Start, not on instantiation, so Remove only reaches a layer whose
        // Start has already run.
        m_instance = this;
    }
    
	public static void Show(string name = "BlockLayer"){
        Instantiate(Resources.Load<BlockLayer>(name));
	}

    public static void Remove(float delay = 0)
    {
        if (m_instance)
        {
            if (delay > 0)
            {
                m_instance.Invoke("Dispose", delay);
            }
            else
            {
                m_instance.Dispose();
            }
        }
    }

    public void Dispose()
    {
        Destroy(gameObject);
        // Clears the static reference only when it still points here, so disposing an older layer
        // leaves a newer one registered.
        if (m_instance == this)
        {
            m_instance = null;
        }
    }

}
