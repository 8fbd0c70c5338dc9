using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    // Start is called before the first frame update

    GameObject FinalDestination;
    void Start()
    {
        // Looked up once by name; an active parking_area1 must exist at Start.
        FinalDestination = GameObject.Find("parking_area1");
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(FinalDestination.transform);
    }
}
