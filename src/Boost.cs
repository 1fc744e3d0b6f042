/*
 * A boost pad that, while active, pushes anything inside its trigger along its local right axis.
 * When something leaves, it switches itself off and asks its BoostManager for the next pad. Child
 * arrow sprites are tinted white when active and grey when not.
 */
using UnityEngine;

public class Boost : MonoBehaviour
{
    public BoostManager boostManager;
    [SerializeField] private SpriteRenderer[] arrowsRenderers;

    public void Init()
    {
        arrowsRenderers = new SpriteRenderer[transform.childCount];
        arrowsRenderers = GetComponentsInChildren<SpriteRenderer>();
        Deactivate();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // An impulse of 2 is added on every physics step the other collider stays inside.
        other.GetComponent<Rigidbody2D>().AddForce(transform.right * 2f, ForceMode2D.Impulse);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        Deactivate();
        
        boostManager.ChooseNextBoost();
    }

    public void Activate()
    {
        GetComponent<Collider2D>().enabled = true;
        for (int i = 0; i < arrowsRenderers.Length; i++)
        {
            arrowsRenderers[i].color = Color.white;
        }
    }

    private void Deactivate()
    {
        GetComponent<Collider2D>().enabled = false;
        for (int i = 0; i < arrowsRenderers.Length; i++)
        {
            arrowsRenderers[i].color = Color.grey;
        }
    }
    
}
