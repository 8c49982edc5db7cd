/*
 * Plays a random clip from whichever sound set matches the NPC action. Sets left unassigned stay
 * silent.
 */
using UnityEngine;

public class NPCSound : MonoBehaviour 
{
	public MySound attack;
	public MySound stand;
	public MySound death;
	public MySound findTarget;

	public void Attack()
	{
		if ( this.attack != null ) this.attack.playRandom();
	}

	public void Stand()
	{
		if ( this.stand != null ) this.stand.playRandom();
	}

	public void Death()
	{
		if ( this.death != null ) this.death.playRandom();
	}

	public void FindTarget()
	{
		if ( this.findTarget != null ) this.findTarget.playRandom();
	}

}
