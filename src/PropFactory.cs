#define DEBUG_LEVEL_ERROR
#define DEBUG_LEVEL_WARN

using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class PropInfo{
	public PropType type;
	public float scaleVariation;
	public int relativeChance = 1;
	public bool randomRotation = true;
	

}

[Serializable]
public class PropModels{
	public PropType type;
	public GameObject[] models;
}

public class PropFactory : MonoSingleton<PropFactory> {
	public List<PropInfo> propInfo;
	public List<PropModels> propModels;

	private Dictionary<PropType,PropModels> _typeModelsMap = new Dictionary<PropType, PropModels>();
	private Dictionary<PropType,PropInfo> _typeChanceMap = new Dictionary<PropType, PropInfo>();
	private Dictionary<SegmentID,int> _segmentIdActiveObjectsMap = new Dictionary<SegmentID, int>();

	public GameObject CreateProp(PropType type,GameObject parent){
		GameObject[] pModels = GetPropModels(type);
		if(pModels != null && pModels.Length > 0){
			GameObject pPrefab = pModels.PickRandom();
			GameObject propObj = parent.AddChild(pModels.PickRandom(),false,"Pool");
			PropInfo pInfo = GetPropInfo(type);

			propObj.transform.localRotation = pPrefab.transform.rotation;
			propObj.transform.localScale = Vector3.one * UnityEngine.Random.Range(1f-pInfo.scaleVariation,1f+pInfo.scaleVariation);
			
			if(pInfo.randomRotation){
				propObj.transform.Rotate(0f,UnityEngine.Random.Range(0f,360f),0f);
			}

			propObj.SetActive(true);
			
		}else{
			D.warn("List of props for biome {0} of type {1} is empty!!",MonoSingleton<ThemeManager>.Instance.CurrentBiome.ToString(),type.ToString());
		}
		return null;
	}
	
	public PropInfo GetPropInfo(PropType type){
		PropInfo pInfo = null;
		if(!_typeChanceMap.TryGetValue(type,out pInfo)){
			pInfo = propInfo.Find(pc=>pc.type == type);
			_typeChanceMap.Add(type,pInfo);
		}
		
		return pInfo;
	}

	public int GetNumberOfActiveObjects(SegmentID id){
		int activeObjects = 0;

		if(!_segmentIdActiveObjectsMap.TryGetValue(id,out activeObjects)){
			PropType propType = PropType.None;
			switch(id){
			case SegmentID.Segment_2x2:
				propType = PropType.ActiveObstacle2x2;
				break;
			}

			if(propType != PropType.None){
				activeObjects = GetPropModels(propType).Length;
			}
		}
		return activeObjects;
	}

	private GameObject[] GetPropModels(PropType type){
		if(type == PropType.Decorative){
			return MonoSingleton<ThemeManager>.Instance.GetDecorativeProps();
		}
		PropModels pModel = null;
		if(!_typeModelsMap.TryGetValue(type,out pModel)){
			pModel = propModels.Find(pm=>pm.type == type);
			_typeModelsMap.Add(type,pModel);
		}
		return pModel.models;
	}
}
