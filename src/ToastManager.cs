/*
 * Holds the popup objects the game shows for errors, rewards, boosts, spins and server waits, and
 * each method activates one of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastManager : MonoBehaviour
{
    /// <summary>
    /// Each field holds one popup object, and the Show methods only call SetActive(true) on it,
    /// never hiding it.
    /// </summary>
    public GameObject errorToast;
    public GameObject motivToast;
    public GameObject progressToast;
    public GameObject emailErrorToast;
    public GameObject emailSaveToast;
    public GameObject rewardToast;
    public GameObject boostToast;
    public GameObject spinToast;
    public GameObject sorryOf;
    public GameObject startBoost;
    public GameObject waitServer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowNotInternetError() 
    {
        errorToast.SetActive(true);
    }

    public void ShowMotivationTOast()
    {
        motivToast.SetActive(true);
    }

    public void ShowProgressToast()
    {
        progressToast.SetActive(true);
    }

    public void SwhoWrongEmail()
    {
        emailErrorToast.SetActive(true);
    }

    public void SwhoSaveEmail()
    {
        emailSaveToast.SetActive(true);
    }

    public void ShowReward() 
    {
        rewardToast.SetActive(true);
    }

    public void ShowBoostToast() 
    {
        boostToast.SetActive(true);
    }

    public void ShowSpinToast(string str) 
    {
        spinToast.SetActive(true);
        // The spin message goes into the Text on the toast's first child, so that child must carry
        // a Text component. The text is written after activation and replaces whatever the
        // previous call set.
        spinToast.transform.GetChild(0).GetComponent<Text>().text = str;
    }
    
    public void ShowSorry() 
    {
        sorryOf.SetActive(true);
    }

    public void ShowStartBoost() 
    {
        startBoost.SetActive(true);
    }

    public void waitForServerConnect() 
    {
        waitServer.SetActive(true);
    }
}
