/*
 * Places pooled objects carrying a UniqueObject component from templates when the cell loads,
 * stamping each with its template's typeId and uniqueId. It unloads by hiding each one and
 * returning it to the pool. LoadPrefab works only while child is empty, so a repeated load adds
 * nothing. DestroyPrefab empties child, so the next load spawns again.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace BelnoFen.Game.Utility.WorldCell
{
	public class WorldCellListUniqueObject : WorldCell
	{
		[SerializeField]
		public List<WorldUniqueObjectTemplate> listTemplate = new List<WorldUniqueObjectTemplate>();

		private List<UniqueObject> child = new List<UniqueObject>(); 

		public override IEnumerator LoadPrefab()
		{
			if (child.Count == 0)
			{
				CreateContent();
				
				foreach (WorldUniqueObjectTemplate template in listTemplate)
				{
					GameObject newObj = PullObjects.Get(template.name);
					if (newObj == null)
						continue;
					
					newObj.transform.position = template.position;
					newObj.transform.rotation = template.rotation;
					newObj.transform.localScale = template.scale;
					
					newObj.transform.parent = goContent.transform;
					// Assumes every pooled object named by a template carries a UniqueObject
					// component, since the result is used unchecked.
					UniqueObject uniqueObject = newObj.GetComponent<UniqueObject>();
					uniqueObject.typeId = template.typeId;
					uniqueObject.uniqueId = template.uniqueId;
					// Show runs after both ids are set, and this replaces SetActive for these
					// objects.
					uniqueObject.Show();
					
					child.Add(uniqueObject);
				}

				WorldEvents.UpdateWorldCell(transform, true);
			}
			yield return null;
		}

		public override void DestroyPrefab()
		{
			WorldEvents.UpdateWorldCell(transform, false);

			for (int i = child.Count; i > 0; i--)
			{
				// Hide mirrors the Show from loading and runs before the object goes back to the
				// pool.
				child[i-1].Hide();
				
				PullObjects.Return(child[i-1].gameObject);
				child.RemoveAt(i-1);
			}
			child.Clear();
			
			base.DestroyPrefab();
		}
	}
}
