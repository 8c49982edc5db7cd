using UnityEngine;

/// <summary>
/// Pooled projectile that moves forward each frame and hits what its sphere cast meets first,
/// unless that is the Player.
/// </summary>
public class Bullet : MonoBehaviour 
{
	public int itemId;					// id выстреленного предмета
	public float power;					// повреждения пули
	private RaycastHit hit;				// хит пули куда она ударилась
	
	public bool isMove;					// пуля летит?
	public float speed = 10f;			// скорость полетачасть
	private float timer = 10f;			// запускаем таймер жизни пули
	
	private void OnEnable()
	{
		// Resets lifetime whenever the pool reuses the object.
		this.timer = 10f;
	}

	private void Disable()
	{
		PullObjects.Return(this.gameObject, false);
		this.isMove = false;
		this.gameObject.SetActive(false);
	}

	public void StartMove(Transform origin, int itemId)
	{
		this.isMove = true;
		this.itemId = itemId;
		this.power = MyPlayer.instance.stats.GetStatValue(StatEnum.ATTACK); 
		this.transform.position = origin.position;
		// Flies along the camera's view, not the spawn point's facing.
		this.transform.rotation = Camera.main.transform.rotation;
		this.gameObject.SetActive(true);
	}
	
	private void Update () 
	{
		if (!this.isMove)	return;

		this.timer -= Time.deltaTime;
		if (this.timer <= 0f)
		{
			this.Disable();
			return;
		}

		// try to hit something
		// метод попытки попадания в объект
		this.transform.Translate(transform.forward * Time.deltaTime * this.speed , Space.World);
		// Sphere of radius 1 looking two frames of travel ahead, so fast bullets do not pass
		// through thin colliders.
		if(Physics.SphereCast(this.transform.position, 1f, this.transform.forward, out this.hit, Time.deltaTime * this.speed * 2f))
		{
			if(this.hit.transform.CompareTag("Player"))
			{
				// Hits on the player are ignored and the bullet keeps flying.
				return;
			}
			Debug.Log("popali: " + this.hit.transform.name );
			MyPlayer.instance.Attack(this.hit.transform, (int)this.power, this.itemId);	

			this.Disable();
		}
	}
}
