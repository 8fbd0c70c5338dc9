using UnityEngine;

public class SetCameraPosition : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the main camera across the ground; height stays pinned at -1.25.
        this.transform.position = new Vector3(Camera.main.transform.position.x, -1.25f, Camera.main.transform.position.z);
        this.transform.rotation = Camera.main.transform.rotation;
    }
}
