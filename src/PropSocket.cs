using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class PropSocket : MonoBehaviour {
	public List<PropType> possibleProps;

	private void OnSpawned(){
		PickProp();
	}
	
	private void OnDespawned(){
		//remove spawned objects from segments upon despawning
		foreach(Transform child in transform){
			if(child != transform){
				child.parent = LevelBuilder.Instance.pooledProps;
				if(PoolManager.Pools["Pool"].IsSpawned(child))
					PoolManager.Pools["Pool"].Despawn(child);
			}
		}
	}

	private void PickProp(){
		PropType type = PropType.None;
		int[] chanceArray = new int[possibleProps.Count];
		int count = 0;
		for(int i=0,pCount = possibleProps.Count;i<pCount;i++){
			PropType pt = possibleProps[i];
			PropInfo pInfo = PropFactory.Instance.GetPropInfo(pt);


			int relChance = pInfo.relativeChance;

			//extend the gem chance if GemMultiplier is currect character
			if(pt == PropType.Gem && CollectionManager.Instance.IsGemMultiplier(GameManager.Instance.currentCharUnlockable)){
				relChance *= CollectionManager.Instance.gemMultiplierAmount;
			}

			count += relChance;

			chanceArray[i] = count;
		}

		int rand = Random.Range(1,count+1);

		int choice = -1;
		for(int i=0;i<chanceArray.Length;i++){
			if(rand <= chanceArray[i]){
				choice = i;
				break;
			}
		}
		if(choice >= 0){
			type = possibleProps[choice];
		}

		if(type != PropType.None){
			PropFactory.Instance.CreateProp(type,gameObject);
		}
	}
}
