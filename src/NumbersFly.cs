/*
 * Spawns a floating number prefab at a random spot: NumbThree when coof is 3 and NumbOne
 * otherwise, with X in [-rangeX, rangeX], Y in [-1, rangeY] and Z fixed at -2.
 */
using UnityEngine;

public class NumbersFly : MonoBehaviour
{
    public float rangeX = 0f;
    public float rangeY = 0f;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void NewClick(int coof) {
        GameObject numb;
        if (coof == 3)
        {
            numb = (GameObject)Instantiate(Resources.Load("prefabs/NumbThree"));
        }
        else {
            numb = (GameObject)Instantiate(Resources.Load("prefabs/NumbOne"));
        }
        numb.transform.position = new Vector3(Random.Range(-rangeX, rangeX), Random.Range(-1.0f, rangeY), -2f);
    }
}
