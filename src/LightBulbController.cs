/*
 * Declares public Shine and TurnOff methods whose bodies contain no statements.
 */
using UnityEngine;

public class LightBulbController : MonoBehaviour
{
    public void Shine()
    {
    }
    public void TurnOff()
    {
    }
}
