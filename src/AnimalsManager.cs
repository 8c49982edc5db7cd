/*
 * Tracks hit points for animals under attack and schedules their respawn after they are killed.
 * GetAnimal creates attack state on the first hit. Attack then lowers the hp and reports whether
 * the animal died. The caller then calls Remove, which moves the id into the despawn list, and
 * CheckSpawn later raises the spawn event once that time has passed. Get/SetDespawed expose the
 * despawn list for saving and loading.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimalsManager 
{
	private List<ResourceDespawed> despawnResource = new List<ResourceDespawed>();
	private Dictionary<int, AttackAnimal> attackedAnimals = new Dictionary<int,AttackAnimal>();
	
	public AttackAnimal GetAnimal(int objectUniqueId, int templateId)
	{
		// A known id returns the same object, so damage and collected drops build up across hits.
		if (this.attackedAnimals.ContainsKey(objectUniqueId))
		{
			return this.attackedAnimals[objectUniqueId];
		}
		else if(this.isNotDespawned(objectUniqueId))
		{
			var newAnimal = new AttackAnimal();
			newAnimal.template = ParseObjects.instance.npcs.GetTemplateById(templateId);
			newAnimal.hp = newAnimal.template.stats.max_hp;
			this.attackedAnimals.Add(objectUniqueId, newAnimal);
			return newAnimal;
		}
		// Null means the animal is waiting to respawn; Attack treats null as no hit.
		return null;	
	}

	public bool isNotDespawned(int objectUniqueId)
	{
		return this.despawnResource.Find(r => r.id == objectUniqueId) == null;
	}

	
	public bool Attack(AttackAnimal animal, int damage, int itemId = 0)
	{
		if (animal == null)	return false;

		if (itemId != 0)
		{
			// Each hit made with an item adds one unit of that item to the animal's pending drops.
			animal.additem.Add(new ResourceAddItem(itemId, 1));
		}
		animal.hp -= damage;

		WorldEvents.AttackObject(Localization.GetText("#" + animal.template.name), animal.hp, animal.template.stats.max_hp);

		// Returns true once hp reaches zero or below, e.g. 5 hp minus 7 damage gives -2 and counts
		// as a kill.
		if (animal.hp > 0)	return false;
		return true;
	}

	public void Remove(int objectUniqueId)
	{
		// The id must be in attackedAnimals, so Remove only works after GetAnimal has created the
		// entry.
		var animal = this.attackedAnimals[objectUniqueId];
		this.EventAnimalDespawn(objectUniqueId);
		this.attackedAnimals.Remove(objectUniqueId);
		// Respawn time is absolute, e.g. player time 1000 plus respawn_time 60 gives 1060.
		this.despawnResource.Add( new ResourceDespawed(objectUniqueId, MyPlayer.instance.time + animal.template.properties.respawn_time ));
	}

	public List<ResourceAddItem> AddItem(AttackAnimal animal)
	{
		// Returns the live list built up by Attack, not a copy.
		return animal.additem;
	}
	public List<ResourceAddItem> AddItem(NPCTemplate template)
	{
		var additem = new List<ResourceAddItem>();
		foreach (var drop in template.drop_item)
		{
			additem.Add(new ResourceAddItem(drop.id, drop.amount));
		}
		return additem;
	}

	private void EventAnimalDespawn(int objectUniqueId)	
	{
		Events.instance.Raise(new EventAnimalDespawn(objectUniqueId));
	}

	// проверяем пора ли респавнить животное
	public void CheckSpawn(long time)
	{
		// Going backwards keeps RemoveAt from skipping the entry that shifts into the freed index.
		for (int i = this.despawnResource.Count - 1; i >= 0; i--)
		{
			if (this.despawnResource[i].time <= time)
			{
				this.EventAnimalSpawn(this.despawnResource[i].id);
				this.despawnResource.RemoveAt(i);
			}
		}
	}

	private void EventAnimalSpawn(int objectUniqueId)	 	
	{
		Events.instance.Raise(new EventAnimalSpawn(objectUniqueId));
	}

	// сохранение и загрузка
	public List<ResourceDespawed> GetDespawed()	 				{	return this.despawnResource;	}
	/// <summary>
	/// The passed list replaces the current one as the same reference, so the caller keeps sharing
	/// it.
	/// </summary>
	public void SetDespawed(List<ResourceDespawed> despawed)	{	this.despawnResource = despawed;}
}

public class AttackAnimal
{
	public int hp;
	public NPCTemplate template;
	public List<ResourceAddItem> additem = new List<ResourceAddItem>();
}
