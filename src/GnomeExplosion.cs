/*
 * Scatters the pieces of a burst gnome. Each child gets a random impulse of up to force on both
 * axes and a random spin of up to torque. The whole object is destroyed after destroyTime seconds.
 */
using UnityEngine;

public class GnomeExplosion : MonoBehaviour
{
    [SerializeField] private float force;
    [SerializeField] private float torque;
    [SerializeField] private float destroyTime;

    private void Start()
    {
        foreach (Transform child in transform)
        {
            Rigidbody2D childRigidbody = child.GetComponent<Rigidbody2D>();

            Vector2 randomForce = new Vector2(Random.Range(-force, force), Random.Range(-force, force));

            childRigidbody.AddForce(randomForce, ForceMode2D.Impulse);
            childRigidbody.AddTorque(Random.Range(-torque, torque), ForceMode2D.Impulse);
        }
        Invoke(nameof(DestroyExplosion), destroyTime);
    }

    private void DestroyExplosion()
    {
        Destroy(gameObject);
    }
}
