using UnityEngine;

public class TrafficMove : MonoBehaviour
{
    [SerializeField]
    //the speed of traffic movement
    private float speed;
    //The player train
    [SerializeField]
    private GameObject Traffic;
    //Sound effect
    private AudioSource audioSource;
    //Sound clips
    [SerializeField]
    private AudioClip baja;
    //checks if traffic sound has played
    private bool issoundplay;
    //kick off methods
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Traffic is always replaced here by the object tagged Player, so any inspector value is
        // overwritten.
        Traffic = GameObject.FindGameObjectWithTag("Player");
    }
    //signal destruction
    private void dead()
    {
        Destroy(gameObject);
    }
    //move objects towards the train and destruct when near
    void Update()
    {
        // Skip movement and checks while the game is paused.
        if (Time.timeScale == 0)
        {
            return;
        }
        transform.Translate(-Traffic.transform.forward * speed);
        //play sound once
        if (Vector3.Distance(Traffic.transform.position, transform.position) <= 200 && issoundplay == false)
        {
            audioSource.PlayOneShot(baja); //play traffic sound
            issoundplay = true;
        }
        //destruct traffic when near
        if (Vector3.Distance(Traffic.transform.position, transform.position) <= 20 && gameObject)
        { 
            Destroy(gameObject);
        }
    }
}
