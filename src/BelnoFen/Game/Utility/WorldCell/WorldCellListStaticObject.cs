/*
 * Builds a cell's static objects from pooled instances when the cell loads, and hands them back to
 * the pool when it unloads. LoadPrefab fills child from listTemplate only while child is empty, so
 * a repeated load adds no duplicates. DestroyPrefab empties child, which lets the next load spawn
 * again.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace BelnoFen.Game.Utility.WorldCell
{
	public class WorldCellListStaticObject : WorldCell
	{
		[SerializeField]
		public List<WorldStaticObjectTemplate> listTemplate = new List<WorldStaticObjectTemplate>();

		private List<GameObject> child = new List<GameObject>();

		public override IEnumerator LoadPrefab()
		{
			if (child.Count == 0)
			{
				CreateContent();

				foreach (WorldStaticObjectTemplate template in listTemplate){
					GameObject newObj = PullObjects.Get(template.name);
					// A template the pool can't supply is skipped, so child can end up shorter
					// than listTemplate.
					if (newObj == null)
						continue;

					newObj.transform.position = template.position;
					newObj.transform.rotation = template.rotation;
					newObj.transform.localScale = template.scale;
					
					newObj.transform.parent = goContent.transform;
					newObj.SetActive(true);
					
					child.Add(newObj);
				}

				WorldEvents.UpdateWorldCell(transform, true);
			}
			yield return null;
		}

		public override void DestroyPrefab()
		{
			WorldEvents.UpdateWorldCell(transform, false);

			// Walking from the end means RemoveAt never shifts an entry that hasn't been returned
			// yet.
			for (int i = child.Count; i > 0; i--){
				PullObjects.Return(child[i-1]);
				child.RemoveAt(i-1);
			}
			child.Clear();

			base.DestroyPrefab();
		}
	}
}
