/*
 * Animates a pulse sprite. When atract is false, it grows 0.8 per second while fading and restarts
 * at scale 0.15. When true, it shrinks and grows more opaque, restarting at scale 1.
 */
using UnityEngine;

public class WaveExpansion : MonoBehaviour
{
    SpriteRenderer spr;

    public bool atract;

    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!atract)
        {
            transform.localScale += Time.deltaTime * Vector3.one * 0.8f;
            // Alpha changes per frame, not per second, so the fade speed depends on the frame
            // rate.
            spr.color -= Color.black * 0.03f;

            if (transform.localScale.x > 1)
            {
                transform.localScale = 0.15f * Vector3.one;
                spr.color = new Color(241, 255, 0);
            }
        }
        else
        {
            transform.localScale -= Time.deltaTime * Vector3.one * 0.8f;
            spr.color += Color.black * 0.01f;

            if (transform.localScale.x < 0)
            {
                transform.localScale = 1 * Vector3.one;
                spr.color = new Color(241, 255, 0, 0);
            }
        }


    }


}
