/*
 * Destroys its GameObject once the attached ParticleSystem is no longer alive; without one it
 * stays.
 */
using UnityEngine;

public class ParticleAutoDestory : MonoBehaviour
{

    void Update()
    {
        if (gameObject.GetComponent<ParticleSystem>() == null)
        {
            return;
        }
        if (!gameObject.GetComponent<ParticleSystem>().IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
