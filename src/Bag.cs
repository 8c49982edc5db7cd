/*
 * Keeps the bag's cell count and the price of the next extra cell.
 */
using UnityEngine;

public class Bag 
{
	private const int MIN_SIZE = 25;
	private const int COST = 100;
	
	public int size = MIN_SIZE;

	public int cost
	{
		get
		{
			var c = (this.size - MIN_SIZE) * COST;
			// Example: 25 cells gives 0 and falls back to 50, and 27 cells gives 200.
			return c > 0 ? c : 50;
		}
	}

	public void AddNewCell()
	{
		this.size ++;
	}
}
