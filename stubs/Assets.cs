// Stand-ins for the store assets the scripts use, with only the members they call.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }
}

namespace Invector
{
    public class vThirdPersonMotor : MonoBehaviour
    {
        public float timeScale = 1f;
    }
}

public class EasyTween : MonoBehaviour
{
    public void OpenCloseObjectAnimation()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
