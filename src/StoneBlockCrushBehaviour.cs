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
                    // 100 damage is applied per qualifying contact point, so several contacts deal
                    // it several times.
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
