/*
 * Moves a lever object between two marker transforms and switches grabbing on or off. When the
 * lever is pulled down, it asks GameController to check the present lever.
 */
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

public class LeverController : MonoBehaviour
{
    public Transform positionDown;
    public Transform positionUp;

    public GameObject LevelGameObject;

    public XRGrabInteractable grabScript;

    bool canInteract = true;

    public void SetLeverPosition(bool isDown)
    {
        if (isDown)
        {
            // The marker's world position is copied, but its local rotation is used.
            LevelGameObject.transform.position = positionDown.position;
            LevelGameObject.transform.localRotation = positionDown.localRotation;
        }
        else
        {
            LevelGameObject.transform.position = positionUp.position;
            LevelGameObject.transform.localRotation = positionUp.localRotation;
        }

    }

    public void SetInteractionAbilityWithLever(bool _canInteract)
    {
        canInteract = _canInteract;
        grabScript.enabled = canInteract;
    }

    public void PulledLeverDown()
    {

        // GameController runs its check before grabbing is disabled, so each pull is reported once
        // until grabbing is re-enabled.
        GameController.instance.ActivatePresentLever();
        SetInteractionAbilityWithLever(false);
    }
}
