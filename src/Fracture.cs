using UnityEngine;

public class Fracture : MonoBehaviour
{

    //tooltip appears when you hover over this in the Unity Editor!
    [Tooltip("\"Fractured\" is the object that this will break into")]

    //object that will replace this when this is fractured
    public GameObject fractured;

    /// <summary>
    /// Spawns the fractured replacement at this transform's pose, then destroys this object at the
    /// end of the frame.
    /// </summary>
    public void FractureObject()
    {   
        //replace with fractured version
        Instantiate(fractured, transform.position, transform.rotation);
        Destroy(gameObject);
        
    }
}
