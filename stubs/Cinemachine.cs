// Stand-in for the Cinemachine package: the virtual camera puts the main camera on what it follows.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;

        void LateUpdate()
        {
            Camera main = Camera.main;
            if (Follow != null && main != null)
            {
                main.transform.position = new Vector3(Follow.position.x, Follow.position.y, main.transform.position.z);
            }
        }
    }
}
