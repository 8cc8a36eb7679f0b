using UnityEngine;

/// <summary>
/// Holds no behaviour. Pickups are recognised by their "Pickup" tag in Movement.
/// </summary>
public class Pickup : MonoBehaviour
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
