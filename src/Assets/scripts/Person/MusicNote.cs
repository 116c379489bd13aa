using UnityEngine;

// A busking note: the player clicks it before it fades for a hit (Tramp.NoteHit), else it is missed (Tramp.noteMissed).
public class MusicNote : MonoBehaviour
{
    public float lifeTime = 1.6f;
    bool paused;
    float age;

    void Update()
    {
        if (paused) return;
        age += Time.deltaTime;
        if (age >= lifeTime)
        {
            Tramp.theTramp.noteMissed();
            Destroy(gameObject);
        }
    }

    void OnMouseDown()
    {
        if (paused) return;
        Tramp.theTramp.NoteHit();
        Destroy(gameObject);
    }

    public void Pause()
    {
        paused = true;
    }

    public void Resume()
    {
        paused = false;
    }

    public void stop()
    {
        Destroy(gameObject);
    }
}
