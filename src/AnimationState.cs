using UnityEngine;

public class AnimationState : MonoBehaviour
{
    public int state;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Forwards s to Spin_Src.ChechRoulette on the main camera; the state field is not written.
    /// </summary>
    public void SetState(int s)
    {
        Camera.main.gameObject.GetComponent<Spin_Src>().ChechRoulette(s);
    }
}
