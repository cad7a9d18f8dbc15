/*
 * Spawns asteroids from a coroutine begun in Start, each off the left or right edge and moving
 * inward, and shortens the wait between spawns as more appear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeployAsteroid : MonoBehaviour
{
	public GameObject asteroid;

	public int respawnTime = 5;
	int respawnedAsteroidsCount = 0;
	

	void Start(){
		StartCoroutine(asteroidWave());
	}

	void spawnAsteroid(){
		respawnedAsteroidsCount++;
		GameObject newAsteroid;
		newAsteroid = Instantiate(asteroid);
		int xPos = Random.Range(0,2);
		if(xPos==0){
			newAsteroid.transform.position = new Vector3(Random.Range(-100,-80),Random.Range(-45,45), 0);
			newAsteroid.GetComponent<Rigidbody>().velocity = new Vector2(10, 0);
		}else{
			newAsteroid.transform.position = new Vector3(Random.Range(80,100),Random.Range(-45,45), 0);
			newAsteroid.GetComponent<Rigidbody>().velocity = new Vector2(-10, 0);
		}
	}
	IEnumerator asteroidWave(){
		while (true){
			// The count changes once per spawn, so each threshold fires once: waits go 5s, then 4s
			// after 5 spawns, 3s after 10, and 2s after 15.
			switch (respawnedAsteroidsCount)
			{
				case 5:  
				case 10: 
				case 15: respawnTime--;
					break;
			}
			yield return new WaitForSeconds(respawnTime);
			spawnAsteroid();
		}
	}
}
