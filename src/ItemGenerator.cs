/*
 * Base for generators that parent GameObjects under themselves, name them with a running ID and
 * register them in one static list shared by every generator. Start on any instance resets that
 * list and both counters.
 */
using UnityEngine;
using System.Collections;

public class ItemGenerator : MonoBehaviour {
  protected static ArrayList _itemList = new ArrayList();
  protected static int _itemID = 0;
  public static int itemCount = 0;

  // Use this for initialization
  protected virtual void Start () {
    // reset the ID Generator
    _itemID = 0; itemCount = 0;
    _itemList.Clear();
  }
	
  // Update is called once per frame
  public virtual void Update () {}

  protected virtual void addItem(GameObject go, string name) {
    go.transform.parent = this.transform;
    // Example: name WayPoint with ID 3 gives WayPoint3.
    go.name = name + _itemID;
    _itemList.Add(go);
    _itemID++; itemCount++;
  }

  public static GameObject getItem(int ix) {
    if (_itemList != null)
      return (GameObject)_itemList[ix];
    return null;
  }

  public static void ActiveItem(int ID) {
    GameObject rtemp = (GameObject)_itemList[ID];
  }
} 
