using UnityEngine;
using UnityEngine.UI;

public class TrainControl : MonoBehaviour
{
    [SerializeField]
    private bool forwardspeed;
    //Sets speed

    //The object to be moved
    [SerializeField]
    private GameObject objectomove;
    //The pointer button used as button
    [SerializeField]
    private GameObject pointerbutton;
    //Text object holding the speed number
    [SerializeField]
    private Text speedtext;

    [SerializeField]
    private bool Emeergencybreak;

    //Needle speed value
    [SerializeField]
    private Transform[] Needleobj;

    //Rotation value multiplier for needles
    [SerializeField]
    private float speedMultiplier = 100;

    //Max speed object will move
    [SerializeField]
    private float MaxSpeed = 1.5f;

    //speed object will reach its max and min points
    [SerializeField]
    private float pointerbuttonspeed = 2;

    //max y offset the pointer button can move to
    [SerializeField]
    private float pointerbuttonmaxyoffset = -90;

    //min y offset the pointer button can move to
    [SerializeField]
    private float pointerbuttonminyoffset = -220;

    //speed the needle will reach the target value it rotates to
    [SerializeField]
    private float Needleobjrotationtime = .03f;
    [SerializeField]
    public static float speed = 0;

    //kick off function that sets the starting speed at 0
    void Start()
    {
        speed = 0;
    }
    private void FixedUpdate()
    {
      //display speed number
        if (speedtext && speed * speedMultiplier >= -1)
        {
            speedtext.text = (speed * speedMultiplier).ToString("0");
        }
    }
    void Update()
    {
        //handle needle and object movement
        if (Time.timeScale == 0)
        {
            return;
        }
        //used for rotating the speed indicator and handling object movement
        if (!Emeergencybreak)
        {
            foreach (Transform Needle in Needleobj)
            {
                // Needles ease toward -speed*speedMultiplier degrees on Z, closing
                // Needleobjrotationtime of the gap each frame.
                Needle.rotation = Quaternion.Slerp(Needle.rotation, Quaternion.Euler(0, 0, -speed * speedMultiplier), Needleobjrotationtime);
            }

            //move object forward
            //move until max speed is reached
            if (forwardspeed)
            {
                if (speed <= MaxSpeed)
                {
                    // With pointerbuttonspeed 2, speed rises by 2/60, about 0.033 per second, so
                    // reaching 1.5 takes about 45 seconds. The check runs before adding, so speed
                    // can end one step above MaxSpeed.
                    speed += Time.deltaTime * pointerbuttonspeed / 60;
                }
                objectomove.transform.Translate(Vector3.forward * speed);

                //move the speed button down the speed bar as you speed up until it hits the end of the bar
                if (pointerbutton.transform.GetComponent<RectTransform>().anchoredPosition.y <= pointerbuttonmaxyoffset)
                {
                    var pos = pointerbutton.transform.GetComponent<RectTransform>().position;
                    pos.y += Time.deltaTime * pointerbuttonspeed;
                    pointerbutton.transform.GetComponent<RectTransform>().position = pos;
                }
            }
            //object will gradually come to a stop if you press the brakes
            else
            {
                // The last step can leave speed slightly below zero; the train then stays still
                // until speed rises again.
                if (speed > 0)
                {
                    speed -= Time.deltaTime * pointerbuttonspeed / 60;
                    objectomove.transform.Translate(Vector3.forward * speed);
                }
                //move the speed button up the speed bar as you slow down until it reaches the top pof the bar

                if (pointerbutton.transform.GetComponent<RectTransform>().anchoredPosition.y >= pointerbuttonminyoffset)
                {
                    var pos = pointerbutton.transform.GetComponent<RectTransform>().position;
                    pos.y -= Time.deltaTime * pointerbuttonspeed;
                    pointerbutton.transform.GetComponent<RectTransform>().position = pos;
                }
            }
        }
        else
        {
            //decrase needle speed by a larg margin if emeergency breaks are pulled
            foreach (Transform Needle in Needleobj)
            {
                // Emergency brake returns needles to zero twenty times faster than normal, zeroes
                // speed at once and snaps the marker to pointerbuttonminyoffset.
                Needle.rotation = Quaternion.Slerp(Needle.rotation, Quaternion.Euler(0, 0, 0), Needleobjrotationtime * 20f);
            }
            pointerbutton.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(pointerbutton.transform.GetComponent<RectTransform>().anchoredPosition.x, pointerbuttonminyoffset);
            speed = 0;
        }
    }

    //change value of speed 
    public void EmergencyBreak()
    {
        Emeergencybreak = true;
    }
    public void NoEmergencyBreak()
    {
        Emeergencybreak = false;
    }
    public void TrainSpeedUp()
    {
        forwardspeed = true;
    }
    public void TrainSpeedDown()
    {
        forwardspeed = false;
    }
}
