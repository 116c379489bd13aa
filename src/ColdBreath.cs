/*
 * When the object is enabled, plays the breath particles in winter and stops them otherwise, and
 * does nothing if there is no GameManager yet.
 */
using UnityEngine;

public class ColdBreath : MonoBehaviour
{
    public ParticleSystem particles;

    private void OnEnable()
    {
        if (GameManager.theGameManager != null)
        {
            if (GameManager.theGameManager.isWinter)
            {
                this.Activate();
            }
            else
            {
                this.Stop();
            }
        }
    }

    public void Activate()
    {
        this.particles.Play();
    }

    public void Stop()
    {
        this.particles.Stop();
    }
}
