using UnityEngine;

public class ParticleScr : MonoBehaviour
{
    ParticleSystem pc;
    // Start is called before the first frame update
    void Start()
    {
        pc = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys the object once the system has stopped emitting and no particles remain.
        if (pc.IsAlive() == false) {
            Destroy(gameObject);
        }
    }
}
