/*
 * Swaps the golem's five body-part sprites to match a numbered state and plays its hit animation
 * when clicked. Pressing A advances a local counter and calls SetState with it. SetState loads
 * sprites by path from Resources and assigns only the parts a case lists, so unlisted parts keep
 * whatever an earlier state gave them. An accepted click tells the General component on the object
 * named "Main Camera" about it and starts the attack animation, at most once per 0.05 seconds of
 * accumulated frame time.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GolemScr : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Set once in Start by looking up the object named "Main Camera"; OnPointerClick reaches the
    /// General component through it.
    /// </summary>
    private GameObject general;
    public SpriteRenderer leftHand;
    public SpriteRenderer rightHand;
    public SpriteRenderer rightLeg;
    public SpriteRenderer leftLeg;
    public SpriteRenderer body;
    /// <summary>
    /// Counter for the A key; SetState receives its value from before each increment.
    /// </summary>
    int state = 0;
    /// <summary>
    /// Seconds since the last accepted click, grown by Time.deltaTime each frame and reset to 0
    /// when a click goes through.
    /// </summary>
    float timeClick = 0f;
    // Start is called before the first frame update
    void Start()
    {
        general = GameObject.Find("Main Camera");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A)) {
            // Post-increment passes the old value, so the first press sends 0, which matches no
            // case and changes nothing, and the second press sends 1.
            SetState(state++);
        }
        timeClick += Time.deltaTime;
    }

    public void OnPointerClick(PointerEventData data)
    {
        // Clicks within 0.05 seconds of the last accepted one are ignored; at 60 fps about four
        // frames (0.067 s) must pass after a reset before the next click counts.
        if (timeClick > 0.05f) {
            general.GetComponent<General>().ClickFunc();
            // Switches the Animator straight to the animG state and raises the attack flag that
            // notAttack later lowers.
            GetComponent<Animator>().Play("animG");
            GetComponent<Animator>().SetBool("attack", true);
            timeClick = 0f;
        }
    }

    /// <summary>
    /// Counterpart to OnPointerClick: lowers the attack flag again.
    /// </summary>
    void notAttack()
    {
        GetComponent<Animator>().SetBool("attack", false);
    }

    /// <summary>
    /// Jumps the Animator back to animG without touching the attack flag.
    /// </summary>
    void Stop() {
        GetComponent<Animator>().Play("animG");
    }

    /// <summary>
    /// The parameter shadows the field, so every case reads the argument. Values outside 1 to 10
    /// fall through the switch and leave all sprites as they are.
    /// </summary>
    public void SetState(int state)
    {
        print(gameObject);
        switch (state)
        {
            case 1:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left", typeof(Sprite));
                leftLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_left", typeof(Sprite));
                rightLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_right", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt", typeof(Sprite));
                body.sprite = (Sprite)Resources.Load("Golem/golem_6", typeof(Sprite));
                break;
            // States 2 to 5 change only the two hands, so legs and body keep the sprites from the
            // last state that set them, such as state 1.
            case 2:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left_state_2", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt_state_2", typeof(Sprite));
                break;
            case 3:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left_state_3", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt_state_3", typeof(Sprite));
                break;
            case 4:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left_state_4", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt_state_4", typeof(Sprite));
                break;
            case 5:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left_state_5", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt_state_5", typeof(Sprite));
                break;
            // From state 6 on, the left hand stays on the state-5 sprite while the right leg and
            // right hand get their state-6 sprites.
            case 6:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left_state_5", typeof(Sprite));
                rightLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_right_state_6", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt_state_6", typeof(Sprite));
                break;
            // States 7 to 10 assign both legs and both hands, so those parts don't depend on which
            // state came before; only 8 to 10 also set the body.
            case 7:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left_state_5", typeof(Sprite));
                leftLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_left_state_6", typeof(Sprite));
                rightLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_right_state_6", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt_state_6", typeof(Sprite));
                break;
            case 8:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left_state_5", typeof(Sprite));
                leftLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_left_state_6", typeof(Sprite));
                rightLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_right_state_6", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt_state_6", typeof(Sprite));
                body.sprite = (Sprite)Resources.Load("Golem/golem_6_state_8", typeof(Sprite));
                break;
            case 9:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left_state_9", typeof(Sprite));
                leftLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_left_state_6", typeof(Sprite));
                rightLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_right_state_6", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt_state_6", typeof(Sprite));
                body.sprite = (Sprite)Resources.Load("Golem/golem_6_state_8", typeof(Sprite));
                break;
            case 10:
                leftHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_left_state_9", typeof(Sprite));
                leftLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_left_state_6", typeof(Sprite));
                rightLeg.sprite = (Sprite)Resources.Load("Golem/golem_leg_right_state_6", typeof(Sprite));
                rightHand.sprite = (Sprite)Resources.Load("Golem/golem_hand_rigt_state_6", typeof(Sprite));
                body.sprite = (Sprite)Resources.Load("Golem/golem_6_state_10", typeof(Sprite));
                break;
        }
    }
}
