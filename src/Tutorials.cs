/*
 * Walks a first-run player through a tutorial by dimming the whole interface and lighting one
 * group of elements per step. Start shows step zero only when save.firstStart is set. Each button
 * handler then hides the previous panel, re-dims what it had lit and lights the next elements, in
 * the order ShowZeroTut, showFirstTut, ShowSecondTut, ShowThirdTut, ShowFourthTut, ShowFifthTut,
 * StartGame. StartGame restores every color, clears firstStart and calls AdManager.SHowBanner.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorials : MonoBehaviour
{
    /// <summary>
    /// The steps index these arrays directly, so elementsImage needs at least 13 entries,
    /// elementsText at least 6 and elementsSprite at least 2.
    /// </summary>
    public GameObject[] elementsImage;
    public GameObject[] elementsText;
    public GameObject[] elementsSprite;
    public Color blackoutCOlor;
    /// <summary>
    /// Color of elementsText[1] before dimming, the only text color StartGame restores from a
    /// stored value rather than a fixed one.
    /// </summary>
    Color text1Color;

    bool firtsStart;

    public GameObject ZeroTut;
    public GameObject FirstTut;
    public GameObject SecondTut;
    public GameObject ThirdTut;
    public GameObject FourthTut;
    public GameObject FifthTut;

    /// <summary>
    /// True while the tutorial is on screen, from ShowZeroTut until StartGame.
    /// </summary>
    public bool showTut = false;

    // Start is called before the first frame update
    void Start()
    {
        if (GetComponent<General>().save.firstStart)
        {
            ShowZeroTut();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowZeroTut() 
    {
        foreach (GameObject g in elementsImage) 
        {
            g.GetComponent<Image>().color = blackoutCOlor;
        }

        // Must be read before the loop below, which overwrites this color.
        text1Color = elementsText[1].GetComponent<Text>().color;
        foreach (GameObject g in elementsText) 
        {
            Text text = g.GetComponent<Text>();
            // Texts are multiplied rather than replaced, so they keep their hue; with a blackout
            // of (0.5, 0.5, 0.5, 1), white text becomes mid grey at full alpha.
            text.color = text.color * blackoutCOlor;
        }

        foreach (GameObject g in elementsSprite) 
        {
            g.GetComponent<SpriteRenderer>().color = blackoutCOlor;
        }

        ZeroTut.SetActive(true);
        showTut = true;
    }

    public void showFirstTut() 
    {
        GetComponent<SoundsManager>().PlayButtonClick();
        ZeroTut.SetActive(false);
        elementsSprite[1].GetComponent<SpriteRenderer>().color = Color.white;
        FirstTut.SetActive(true);
    }

    public void ShowSecondTut() 
    {
        GetComponent<SoundsManager>().PlayButtonClick();
        FirstTut.SetActive(false);

       
        elementsSprite[1].GetComponent<SpriteRenderer>().color = blackoutCOlor;
        elementsImage[4].GetComponent<Image>().color = Color.white;
        elementsImage[6].GetComponent<Image>().color = Color.white;
        elementsImage[7].GetComponent<Image>().color = Color.white;

        // Text 0 is lit with a fixed color, which ShowThirdTut dims again by multiplying.
        elementsText[0].GetComponent<Text>().color = new Color32(255, 196, 118, 255);

        SecondTut.SetActive(true);
    }

    public void ShowThirdTut() 
    {
        GetComponent<SoundsManager>().PlayButtonClick();
        // Sprite 1 was already dimmed in ShowSecondTut, so setting it again changes nothing.
        elementsSprite[1].GetComponent<SpriteRenderer>().color = blackoutCOlor;
        elementsImage[4].GetComponent<Image>().color = blackoutCOlor;
        elementsImage[6].GetComponent<Image>().color = blackoutCOlor;
        elementsImage[7].GetComponent<Image>().color = blackoutCOlor;

        Text text = elementsText[0].GetComponent<Text>();
        text.color = text.color * blackoutCOlor;

        SecondTut.SetActive(false);

        elementsImage[0].GetComponent<Image>().color = Color.white;
        elementsImage[1].GetComponent<Image>().color = Color.white;
        elementsImage[2].GetComponent<Image>().color = Color.white;
        elementsImage[3].GetComponent<Image>().color = Color.white;

        ThirdTut.SetActive(true);
    }

    public void ShowFourthTut() 
    {
        GetComponent<SoundsManager>().PlayButtonClick();
        ThirdTut.SetActive(false);

        elementsImage[0].GetComponent<Image>().color = blackoutCOlor;
        elementsImage[1].GetComponent<Image>().color = blackoutCOlor;
        elementsImage[2].GetComponent<Image>().color = blackoutCOlor;
        elementsImage[3].GetComponent<Image>().color = blackoutCOlor;

        elementsImage[5].GetComponent<Image>().color = Color.white;

        FourthTut.SetActive(true);
    }

    public void ShowFifthTut()
    {
        GetComponent<SoundsManager>().PlayButtonClick();
        FourthTut.SetActive(false);

        elementsImage[5].GetComponent<Image>().color = blackoutCOlor;

        elementsImage[12].GetComponent<Image>().color = Color.white;

        FifthTut.SetActive(true);
    }

    public void StartGame() 
    {
        GetComponent<SoundsManager>().PlayButtonClick();
        foreach (GameObject g in elementsImage)
        {
            g.GetComponent<Image>().color = Color.white;
        }

        foreach (GameObject g in elementsSprite)
        {
            g.GetComponent<SpriteRenderer>().color = Color.white;
        }

        // Texts get fixed colors back, because the multiplied colors cannot be undone. Text 1 gets
        // the color it had before ShowZeroTut.
        elementsText[0].GetComponent<Text>().color = new Color32(255, 196, 118, 255);
        elementsText[1].GetComponent<Text>().color = text1Color;
        elementsText[2].GetComponent<Text>().color = new Color32(19, 211, 227, 255);
        elementsText[3].GetComponent<Text>().color = new Color32(19, 211, 227, 255);
        elementsText[4].GetComponent<Text>().color = new Color32(19, 211, 227, 255);
        elementsText[5].GetComponent<Text>().color = new Color32(19, 211, 227, 255);

        FifthTut.SetActive(false);
        showTut = false;
        GetComponent<General>().save.firstStart = false;
        // Clearing firstStart here makes Start skip the tutorial whenever it next reads that save
        // field.
        GetComponent<AdManager>().SHowBanner();
    }
}
