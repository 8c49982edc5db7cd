/*
 * Makes a part of the world load its content while the main camera is within loadDistance of it
 * and drop that content when the camera moves away. Update measures the distance each frame and
 * flips a private loaded flag, so LoadPrefab starts once per approach and DestroyPrefab runs once
 * per departure. Subclasses supply LoadPrefab and get the Content child under the cell from
 * CreateContent. The two template classes describe objects placed in a cell; the unique one adds a
 * type id and an instance id.
 */
using System;
using System.Collections;
using UnityEngine;

namespace BelnoFen.Game.Utility.WorldCell
{
    /// <summary>
    /// A part of the world that loads its objects when the main camera comes within loadDistance
    /// and unloads them when it moves away.
    /// </summary>
    public abstract class WorldCell : MonoBehaviour
    {
        public float loadDistance = 100f;
        public GameObject goContent;
        private bool loaded;

        private void Update()
        {
            var cam = Camera.main;
            // With no camera tagged MainCamera, nothing loads or unloads this frame and the loaded
            // flag keeps its value.
            if (cam == null)
            {
                return;
            }

            float distance = Vector3.Distance(cam.transform.position, this.transform.position);
            // The test is inclusive, so a camera at exactly loadDistance counts as near.
            if (distance <= this.loadDistance)
            {
                if (!this.loaded)
                {
                    // The flag is set before the coroutine starts, so a load that spans several
                    // frames is not started a second time.
                    this.loaded = true;
                    this.StartCoroutine(this.LoadPrefab());
                }
            }
            else if (this.loaded)
            {
                this.loaded = false;
                this.DestroyPrefab();
            }
        }

        /// <summary>
        /// Makes the "Content" child that holds the loaded objects.
        /// </summary>
        public void CreateContent()
        {
            if (this.goContent == null)
            {
                this.goContent = new GameObject("Content");
                this.goContent.transform.SetParent(this.transform, false);
            }
        }

        public abstract IEnumerator LoadPrefab();

        public virtual void DestroyPrefab()
        {
            if (this.goContent != null)
            {
                Destroy(this.goContent);
                // Clearing the field lets CreateContent build a fresh Content at once, even though
                // Unity destroys the old one only at the end of the frame.
                this.goContent = null;
            }
        }
    }

    [Serializable]
    public class WorldStaticObjectTemplate
    {
        public string name;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
    }

    [Serializable]
    public class WorldUniqueObjectTemplate : WorldStaticObjectTemplate
    {
        public int typeId;
        public int uniqueId;
    }
}
