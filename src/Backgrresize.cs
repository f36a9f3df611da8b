/*
 * Stretches a sprite once at Start so it exactly fills the main orthographic camera's view,
 * scaling width and height separately.
 */
using UnityEngine;

public class Backgrresize : MonoBehaviour
{

    public int standartX, standartY;



    // Use this for initialization
    void Start()
    {

        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();

        if (spriteRenderer == null)
        {
            return;
        }

        transform.localScale = new Vector3(1f, 1f, 1f);

        float spriteX, spriteY;

        spriteX = spriteRenderer.sprite.bounds.size.x;
        spriteY = spriteRenderer.sprite.bounds.size.y;

        float worldScreenHeight = Camera.main.orthographicSize * 2f;
        // Example: orthographicSize 5 gives a view 10 units high. On a 1080×1920 screen the width
        // is 10 / 1920 × 1080 = 5.625, so a 2×4 sprite gets scale (2.8125, 2.5).
        float worldSccreenWidth = worldScreenHeight / Screen.height * Screen.width;

        transform.localScale = new Vector2(worldSccreenWidth / spriteX, worldScreenHeight / spriteY);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
