/*
 * Holds a brick's hit count, read from the number shown in its first child's TextMesh. It can
 * spawn a particle effect, which it registers with LevelPortal.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
    public int brickCount;
    private TextMesh text;
    public int brickPosition;
    public GameObject particles;
    public GameObject currentParticle;
    void Start()
    {
        brickCount = int.Parse(gameObject.transform.GetChild(0).GetComponent<TextMesh>().text);
        text = GetComponentInChildren<TextMesh>();
    }

    /// <summary>
    /// A count of 0 is shown as 1.
    /// </summary>
    public void UpdateCount()
    {
        if (brickCount == 0)
        {
            brickCount = 1;
        }
        text.text = brickCount.ToString();
    }

    public void activateParticles()
    {
        if (particles != null)
        {
            currentParticle = Instantiate(particles, transform.position, Quaternion.identity);
            LevelPortal.instance.particles.Add(currentParticle);
        }
    }

    /// <summary>
    /// Only the latest particle instance is hidden; earlier ones stay in LevelPortal's list.
    /// </summary>
    public void deactivateParticles()
    {
        if (currentParticle != null)
        {
            currentParticle.SetActive(false);
        }
    }
}
