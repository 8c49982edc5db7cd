/*
 * Drives a door's animator according to the side it was opened from. OpenDoor plays the In or Out
 * opening state and marks the door open at once. CloseDoor plays the matching closing state, then
 * waits the CloseDoorIn clip length before clearing the side and the open flag. InWhatWay must be
 * set before either call, and any value other than In selects the Out states.
 */
using System.Collections;
using UnityEngine;

namespace Survival.Building
{
    public class OpenDoorScript : MonoBehaviour
    {
        private Animator DoorAnimator;
        public AnimationClip OpenDoorIn;
        public AnimationClip OpenDoorOut;
        public AnimationClip CloseDoorIn;
        public AnimationClip CloseDoorOut;
        public bool DoorOpen = false;

        public string InWhatWay = string.Empty;

        public void Start()
        {
            DoorAnimator = GetComponent<Animator>();
        }

        public void OpenDoor()
        {
            if (InWhatWay.CompareTo("In") == 0)
            {
                if (DoorAnimator != null)
                {
                    DoorAnimator.Play("OpenDoorIn");
                }
            }
            else
            {
                if (DoorAnimator != null)
                {
                    DoorAnimator.Play("OpenDoorOut");
                }
            }

            DoorOpen = true;
        }

        public void CloseDoor()
        {
            if (InWhatWay.CompareTo("In") == 0)
            {
                if (DoorAnimator != null)
                {
                    DoorAnimator.Play("CloseDoorIn");
                }
            }
            else
            {
                if (DoorAnimator != null)
                {
                    DoorAnimator.Play("CloseDoorOut");
                }
            }

            // DoorOpen stays true until this coroutine finishes, so the trigger zones can't reopen
            // the door while its closing animation runs.
            StartCoroutine(TimeCloseDoor());
        }

        private IEnumerator TimeOpenDoor()
        {
            yield return new WaitForSeconds(OpenDoorIn.length);
            DoorOpen = true;
        }

        /// <summary>
        /// The wait uses the CloseDoorIn clip length for both sides.
        /// </summary>
        private IEnumerator TimeCloseDoor()
        {
            yield return new WaitForSeconds(CloseDoorIn.length);
            InWhatWay = string.Empty;
            DoorOpen = false;
        }
    }
}
