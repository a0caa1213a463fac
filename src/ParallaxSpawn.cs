using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ParallaxSpawn : MonoBehaviour {
	public ParallaxLayer parallaxLayer;
	public GameObject[] objectPrefabs;
	public int numberOfObjectOnStart = 4;
	public float spawnFrequency = 5f;
	public float spawnFrequencyDeviation = 1.5f;

	private List<Transform> _objects = new List<Transform>();

	private Vector3 spawnLimits = new Vector3();

	private void Start(){
		SetSpawnLimits();
		GameManager.OnGameReady += HandleOnGameReady;

		StartCoroutine(ContinuousSpawn());
		StartCoroutine(CheckForRemoval());

	}

	private void OnDestroy(){
		GameManager.OnGameReady -= HandleOnGameReady;
	}

	private void HandleOnGameReady(){
		RemoveAllObjects();
		AddStartingObjects();
	}

	private void AddStartingObjects(){
		for(int i=0,count=numberOfObjectOnStart;i<count;i++){
			AddNewObject(false);
		}
	}

	private void AddNewObject(bool offScreen = true){
		GameObject nob = parallaxLayer.gameObject.AddChild(objectPrefabs.PickRandom(),true,null);
		//new absolute position
		Vector3 pos;
		pos = new Vector3();
		pos.x = Random.Range(-spawnLimits.x,spawnLimits.x);
		pos.z = spawnLimits.z;

		//y position offscreen or visible screen
		if(offScreen){
			pos.y = spawnLimits.y + 1f;
		}else{
			pos.y = Random.Range(-spawnLimits.y , spawnLimits.y);						
		}

		nob.transform.localPosition = pos;

		_objects.Add(nob.transform);
		parallaxLayer.AddObject(nob.transform);
	}

	private IEnumerator ContinuousSpawn(){
		while(true){
			yield return new WaitForSeconds(Random.Range(spawnFrequency - spawnFrequencyDeviation, spawnFrequency + spawnFrequencyDeviation));
			AddNewObject();
		}
	}

	private IEnumerator CheckForRemoval(){
		while(true){
			for(int i=_objects.Count-1;i>=0;i--){
				if(_objects[i] != null){
					if(_objects[i].localPosition.y <= -spawnLimits.y - 1){
						RemoveObject(_objects[i]);
					}
				}
			}
			yield return new WaitForSeconds(2f);
		}
	}

	private void RemoveObject(Transform obj){
		parallaxLayer.RemoveObject(obj);
		_objects.Remove(obj);
		if(obj != null)
			Destroy(obj.gameObject);
	}

	private void RemoveAllObjects(){
		foreach(Transform o in _objects){
			if(o!=null)
				Destroy(o.gameObject);
		}
		_objects.Clear();
		parallaxLayer.RemoveAllObjects();
	}

	private void SetSpawnLimits(){
		spawnLimits.y = Camera.main.orthographicSize;
		spawnLimits.x  = spawnLimits.y*Screen.width/Screen.height;
		spawnLimits.z = 0f;
	}

}
