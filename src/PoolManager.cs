using UnityEngine;

public class PoolManager : MonoBehaviour
{	
	//Length of easy obstacles to allow
	public int length = 3;
	
	//The first and mid prefab
	public GameObject midPrefab;
	//End prefab at the end of the loop
	public GameObject end;
	
	
	/// <summary>
	/// Lays length copies of midPrefab 10 units apart along z, then moves end past the last one.
	/// With length 3, parts sit at 0, 10 and 20, and end at 30.
	/// </summary>
	void Awake()
	{
		// With zero length, end keeps its scene position.
		if(length == 0)
			return;
		
		//For of mid prefab
		for(int i=0; i < length; i++)
		{
			GameObject obstacle = (GameObject) Instantiate(midPrefab);
			
			//Position the part
			obstacle.transform.position = new Vector3(0, 0, i*(10));
			
			//Attach the part 
			obstacle.transform.parent = transform;
		}
		
		//Build the end of the the part
		end.transform.position = new Vector3(0, 0, length*(10));
	}
}
