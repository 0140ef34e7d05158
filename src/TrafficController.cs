/*
 * Spawns copies of the Traffic object near TrafficPoint on a timer, offset on x and z, and on y
 * only when isyoffset is set.
 */
using UnityEngine;

public class TrafficController : MonoBehaviour
{
    [SerializeField]
    private GameObject Traffic;
    [SerializeField]
    private GameObject TrafficPoint;
    [SerializeField]
    private float TrafficPointxoffset;
    [SerializeField]
    private float TrafficPointzoffset;
    [SerializeField]
    private float TrafficPointyoffset;
    [SerializeField]
    private bool isyoffset;
    //Kick off repeated traffic spawning
    void Start()
    {
        // The first spawn comes 5 seconds after Start, then one every 25 seconds; Repeat is looked
        // up by name, so renaming it stops spawning.
        InvokeRepeating("Repeat", 5, 25);
    }
    //Repeat traffic instaiatiation
    private void Repeat()
    {
        if (isyoffset)
        {
            Instantiate(Traffic, new Vector3(TrafficPoint.transform.position.x + TrafficPointxoffset, TrafficPoint.transform.position.y + TrafficPointyoffset, TrafficPoint.transform.position.z + TrafficPointzoffset), Quaternion.identity);
        }
        else
        {
            // With isyoffset off, TrafficPointyoffset is ignored; in both branches the copy gets
            // identity rotation rather than TrafficPoint's.
            Instantiate(Traffic, new Vector3(TrafficPoint.transform.position.x + TrafficPointxoffset, TrafficPoint.transform.position.y, TrafficPoint.transform.position.z + TrafficPointzoffset), Quaternion.identity);
        }
    }
}
