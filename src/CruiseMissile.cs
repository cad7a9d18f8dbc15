using UnityEngine;

/// <summary>
/// Flies forward constantly; horizontal input only turns it about the local X axis.
/// </summary>
public class CruiseMissile : MonoBehaviour
{
    public float movementSpeed = 15.0f;
    public float rotationSpeed = 5.0f;
    void Update()
    {
        float rotationAxis = Input.GetAxis("Horizontal");
        transform.position += transform.forward * Time.deltaTime * movementSpeed;
        // Rotation is per frame, not scaled by deltaTime, so turn rate depends on frame rate.
        transform.Rotate(-rotationAxis * rotationSpeed, 0, 0);
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }
    void OnTriggerEnter(Collider other){
              // Any trigger contact adds a point, whatever the other collider is.
              Score.score++;
    }

}
