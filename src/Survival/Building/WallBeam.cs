/*
 * Decides how a wall beam shows by casting rays right, left and back. A ray that touches another
 * beam hides this one, turns off its collider and re-runs the other beam's update. Otherwise, a
 * wall on only the right or only the left shows the angle piece turned to that side, any other hit
 * shows the straight beam, and no hit shows nothing.
 */
using UnityEngine;

namespace Survival.Building
{
    public class WallBeam : MonoBehaviour
    {
        public GameObject goAngle;
        public GameObject goBeam;
        private WallBeam collBeam;

        private BoxCollider BC;

        private int rightResult;
        private int leftResult;
        private int backResult;

        /// <summary>
        /// This is the ray length. The back ray starts a third of it ahead and runs one and a half
        /// times it. With 10, it starts about 3.33 forward, reaches 15 and ends about 11.67 behind.
        /// </summary>
        private float dist = 10;

        private void Awake()
        {
            BC = GetComponent<BoxCollider>();
        }

        public void UpdateBeam()
        {
            Vector3 origin = transform.position;
            collBeam = null;
            rightResult = ChechRay(origin, transform.right, dist, Color.green);
            leftResult = ChechRay(origin, -transform.right, dist, Color.red);
            backResult = ChechRay(origin + transform.forward * dist / 3, -transform.forward, dist * 1.5f, Color.white);

            // Both pieces are hidden first, so each case below only needs to turn one piece on.
            SetActiveBeam(0);

            if (rightResult == 2 || leftResult == 2 || backResult == 2)
            {
                SetActiveBeam(0);
                BC.enabled = false;
                // collBeam was set by the ray that returned 2. This box collider is already
                // disabled, so the neighbour's own rays won't hit it while it recomputes.
                collBeam.UpdateBeam();
                return;
            }

            if (rightResult != 0 || leftResult != 0 || backResult != 0)
            {
                if (rightResult == 1 && leftResult == 0 && backResult == 0)
                {
                    SetActiveBeam(2);
                    goAngle.transform.localRotation = Quaternion.Euler(0, 0, 0);
                }
                else if (rightResult == 0 && leftResult == 1 && backResult == 0)
                {
                    SetActiveBeam(2);
                    // A wall on the left only turns the angle piece -90 degrees about Y, while a
                    // wall on the right only uses zero.
                    goAngle.transform.localRotation = Quaternion.Euler(0, -90, 0);
                }
                else
                    SetActiveBeam(1);
            }

            if (goBeam.activeSelf || goAngle.activeSelf)
            {
                BC.enabled = true;
            }
            else
            {
                BC.enabled = false;
            }
        }

        //функция выбора а какой лучь поставить
        private void SetActiveBeam(int i)
        {
            switch (i)
            {
                case 0:
                    goBeam.SetActive(false);
                    goAngle.SetActive(false);
                    break;
                case 1:
                    goBeam.SetActive(true);
                    goAngle.SetActive(false);
                    break;
                case 2:
                    goBeam.SetActive(false);
                    if (goAngle)
                    {
                        goAngle.SetActive(true);
                    }
                    else
                    {
                        goBeam.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns 1 if the ray hits a House-tagged collider whose name contains Wall. Returns 2 at
        /// the first beam-tagged collider other than this object, storing its WallBeam and
        /// stopping. Since the scan breaks on a beam, a beam in range beats any wall.
        /// </summary>
        private int ChechRay(Vector3 Orig, Vector3 Direct, float dis, Color color)
        {
            Ray r = new Ray(Orig, Direct);
            int res = 0;
            RaycastHit[] hits = Physics.RaycastAll(r, dis);

            foreach (RaycastHit h in hits)
            {
                if (h.collider.tag.CompareTo("House") == 0)
                {
                    if (h.collider.name.Contains("Wall"))
                    {
                        res = 1;
                    }
                }
                else if (h.collider.tag.Contains("HouseWallBean") && !h.collider.gameObject.Equals(gameObject))
                {
                    collBeam = h.collider.gameObject.GetComponent<WallBeam>();
                    res = 2;
                    break;
                }
            }
            return res;
        }
    }
}
