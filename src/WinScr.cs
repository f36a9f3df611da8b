/*
 * ShowAlert activates the assigned alert object, showing the win popup.
 */
using UnityEngine;

public class WinScr : MonoBehaviour
{
    public GameObject alert;

    public void ShowAlert()
    {
        alert.SetActive(true);
    }
}
