using UnityEngine;

public class Stationtext : MonoBehaviour
{
    [SerializeField]
    //how long the text should be displayed before it is disabled
    private float enabletime;

    void Start()
    {       
    }

    //invoke disableobj after enabletime is up
    private void OnEnable()
    {
        // Runs on every enable, so the text hides itself again each time it is reactivated.
        Invoke("Disableobj", enabletime);
    }

    //dsiable the text object
    private void Disableobj()
    {
        gameObject.SetActive(false);
    }
    void Update()
    {     
    }
}
