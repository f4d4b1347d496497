/*
 * Scrolls the renderer's main texture sideways, its offset growing with elapsed time.
 */
using UnityEngine;

public class offsetChanger : MonoBehaviour
{ 
    public float scrollSpeed = 0.5f;

    void Update()
    {
        float offset = Time.time * scrollSpeed;

        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offset, 0);
    }
}
