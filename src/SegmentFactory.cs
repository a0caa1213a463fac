using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using System;

[Serializable]
public class SegmentIDModelPair{
	public GameObject model;
	public SegmentID id;
}

public class SegmentFactory : MonoSingleton<SegmentFactory> {
	private const string SEGMENT_POOL = "Pool";
	public Segment startSegment;
	public Segment tutorialSegment;
	public Segment bonusSegment;
	public List<Segment> segments;
	private Dictionary<SegmentID,List<Segment>> excludeSegmentsIDMap = new Dictionary<SegmentID, List<Segment>>();

	public Segment CreateBonusSegment(BiomeType biome, Vector3 position,SegmentDirection direction){
		return InstantiateSegment(bonusSegment,position,direction);
	}
	public Segment CreateFirstSegment(BiomeType biome){
		Segment newSegment = PoolManager.Pools[SEGMENT_POOL].Spawn(startSegment.gameObject,Vector3.zero,startSegment.transform.rotation).GetComponent<Segment>();
		newSegment.Direction = SegmentDirection.Right;
		return newSegment;
	}

	public Segment CreateTutorialSegment(BiomeType biome,Vector3 position){
		Segment newSegment = PoolManager.Pools[SEGMENT_POOL].Spawn(tutorialSegment.gameObject,position,tutorialSegment.transform.rotation).GetComponent<Segment>();
		newSegment.Direction = SegmentDirection.Right;
		return newSegment;
	}
	
	public Segment CreateSegment (Vector3 position,SegmentDirection direction,SegmentID excludeID) {
		List<Segment> sample = GetSegmentList(excludeID);

		Segment pickedSegment = null;

	
		pickedSegment = PickRandomSegment(sample);
		return InstantiateSegment(pickedSegment,position,direction);
	}

	//for the first segments only segments without active obstacles are picked. Afterwards the base segment gets a share
	//equal to its active obstacle count (at least 1) and each variant a share of one; a variant is picked randomly if the roll falls outside the base share.
	private Segment PickRandomSegment (List<Segment> list) {
		Segment pickedSegment;
		if(LevelBuilder.Instance.SegmentCount <= 6){
			//pick segment not having physics obstacle
			do{
				pickedSegment = list.PickRandom();
			}while(PropFactory.Instance.GetNumberOfActiveObjects(pickedSegment.id)!=0);
			return pickedSegment;
		}else{
			pickedSegment = list.PickRandom();
			int pickedSegmentActiveObjects = PropFactory.Instance.GetNumberOfActiveObjects(pickedSegment.id);
			int baseShare = pickedSegmentActiveObjects == 0 ? 1 : pickedSegmentActiveObjects;
			int totalAO = baseShare + pickedSegment.variants.Length;
			if(totalAO > 1){
				int rand = UnityEngine.Random.Range(0,totalAO);
				if(rand >= baseShare) {
					pickedSegment = pickedSegment.variants.PickRandom();
				}
			}
			return pickedSegment;
		}

	}
	
	public Segment CreateSegment(SegmentID id, Vector3 position, SegmentDirection direction){
		Segment seg = segments.Find(s=>s.id == id);
		return InstantiateSegment(seg,position,direction);
	}

	private  Segment InstantiateSegment(Segment prefab, Vector3 position, SegmentDirection direction){
		Quaternion rot;
		if(prefab.keepRotation)
			rot = prefab.transform.rotation;
		else
			rot = GetRotationForDirection(direction);

		Segment newSegment = PoolManager.Pools[SEGMENT_POOL].Spawn(prefab.gameObject,position,rot).GetComponent<Segment>();
		newSegment.Direction = direction;
		
		return newSegment;		
	}

	private List<Segment> GetSegmentList(SegmentID excludeID){
		if(excludeID == SegmentID.None)
			return segments;

		List<Segment> list = null;
		if(excludeSegmentsIDMap.TryGetValue(excludeID,out list))
			return list;

		list = segments.FindAll(segment=>{return segment.id != excludeID;});
		D.assert(segments!=null && segments.Count>0,string.Format("List of segments that are not {0} is null or empty!",excludeID.ToString()));
		//cache it to map for next run
		excludeSegmentsIDMap[excludeID] = list;

		return list;
	}



	private Quaternion GetRotationForDirection(SegmentDirection direction){
		float yRot = 45f;
		if(direction == SegmentDirection.Left)
			yRot *=-1;
		return Quaternion.Euler(0f,yRot,0f);
	}
}
