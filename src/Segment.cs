#define DEBUG_LEVEL_ERROR

using UnityEngine;
using System.Collections.Generic;

public class Segment : MonoBehaviour {
	public SegmentID id;
	public Transform modelSpot;
	public bool keepRotation;
	
	public List<SegmentSocket> segmentSockets;
	public int[] modelRotations;
	//different variations of the segment
	public Segment[] variants;
	//maximum segment with this id to spawn on successively
	public int maxSameConsecutive=1;//important for all segments with prop sockets in the mid route
	public float collapseTime=-1f;
	
	public SegmentDirection Direction{get;set;}
	public bool Collapsing{get;private set;}
	public float Height{get;private set;}

	private bool _markedToCollapse;
	
	private void Awake(){
		D.assert(segmentSockets.Count > 0,string.Format("Segment with name {0} does not have any segment sockets",gameObject.name));
	}

	private void OnSpawned(){
		Height = transform.position.y;
		Collapsing = false;
		_markedToCollapse = false;
	}

	private void OnDespawned(){
		CancelInvoke();
	}

	public List<SegmentSocket> GetUsableSockets(){
		List<SegmentSocket> list = new List<SegmentSocket>();
		segmentSockets.Sort(ComparePosition);
		int first = Mathf.RoundToInt(segmentSockets[0].transform.position.z);
		list.Add(segmentSockets[0]);
		for(int i=1,count = segmentSockets.Count;i<count;i++){
			SegmentSocket s = segmentSockets[i];
			if(Mathf.RoundToInt(s.transform.position.z) == first)
				list.Add(s);
			else
				break;
		}

		return list;
	}

	private int ComparePosition(SegmentSocket a, SegmentSocket b){
		Vector3 pos = b.transform.position;
		return pos.z.CompareTo(a.transform.position.z);
	}

	public void BeginCountdownToCollapse(){
		if(!_markedToCollapse && collapseTime>0f){
			_markedToCollapse = true;
			Invoke("Collapse",collapseTime);
		}
	}

	public void Collapse(){
		CancelInvoke("Collapse");

		if(collapseTime > 0f){
			Collapse collapseObj = GetComponent<Collapse>();
			if(collapseObj != null){
				Collapsing = true;
				collapseObj.BeginCollapse(this);
			}
		}
	}
}
