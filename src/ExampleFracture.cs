using UnityEngine;

public class ExampleFracture : MonoBehaviour
{

    //asteroid game objects
    public GameObject[] asteroids;
    
    public GameObject chonker;

    //counter to go through the asteroids array in order when spacebar is hit
    private int counter;

    void Update()
    {
        //if spacebar is hit - fracture an object
        if(Input.GetKeyDown(KeyCode.Space) && counter < asteroids.Length)
        {
            // Each space press fractures the next asteroid in array order; the counter check stops
            // indexing past the end.
            asteroids[counter].GetComponent<Fracture>().FractureObject();
            counter++;
        }
        if(Input.GetKey(KeyCode.I)){
            // Only activates; nothing here ever deactivates it again.
            chonker.gameObject.SetActive(true);
        }
    }
}
