/*
 * Turns an altar object on or off depending on whether its skill is still locked, and unlocks that
 * skill when the player activates it. Start calls Load, which keeps the altar usable only while
 * the skill is inactive. Map altars stay enabled and show a map message instead of unlocking a
 * skill.
 */
using UnityEngine;

public class AltarController : MonoBehaviour {

	public SkillsEnum skill;
	public ParticleSystem spiral;

	private void Start ()
	{
		this.Load();
	}

	public void Load()
	{
		if (this.skill != SkillsEnum.OpenMap)
		{
			// Passing the negated status means an already unlocked skill leaves the altar disabled
			// after a reload.
			this.SetActive(!MyPlayer.instance.skills.GetSkillActive(skill));
		}
	}

	public void ActivateButton()
	{
		WorldEvents.ShowRateUs();

		if (this.skill == SkillsEnum.OpenMap)
		{
			WorldEvents.SystemMsg(Localization.GetText("#MapPartOpen"));
		}
		else
		{
			MyPlayer.instance.skills.SetSkillActive(this.skill, true);
			WorldEvents.SystemMsg(Localization.GetText("#NewSkillUnlock"));
			MyPlayer.instance.quests.AddProgress(QuestsType.ALTAR, 0, 1);
		}
		// Raised for both branches, so map altars also report their skill value.
		WorldEvents.NewSkill(this.skill);

		this.spiral.Stop();
		this.SetActive(false);
	}

	private void SetActive(bool value)
	{
		// Trigger colliders are the only ones toggled, so solid colliders keep blocking the player
		// while the altar is off.
		var _colliders = this.GetComponents<Collider>();
		foreach (var _col in _colliders)
		{
			if (_col.isTrigger)	_col.enabled = value;
		}

		_colliders = this.GetComponentsInChildren<Collider>();
		foreach (var _col in _colliders)
		{
			if (_col.isTrigger)	_col.enabled = value;
		}
		if (value)	this.spiral.Play();
		else		this.spiral.Stop();
		this.enabled = value;
	}
}
