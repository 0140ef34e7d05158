using UnityEngine;
using UnityEngine.UI;

public class TrainSpeed : MonoBehaviour
{

    //UI slider that has a 0-1 value range
    [SerializeField]
    private Slider slider;
    //speed
    [SerializeField]
    private float speed;
    //Knows what direction it has to move
    [SerializeField]
    private bool isforward;

    //kick off
    void Start()
    {
        slider.value = 0;
        speed = slider.value;
    }

    
    void Update()
    {
        //move according to the speed button
        if (slider.value != 0 && slider.value != 100)
        {
            if (isforward)
            {
                //if a trigger is pressed move the object forward while updating the speed UI
                speed = Mathf.Clamp(speed + Time.deltaTime * .25f, 0, 1);
                slider.value = speed;
            }
            else
            {
                //slow the object down to a stop while updating the speed UI
                speed = Mathf.Clamp(speed - Time.deltaTime * .25f, 0, 1);
                slider.value = speed;
            }
        }

     
            transform.Translate(Vector3.forward * speed);
        
    }
    //invoked when speed up and speed down button are pressed
    public void SpeedUp()
    {
        // Direction comes from comparing the slider with the current speed; equal values keep the
        // previous direction.
        float newspeed = slider.value;
        if (newspeed > speed)
        {
            isforward = true;
        }
        else if (newspeed < speed)
        {
            isforward = false;
        }
    }
}
