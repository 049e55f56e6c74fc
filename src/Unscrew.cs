using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

public enum TimeStamp
{
    past,
    present,
    future,
    Default
}


/// <summary>
/// A bulb that lights only when it is both screwed in and allowed to shine. The light is child 0 of
/// the touching screwdriver.
/// </summary>
public class Unscrew : MonoBehaviour
{
    public float numberOfTours;

    bool isTouching;
    float lastYRotation;
    float rotationSinceTouch;

    GameObject touchedScrewdriver;

    public bool isScrewed;

    bool _canShine;


    public void canShine()
    {
        _canShine = true;

        // Permission is stored even while unscrewed, so screwing in later still lights the bulb.
        if (isScrewed)
            Shine();
    }

    public void cantShine()
    {
        _canShine = false;

        if (isScrewed)
            TurnOff();
    }

    void Shine()
    {
        if (touchedScrewdriver)
            touchedScrewdriver.transform.GetChild(0).GetComponent<Light>().enabled = true;
    }
    void TurnOff()
    {
        if (touchedScrewdriver)
            touchedScrewdriver.transform.GetChild(0).GetComponent<Light>().enabled = false;
    }

    void Start()
    {
        // The bulb starts 0.01 units lower per tour. For example, 3 tours lowers it by 0.03.
        transform.position = new Vector3(transform.position.x, transform.position.y - numberOfTours * 0.01f, transform.position.z);
        TurnOff();
    }

    // Update is called once per frame
    void Update()
    {
        if (isTouching)
        {
            // Measured in degrees from the touch: each frame's turn about y is added, so whole tours
            // count.
            float yRotation = touchedScrewdriver.transform.eulerAngles.y;
            rotationSinceTouch += Mathf.DeltaAngle(lastYRotation, yRotation);
            lastYRotation = yRotation;
            Debug.Log("the rotation offset" + rotationSinceTouch);
            if (rotationSinceTouch != 0) //verificamos si hubo rotación
            {
                // For example, 2 tours gives 720. Turning by all the tours the negative way marks the
                // bulb as screwed in.
                float toursInDegrees = numberOfTours * 360;
                float screwingProgress = rotationSinceTouch / toursInDegrees; // que tanto se enrosco (positivo para atrás)
                Debug.Log("the screwing progress" + screwingProgress);
                if (screwingProgress <= -1f) //verificamos que se enroscaron todas las vueltas
                {
                    DoneScrewing();
                }
            }
        }
    }

    public void DoneScrewing()
    {
        isScrewed = true;

        if (_canShine)
        {
            Shine();
            // Removing the grab component leaves the lit screwdriver fixed in place.
            Destroy(touchedScrewdriver.GetComponent<XRGrabInteractable>());

        }
        else
            TurnOff();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Screwdriver>())
        {
            isTouching = true;

            // The collider belongs to a child. Its parent is the object that carries the light.
            touchedScrewdriver = other.transform.parent.gameObject;
            lastYRotation = touchedScrewdriver.transform.eulerAngles.y;
            rotationSinceTouch = 0;

            Debug.Log("touched lamp" + touchedScrewdriver.name);
            Debug.Log("Rotation on touch = " + lastYRotation);
            Debug.Log("touching");
        }


    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Screwdriver>())
            isTouching = false;
    }
}
