/*
 * When a collider tagged "LeverDetector" enters this trigger, it tells the linked lever it was
 * pulled down.
 */
using UnityEngine;

public class LevelDetection : MonoBehaviour
{
    public LeverController leverController;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "LeverDetector")
        {
            leverController.PulledLeverDown();
        }
    }
}
