/*
 * Flies the object forward, steers it with horizontal input, quits on Escape, and adds a point per
 * trigger contact.
 */
using UnityEngine;

public class CruiseMissile : MonoBehaviour
{
    public float movementSpeed = 15.0f;
    public float rotationSpeed = 250.0f;
    void Update()
    {
        float rotationAxis = Input.GetAxis("Horizontal");
        transform.position += transform.forward * Time.deltaTime * movementSpeed;
        // The negated input pitches the object around its local x axis, and deltaTime keeps the
        // turn rate independent of frame rate.
        transform.Rotate(-rotationAxis * rotationSpeed * Time.deltaTime, 0, 0);
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }
    void OnTriggerEnter(Collider other){
              Score.score++;
    }

}
