// Stand-in for Unity's XR Interaction Toolkit: the interactable components that the scripts
// enable, disable and look for. No device or hand drives them here; the example does.
namespace UnityEngine.XR.Interaction.Toolkit
{
    public class XRBaseInteractable : MonoBehaviour
    {
    }

    public class XRGrabInteractable : XRBaseInteractable
    {
    }
}
