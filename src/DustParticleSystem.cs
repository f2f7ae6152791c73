using UnityEngine;

/// <summary>
/// DustParticleSystem class which plays and destroys itself
/// once it is finished playing.
/// </summary>
public class DustParticleSystem : MonoBehaviour
{
    private ParticleSystem Dust { get; set; } // the dust particle system
    
    /// <summary>
    /// Start is called before the first frame update.
    /// </summary>
    void Start()
    {
        Dust = GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        // if the particle system is finished playing, destroy it
        if (!Dust.IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
