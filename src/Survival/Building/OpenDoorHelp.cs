/*
 * Acts as a trigger zone on one side of a door. When a non-trigger collider enters while the door
 * is closed, it records the side and opens the door. The side is In for an object named OpenDoorIn
 * and Out otherwise. Leaving the zone of the side the door opened from closes it.
 */
using UnityEngine;

namespace Survival.Building
{
    public class OpenDoorHelp : MonoBehaviour
    {
        public OpenDoorScript ODS;

        private void OnTriggerEnter(Collider c)
        {
            // Trigger colliders are ignored, so other zones don't operate the door.
            if (!c.isTrigger && !ODS.DoorOpen)
            {
                if (name.CompareTo("OpenDoorIn") == 0)
                {
                    ODS.InWhatWay = "In";
                }
                else
                {
                    ODS.InWhatWay = "Out";
                }

                ODS.OpenDoor();
            }
        }

        private void OnTriggerExit(Collider c)
        {
            if (!c.isTrigger && ODS.DoorOpen)
            {
                if (ODS.InWhatWay.CompareTo("In") == 0 && name.CompareTo("OpenDoorIn") == 0)
                {
                    ODS.CloseDoor();
                }

                if (ODS.InWhatWay.CompareTo("Out") == 0 && name.CompareTo("OpenDoorOut") == 0)
                {
                    ODS.CloseDoor();
                }
            }
        }
    }
}
