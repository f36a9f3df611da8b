using UnityEngine;

public class Fly : MonoBehaviour
{
    public float maxY;

    public float speed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Checked before moving, so the object is destroyed the frame after it passes maxY.
        if (transform.position.y > maxY)
        {
            Destroy(gameObject);
        }
        // speed is in world units per second.
        transform.position += Vector3.up * speed * Time.deltaTime;
    }
}
