/*
 * Drives a train from a scrollbar. Update sets the static speed to the scrollbar value times
 * speedMultiplier, moves objectomove forward by that many units each frame, turns the needle
 * transforms toward it and shows speed times speedMultiplierFactor as text. Without forward input
 * the scrollbar drains, and the emergency brake drains it ten times faster. FixedUpdate ties the
 * audio pitch to the scrollbar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollBarEvent : MonoBehaviour
{

    [SerializeField]
    float speedMultiplier = 2;

    [SerializeField]
    float speedMultiplierFactor = 50;

    [SerializeField]
    float ReducedSpeedFactor = 1;

    [SerializeField]
    float MaxSpeed = 1.5f;

    [SerializeField]
    bool forwardspeed = false;


    [SerializeField]
    GameObject objectomove;

    [SerializeField]
    Scrollbar scb;

    [SerializeField]
    Text speedtext;
    [SerializeField]
    bool Emeergencybreak = false;
    [SerializeField]
    Transform[] Needleobj = null;







    [SerializeField]
    float Needleobjrotationtime = 0.03f;

    [SerializeField]
    public static float speed = 0;


    AudioSource TrainSound;

    void Start()
    {
        TrainSound = GetComponent<AudioSource>();

        // The factor depends on the chosen train. With speedMultiplier 2 and the scrollbar's top
        // value of 1, the shown speed peaks at 80, 100 or 125.
        if (MainMenu.currenttrain == 1)
        {
            speedMultiplierFactor = 40f;
        }
        else if (MainMenu.currenttrain == 2)
        {
            speedMultiplierFactor = 50f;
        }
        else if (MainMenu.currenttrain == 3)
        {
            speedMultiplierFactor = 62.5f;
        }
        speed = scb.value;
    }

    const float lowPitch = 0.25f;
    const float highPitch = 0.5f;
    const float reductionFactor = 3;

    void FixedUpdate()
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        // Pitch is three times the scrollbar value, held between 0.25 and 0.5: a value of 0.1
        // gives 0.3, and anything from about 0.17 up gives 0.5.
        float soundpitch = Mathf.Abs(scb.value * reductionFactor);
        TrainSound.pitch = Mathf.Clamp(soundpitch, lowPitch, highPitch);
    }

    void Update()
    {
        if (Time.timeScale==0)
        {
            return;
        }
        if (MainMenu.levelNum == 3)
        {
            // In level 3 the game ends once the shown speed passes 100. With the factors set in
            // Start and speedMultiplier 2, only train 3 can reach that, and only above a scrollbar
            // value of 0.8.
            if(speed * speedMultiplierFactor > 100 && GroundController.isgameover == false)
            {
                GroundController.isgameover = true;
            }
        }

        if (!GroundController.isopendoor)
        {
            // The scrollbar accepts input only while GroundController.isopendoor is true.
            scb.interactable = false;
        }
        else
        {
            if (!scb.interactable)
            {
                scb.interactable = true;
            }
        }


        if (speedtext && speed * speedMultiplier >= 0)
        {
            speedtext.text = (speed * speedMultiplierFactor).ToString("0");
        }

        if (!Emeergencybreak)
        {
            if (forwardspeed)
            {
                speed = scb.value * speedMultiplier;

                objectomove.transform.Translate(Vector3.forward * speed);

                foreach (Transform item in Needleobj)
                {
                    item.rotation = Quaternion.Slerp(item.rotation, Quaternion.Euler(new Vector3(0, 0, -speed * speedMultiplierFactor)), Needleobjrotationtime);
                }
            }
            else
            {
                // Once released, the scrollbar drops by ReducedSpeedFactor per second, from full
                // to 0 in one second at the default of 1, and the needles ease at three quarters
                // of their normal rate.
                scb.value -= Time.deltaTime * ReducedSpeedFactor;
                speed = scb.value * speedMultiplier;
                objectomove.transform.Translate(Vector3.forward * speed);
                foreach (Transform item in Needleobj)
                {
                    item.rotation = Quaternion.Slerp(item.rotation, Quaternion.Euler(new Vector3(0, 0, -speed * speedMultiplierFactor)), Needleobjrotationtime *0.75f);
                }
            }
        }
        else
        {
            scb.value -= Time.deltaTime * ReducedSpeedFactor*10;
            speed = scb.value * speedMultiplier;
            objectomove.transform.Translate(Vector3.forward * speed);
            foreach (Transform item in Needleobj)
            {
                item.rotation = Quaternion.Slerp(item.rotation, Quaternion.Euler(new Vector3(0, 0, -speed * speedMultiplierFactor)), Needleobjrotationtime * 0.75f);
            }
        }
    }


    public void Break()
    {
        Emeergencybreak = true;
    }

    public void BreakNormal()
    {
        Emeergencybreak = false;
    }

    public void MpveForward()
    {
        forwardspeed = true;
    }

    public void MpveNo()
    {
        forwardspeed = false;
    }

}
