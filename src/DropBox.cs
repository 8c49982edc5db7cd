/*
 * Serializable record of one dropped container: its id, world position and item list.
 */
using System.Collections.Generic;

[System.Serializable]
public class DropBox
{
    public int id;
    public SerializableVector3 position;
    public List<SavePlayerItems> items = new List<SavePlayerItems>();
}
