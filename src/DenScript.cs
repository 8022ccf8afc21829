/*
 * Holds a den's ID, name, ownership flag, food amount, a Hashtable record and its string form as
 * public fields that other components can set.
 */
using UnityEngine;
using System.Collections;

public class DenScript : MonoBehaviour
{
	public string DenID;
	public string DenName;
	public bool OwnDen = false;
	public float FoodAmount;
	/// <summary>
	/// Created at field initialization, so every instance starts with an empty, non-null table.
	/// </summary>
	public Hashtable DenRecord = new Hashtable ();
	public string RecordString;


	private GameObject temp;
	private int count = 0;


	public void Call_At_Start ()
	{

	}

	public void  saveRecord ()
	{

	}

	void setDenValues (string value)
	{

	}

	public void DisplayStats ()
	{

	}

	private void DenSave (string ID, string Name, bool Own, float foodAmount)
	{

	}
	void SaveRecord ()
	{

	} 
}
