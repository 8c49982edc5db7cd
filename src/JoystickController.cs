/*
 * Shows or hides the action button object on request.
 */
using UnityEngine;

public class JoystickController : MonoBehaviour
{
    public GameObject actionBtn;

    public void SetActionBtn(bool value)
    {
        this.actionBtn.SetActive(value);
    }
}
