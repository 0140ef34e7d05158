/*
 * Moves this object forward along its local z axis at speed units per second, with speed following
 * a UI slider that speedup raises. Break sets the static isbreak flag, which slows speed to 0 and
 * pulls the slider down with it, and NoBreak releases it. Awake picks the sprite from
 * MainMenu.currenttrain.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rotating : MonoBehaviour {
	public float speed;
	public static bool isbreak=false;
    bool forward = false;
    public AudioClip TrainEngine;
    public GameObject horn;
    public GameObject breakaud;
    public float Maximumspeed = 100;
    public float breakspeed = 20;
	public Slider slider;
    public GameObject[] train;
    [SerializeField]
    SpriteRenderer sr;
    [SerializeField]
    Sprite[] trainimage;

    [SerializeField]
    Text speedtext;

    void Awake()
    {
        if (MainMenu.currenttrain == 1)
        {
            sr.sprite = trainimage[0];
        }
        else if (MainMenu.currenttrain == 2)
        {
            sr.sprite = trainimage[1];
        }
        else if (MainMenu.currenttrain == 3)
        {
            sr.sprite = trainimage[2];
        }
    }
	void Start () {
        Time.timeScale = 1;
		isbreak=false;
	}
	
	void Update ()
    {
        if (Time.timeScale == 0)
        {
            return;
        }

        // The engine clip plays only while the slider is at 1 or more. Its pitch climbs 0.005 per
        // frame until it passes 1, so starting from 0.9 it takes 21 frames.
        if (slider.value >= 1)
        {
            gameObject.GetComponent<AudioSource>().clip = TrainEngine;
            if (!gameObject.GetComponent<AudioSource>().isPlaying)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            if (gameObject.GetComponent<AudioSource>().pitch <= 1f)
            {
                gameObject.GetComponent<AudioSource>().pitch += 0.005f;
            }
        }
        else
        {
            gameObject.GetComponent<AudioSource>().Stop();
        }

        // Speed follows the slider only between a speedup call and the next Break, and only while
        // the previous speed is at most Maximumspeed.
        if (forward && !isbreak && speed <= Maximumspeed)
        {            
           speed = slider.value;
        }

        // Braking removes breakspeed (20) speed units per second, for example from 50 to 0 in 2.5
        // seconds, and stops at 0. It also writes the speed back to the slider so the two stay in
        // step.
        if (isbreak && speed > 0)
        {
            speed = Mathf.Max(speed - Time.deltaTime * breakspeed, 0);
            slider.value = speed;
        }
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

    

    public void speedup()
    {
        
		// Each call adds 10 per second of frame time, about 0.17 at 60 frames per second.
		slider.value +=  10*Time.deltaTime;     
        forward = true;
    }

	public void speedup(float newspeed)
	{
		speed = newspeed;
	}


    public void Break()
    {
        if (!breakaud.GetComponent<AudioSource>().isPlaying)
        {
            breakaud.GetComponent<AudioSource>().Play();
        }        
        forward = false;
        isbreak= true;
    }
    
    public void NoBreak()
    {
        isbreak = false;
    }

    public void baja()
    {
        horn.GetComponent<AudioSource>().Play();
    }


    public void braek()
    {
    }



}
