/*
 * Stores a tower's color, which decides whether TowerGameController pushes balls away (blue) or
 * pulls them in (red). The tower registers itself through AddTower at start. setBlue recolors the
 * sprite.
 */
using UnityEngine;

public class Tower : MonoBehaviour
{
    [SerializeField]
    private bool blue;

    [SerializeField]
    private SpriteRenderer sr;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        TowerGameController.instance.AddTower(this.gameObject);
    }

    public bool isBlue()
    {
        return blue;
    }

    public void setBlue(bool b)
    {
        blue = b;
        if (blue) sr.color = Color.blue;
        else sr.color = Color.red;
    }
}
