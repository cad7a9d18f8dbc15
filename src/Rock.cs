/*
 * On any trigger contact, fractures the asteroid object it references rather than itself, then
 * destroys itself.
 */
using UnityEngine;

public class Rock : MonoBehaviour
{   
    public float movmentSpeed = 10;
    public GameObject asteroid;
    private Rigidbody rb;

    void Start(){
         rb = this.GetComponent<Rigidbody>();
    }
    void OnTriggerEnter (Collider other){
        asteroid.GetComponent<Fracture>().FractureObject();
        Destroy(gameObject);
        
    }
}
