using UnityEngine;

public class StoneBlockCrushBehaviour : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D other)
    {
        foreach (ContactPoint2D contact in other.contacts)
        {
            // A positive normal Y means the contact pushes upward on this block, i.e. the other
            // body is beneath it being crushed.
            if (contact.normal.y > 0)
            {
                if (other.collider.CompareTag("Enemy"))
                {
                    // Damage(100) is called per qualifying contact point; after the first the enemy
                    // is dead and ignores the rest.
                    other.collider.GetComponent<EnemyHealth>().Damage(100);
                }
                if (other.collider.CompareTag("Player"))
                {
                    Debug.Log("HI");
                    other.collider.GetComponent<PlayerHealth>().Damage(100);
                }
            }
        }
    }
}
