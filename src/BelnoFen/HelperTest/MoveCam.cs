/*
 * Drives a free-flying camera from keyboard and mouse input. Every frame, Update first moves the
 * object along its own axes, then rotates it while a mouse button is held. Rotation depends on
 * vMouseClick, the last mouse position sampled during a drag, which the press frame resets.
 */
using UnityEngine;

namespace BelnoFen.HelperTest
{
    public class MoveCam : MonoBehaviour {

        /// <summary>
        /// The last sampled mouse position. It is reset on the press frame, so a drag never jumps
        /// from an old position.
        /// </summary>
        Vector3 vMouseClick;
        float speedMove = 40;
        float speedRotation = 20;
        /// <summary>
        /// Unity mouse button index 1 is the secondary (usually right) button.
        /// </summary>
        int btnNum = 1;

        void Update()
        {
            Move();
            Rotation();
        }
        /// <summary>
        /// перемещение камеры относительно её осей
        /// </summary>
        void Move()
        {
            // Speed is scaled by frame time. Holding Shift multiplies it by 5, so 40 becomes 200
            // units per second.
            float speed = speedMove * Time.deltaTime;
            if (Input.GetKey(KeyCode.LeftShift))
                speed *= 5;

            // Each key pair is checked separately, so diagonal moves combine. When both keys of a
            // pair are held, the first key wins.
            if (Input.GetKey(KeyCode.W))
                transform.position += transform.forward * speed;
            else if (Input.GetKey(KeyCode.S))
                transform.position -= transform.forward * speed;

            if (Input.GetKey(KeyCode.E))
                transform.position += transform.up * speed;
            else if (Input.GetKey(KeyCode.Q))
                transform.position -= transform.up * speed;

            if (Input.GetKey(KeyCode.A))
                transform.position -= transform.right * speed;
            else if (Input.GetKey(KeyCode.D))
                transform.position += transform.right * speed;
        }
        /// <summary>
        /// вращение камеры относительно её осей
        /// </summary>
        void Rotation() {
            // The press frame only records the position, so the first rotation delta starts from
            // zero.
            if (Input.GetMouseButtonDown(btnNum))
            {
                vMouseClick = Input.mousePosition;
            }
            else if (Input.GetMouseButton(btnNum))
            {
                Vector3 deltaXY = Input.mousePosition - vMouseClick;
                // Storing the current position makes the next frame's delta incremental rather
                // than measured from the press.
                vMouseClick = Input.mousePosition;

                float speed = speedRotation * Time.deltaTime;
                Vector3 newRotate = transform.rotation.eulerAngles;
                // Vertical drag changes pitch and horizontal drag changes yaw. For example, a 10
                // px drag to the right at deltaTime 0.02 gives 10 × 0.4 = +4° yaw.
                newRotate.x -= deltaXY.y * speed;
                newRotate.y += deltaXY.x * speed;
                // Roll is forced to zero to keep the horizon level.
                newRotate.z = 0;
                transform.rotation = Quaternion.Euler(newRotate);
            }
        }
    }
}
