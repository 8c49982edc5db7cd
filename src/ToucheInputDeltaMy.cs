/*
 * Turns one dragging finger into a per-frame look delta. Init must run first, because it sets the
 * sensitivity, the aspect ratio and the zones where touches are ignored. GetTouchDelta either
 * follows the finger it locked onto or, when none is held, picks up a newly begun touch outside
 * those zones.
 */
using UnityEngine;
using System;


[Serializable]
public class ToucheInputDeltaMy{

	public float relativeMouseSencity = 200f;
	public RectTransform canvas;
	
	private bool isTouch;
	private int touchId;
	
	private float heightToWidth = 1f;
	
	private float mouseSensity;
	private Vector2 lastPosition;

    private Rect[] noToucheZones;
	
	public void Init()
	{
        this.heightToWidth = (float)Screen.height / Screen.width;
		// With the default of 200 and a canvas 1000 wide, each screen pixel of drag gives 0.2.
		this.mouseSensity = this.relativeMouseSencity / this.canvas.sizeDelta.x;

        // Screen origin is bottom-left, so on 1920x1080 a touch starting inside 672x810 from that
        // corner isn't captured.
        this.noToucheZones = new Rect[]{
		    new Rect(0, 0, 0.35f* Screen.width, 0.75f * Screen.height)
        };
	}

	public Vector2 GetTouchDelta()
	{
		float x = 0f;
		float y = 0f;
		if (isTouch)
		{
			// Cleared first, so the finger is released unless it is found still down.
			isTouch = false;
			// draging
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.touches[i].fingerId == touchId)
				{
					// track only this touch
					if (Input.touches[i].phase != TouchPhase.Ended)
					{
						isTouch = true;
						Vector2 changes = Input.touches[i].position - lastPosition;
						lastPosition = Input.touches[i].position;
						changes *= mouseSensity;
						x = changes.x;
						// Vertical change is scaled by the height-to-width ratio as well.
						y = changes.y * heightToWidth;
					}
					break;
				}
			}
		}
		else if (Input.touchCount > 0)
		{
			// catch new touch
			for (int i = 0; i < Input.touches.Length; i++)
			{
				if (Input.touches[i].phase == TouchPhase.Began)
				{
                    bool valid = true;
					foreach(Rect r in noToucheZones) if (r.Contains(Input.touches[i].position)) {
						valid = false;
						break;
					}

					if (valid)
					{
						isTouch = true;
						touchId = Input.touches[i].fingerId;
						lastPosition = Input.touches[i].position;
						break;
					}
				}
			}
		}

		// The frame a touch is captured returns zero, since lastPosition has only just been set.
		return new Vector2(x, y);
	}
}
