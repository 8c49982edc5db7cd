/*
 * Stores gold, gems and the no-ads flag in PlayerPrefs and saves after every write. Each getter
 * writes a default value on its first read.
 */
using UnityEngine;

public class Balance 
{
	public float golds
	{
		get
		{
			if (!PlayerPrefs.HasKey("BalanceGold"))
			{
				PlayerPrefs.SetFloat ("BalanceGold", 0f);
				PlayerPrefs.Save ();
			}

			return  PlayerPrefs.GetFloat("BalanceGold");	
		}
		set
		{
			// Reads the old value before the write. Gaining gold makes this negative, e.g. 100 to
			// 110 gives -10. The int cast drops any fraction.
			int difference = (int)(this.golds - value);
			PlayerPrefs.SetFloat("BalanceGold", value); 
			PlayerPrefs.Save();
			WorldEvents.UpdateBalance(difference);
		}
	}

	public float gems
	{
		get
		{
			if(!PlayerPrefs.HasKey("BalanceGems"))
			{
				PlayerPrefs.SetFloat ("BalanceGems", 0f);
				PlayerPrefs.Save ();
			}
			return  PlayerPrefs.GetFloat("BalanceGems");	
		}
		set
		{
			PlayerPrefs.SetFloat("BalanceGems", value); 
			PlayerPrefs.Save();
		}
	}
	public bool noAds
	{
		get
		{
			if(!PlayerPrefs.HasKey("BalanceNoAds"))
			{
				PlayerPrefs.SetInt ("BalanceNoAds", 0);
				PlayerPrefs.Save ();
			}

			return PlayerPrefs.GetInt("BalanceNoAds") == 1;
		}
		set
		{
			PlayerPrefs.SetInt("BalanceNoAds", value ? 1 : 0); 
			PlayerPrefs.Save();
		}
	}

	public void AddCoinInterstitial()
	{
		// Goes through the golds setter, so the value is saved and UpdateBalance fires.
		this.golds += 10f;
	}
}
