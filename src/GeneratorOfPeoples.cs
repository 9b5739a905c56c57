/*
 * Spawns houses, vehicles and, from bunkerStartLevel on, bunkers as this object moves right, each
 * kind on its own spacing along x plus a random jitter. Start copies the ten per-level chance
 * arrays set in the inspector into one table indexed by type and level. Update reads that table's
 * column for the current level, which AddLevel raises. The values in each column act as ascending
 * thresholds that a Random.value draw is compared against.
 */
using UnityEngine;

public class GeneratorOfPeoples : MonoBehaviour 
{
	public bool generateBunkers;
	public int level;
	public Transform house;
	public float houseGenFrequency;
	public float houseGenRandom;
	private float lastHouseGenerationX = 0.0f;
	private float nextHouseGenerationRandomX = 0.0f;

	public Transform[] bunker;
	public float bunkerGenFrequency;
	public float bunkerGenRandom;
	private float lastBunkerGenerationX = 0.0f;
	private float nextBunkerGenerationRandomX = 0.0f;
	private int bunkerToGen;
	private float bunkerRandom;
	public int bunkerStartLevel;
	
	public Transform[] vehicle;
	public float vehicleGenFrequency;
	public float vehicleGenRandom;
	private float lastVehicleGenerationX = 0.0f;
	private float nextVehicleGenerationRandomX = 0.0f;
	private int vehicleToGen;
	private float vehicleRandom;

	//шанс спавна бункеров по уровням (0 - 9) //типы бункеров(0, 1, 2)
	public float[] bunkerRandChance0 = new float[3];
	public float[] bunkerRandChance1 = new float[3];
	public float[] bunkerRandChance2 = new float[3];
	public float[] bunkerRandChance3 = new float[3];
	public float[] bunkerRandChance4 = new float[3];
	public float[] bunkerRandChance5 = new float[3];
	public float[] bunkerRandChance6 = new float[3];
	public float[] bunkerRandChance7 = new float[3];
	public float[] bunkerRandChance8 = new float[3];
	public float[] bunkerRandChance9 = new float[3];
	/// <summary>
	/// Filled in Start as [type, level]; the per-level arrays only seed it.
	/// </summary>
	public float[,] bunkerRandomChance = new float[3,10];

	//шанс спавна машин по уровням (0 - 9) //типов машин (0 - 6)
	public float[] vehicleRandChance0 = new float[7];
	public float[] vehicleRandChance1 = new float[7];
	public float[] vehicleRandChance2 = new float[7];
	public float[] vehicleRandChance3 = new float[7];
	public float[] vehicleRandChance4 = new float[7];
	public float[] vehicleRandChance5 = new float[7];
	public float[] vehicleRandChance6 = new float[7];
	public float[] vehicleRandChance7 = new float[7];
	public float[] vehicleRandChance8 = new float[7];
	public float[] vehicleRandChance9 = new float[7];
	public float[,] vehicleRandomChance = new float[7, 10];


	// Use this for initialization
	void Start () 
	{
		level = 0;		
		// The row count comes from the level 1 array, so every level array must be at least that
		// long.
		for (int i = 0; i < vehicleRandChance1.Length; i++) 
		{
			vehicleRandomChance [i, 0] = vehicleRandChance0 [i];
			vehicleRandomChance [i, 1] = vehicleRandChance1 [i];
			vehicleRandomChance [i, 2] = vehicleRandChance2 [i];
			vehicleRandomChance [i, 3] = vehicleRandChance3 [i];
			vehicleRandomChance [i, 4] = vehicleRandChance4 [i];
			vehicleRandomChance [i, 5] = vehicleRandChance5 [i];
			vehicleRandomChance [i, 6] = vehicleRandChance6 [i];
			vehicleRandomChance [i, 7] = vehicleRandChance7 [i];
			vehicleRandomChance [i, 8] = vehicleRandChance8 [i];
			vehicleRandomChance [i, 9] = vehicleRandChance9 [i];
		}
		for (int i = 0; i < bunkerRandChance1.Length; i++) 
		{
			bunkerRandomChance [i, 0] = bunkerRandChance0 [i];
			bunkerRandomChance [i, 1] = bunkerRandChance1 [i];
			bunkerRandomChance [i, 2] = bunkerRandChance2 [i];
			bunkerRandomChance [i, 3] = bunkerRandChance3 [i];
			bunkerRandomChance [i, 4] = bunkerRandChance4 [i];
			bunkerRandomChance [i, 5] = bunkerRandChance5 [i];
			bunkerRandomChance [i, 6] = bunkerRandChance6 [i];
			bunkerRandomChance [i, 7] = bunkerRandChance7 [i];
			bunkerRandomChance [i, 8] = bunkerRandChance8 [i];
			bunkerRandomChance [i, 9] = bunkerRandChance9 [i];
		}
	}



	public void AddLevel()
	{
		// Capped at 9, the last column of both chance tables.
		if (level < 9) 
		{
			level++;
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		// Every spawn point shares y -30, with bunkers placed 7 lower; only x follows movement.
		transform.position = new Vector3 (transform.position.x, -30, transform.position.z);
		// The jitter is redrawn after each spawn, so with frequency 20 and random 5 the next house
		// comes 15 to 25 units past the last one.
		if (transform.position.x > lastHouseGenerationX + houseGenFrequency + nextHouseGenerationRandomX)
		{
			Instantiate(house, gameObject.transform.position, transform.rotation);
			lastHouseGenerationX = transform.position.x;
			nextHouseGenerationRandomX = Random.Range(-houseGenRandom, houseGenRandom);
		}

		if (transform.position.x > lastVehicleGenerationX + vehicleGenFrequency + nextVehicleGenerationRandomX)
		{
			vehicleRandom = Random.value;
			// Picks the last type whose threshold is at or below the draw. For a column of 0, 0.5,
			// 0.8 and a draw of 0.6, the loop sets 0, then 1, then stops at 0.8, spawning type 1.
			// A draw below the first threshold leaves the previous pick. Some threshold must
			// exceed any draw, which can be 1, or the loop runs past the column.
			for (int i = 0; vehicleRandom >= vehicleRandomChance[i, level]; i++)
			{
				vehicleToGen = i;
			}
			Instantiate(vehicle[vehicleToGen], gameObject.transform.position, transform.rotation);
			lastVehicleGenerationX = transform.position.x;
			nextVehicleGenerationRandomX = Random.Range(-vehicleGenRandom, vehicleGenRandom);
		}

		// Below bunkerStartLevel no bunkers spawn and their spacing counter stays where it was.
		if (level >= bunkerStartLevel) 
		{
			if (transform.position.x > lastBunkerGenerationX + bunkerGenFrequency + nextBunkerGenerationRandomX)
			{
				bunkerRandom = Random.value;
				for (int i = 0; bunkerRandom >= bunkerRandomChance[i, level]; i++)
				{
					bunkerToGen = i;
				}
				// Bunker type is chosen the same way as vehicles.
				Instantiate(bunker[bunkerToGen], gameObject.transform.position - new Vector3(0, 7, 0), transform.rotation);
				lastBunkerGenerationX = transform.position.x;
				nextBunkerGenerationRandomX = Random.Range(-bunkerGenRandom, bunkerGenRandom);
			}
		}
	}
}
