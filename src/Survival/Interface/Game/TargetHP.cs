/*
 * Shows the name and hit-point bar of the last attacked object for three seconds after each
 * EventAttackObject. Start subscribes to the event and hides the panel. OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Survival
{
	namespace Interface
	{
		namespace Game
		{
			public class TargetHP : MonoBehaviour 
			{
				private const float SHOW_TIME = 3f;
				public Slider sliderHP;
				public Text textName;

				private void Show()
				{
					// Cancelling the pending Hide makes every new hit restart the three-second
					// window.
					this.CancelInvoke();
					this.gameObject.SetActive(true);
				}
				private void Hide()
				{
					this.gameObject.SetActive(false);
				}

				private void Start()
				{
                    Events.instance.AddListener<EventAttackObject>(ActionAttackObject);

					this.Hide();
				}
				private void OnDestroy()
				{
					Events.instance.RemoveListener<EventAttackObject>(ActionAttackObject);
				}

				private void ActionAttackObject(EventAttackObject res)
				{
					this.Show();
					this.SetText(res.name);
					this.SetSlider(res.curValue, res.maxValue);

					this.Invoke("Hide",SHOW_TIME);
				}
				private void SetSlider(float curValue, float maxValue)
				{
					// Shows health as a fraction, e.g. 30 of 120 hp gives 0.25.
					this.sliderHP.value = curValue / maxValue;
				}
				private void SetText(string text)
				{
					this.textName.text = text;
				}
			}
		}
	}
}
