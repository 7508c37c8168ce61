// The program's own marker on an effect prefab giving its lifetime in seconds (ParticleInstance.LifeTime reads it instead of its particle systems).
using UnityEngine;

public class ParticleTimeout : MonoBehaviour
{
    public float Timeout = 1.0f;
}
