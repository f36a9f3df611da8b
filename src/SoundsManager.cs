/*
 * Keeps the sound scrollbar, the AudioSource mute flag and General's save.playSound in step, and
 * plays the two one-shot click sounds. Start copies the saved setting onto the bar and the mute
 * flag. SoundChecker and ChangeSound go the other way, writing the bar state back into the save.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundsManager : MonoBehaviour
{
    public AudioSource clip;
    public AudioClip click;
    public AudioClip buttonClick;
    public Scrollbar bar;
    // Start is called before the first frame update
    void Start()
    {
        if (GetComponent<General>().save.playSound == true)
        {
            bar.value = 1f;
            clip.mute = false;
        }
        else 
        {
            bar.value = 0f;
            clip.mute = true;
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayClick()
    {
        clip.PlayOneShot(click);
    }

    public void PlayButtonClick() {
        clip.PlayOneShot(buttonClick);
    }

    public void SoundChecker() 
    {
        // Snaps a dragged bar to its ends: below 0.5 becomes 0 with sound muted, and 0.5 or more
        // becomes 1 with sound on.
        if (bar.value < 0.5f)
        {
            bar.value = 0;
            GetComponent<General>().save.playSound = false;
            clip.mute = true;
        }
        else 
        {
            bar.value = 1;
            GetComponent<General>().save.playSound = true;
            clip.mute = false;
        }

    }

    public void ChangeSound() 
    {
        Debug.Log("CHANGE");
        // The toggle checks only for exactly 0, so any other value, such as 0.3, counts as on and
        // switches sound off.
        if (bar.value == 0)
        {
            bar.value = 1;
            GetComponent<General>().save.playSound = true;
            clip.mute = false;
        }
        else 
        {
            bar.value = 0;
            GetComponent<General>().save.playSound = false;
            clip.mute = true;
        }
    }
}
