using UnityEngine;

/// <summary>
/// Empty component; it adds no behaviour to the object it sits on.
/// </summary>
public class AsteroidParts : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
