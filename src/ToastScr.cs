using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToastScr : MonoBehaviour
{
    public float time;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        // Each enable starts a fresh 3-second countdown, and deactivating the object stops the
        // coroutine.
        StartCoroutine(ToastTimer());
    }

    IEnumerator ToastTimer()
    {
        time = 0.0f;
        while (time < 3.0f)
        {
            // This uses scaled time, so a timeScale of 0 keeps the toast open.
            time += Time.deltaTime;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
