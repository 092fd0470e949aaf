using UnityEngine;

public class Missile : MonoBehaviour
{
    public bool hit;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any trigger collider entering sets this, not only the dish.
        hit = true;
    }
    private void OnEnable() //IMPORTANT, the droplet needs to be reset to False after being hit
    {
        hit = false;
    }
}
