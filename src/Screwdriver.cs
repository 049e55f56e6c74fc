using UnityEngine;

/// <summary>
/// A marker component. Unscrew detects a screwdriver by finding it.
/// </summary>
public class Screwdriver : MonoBehaviour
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
