using UnityEngine;

/// <summary>
/// Sits on the object tagged "Music" beside its AudioSource. The music goes on across scenes, so the
/// copy that a reloaded menu scene brings is removed.
/// </summary>
public class MusicManager : MonoBehaviour
{
    // clips[0] is the menu's music.
    public AudioClip[] clips;

    void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("Music").Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }
}
