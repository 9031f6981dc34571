// Stand-in for the Standard Assets on-screen joystick (UnityStandardAssets.CrossPlatformInput):
// only ResetJoy, which puts the stick back to the centre.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joystick : MonoBehaviour
    {
        public Vector3 stick;

        public void ResetJoy()
        {
            stick = Vector3.zero;
        }
    }
}
