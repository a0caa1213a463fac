#define DEBUG_LEVEL_LOG
#define DEBUG_LEVEL_ERROR

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PathologicalGames;

public class LevelBuilder : MonoSingleton<LevelBuilder> {
	public static event Action<Segment> OnAddSegment;
	
	public Segment CurrentSegment{get{return _currenSegment;}} 

	public Transform pooledProps;
	[Range(0f,1f)]
	public float bonusSegmentChance;

	public float minSegSpawnDistance = 10f;
	public int maxSegmentsOnSameDirection = 5;


	public int SegmentCount{get{return _segments.Count;}}

	private Transform _transform;
	private SegmentFactory _factory;
	private	Segment _currenSegment;
	private BiomeType _currentLevelBiome;
	private int _segmentId;
	private SegmentSocket _nextSocket;
	private	int _sameDirectionCounter;
	private int _sameIDCounter;

	private List<Segment> _segments = new List<Segment>();

	private void Start(){
		_transform = transform;
		_factory = SegmentFactory.Instance;
		_segmentId = 0;
		CharController.OnNewDistance += HandleOnNewDistance;
	}

	private void OnDestroy(){
		CharController.OnNewDistance -= HandleOnNewDistance;
	}

	private void HandleOnNewDistance(int newDistance){
		AddSegmentIfNeeded();
	}

	public void StartNewLevel(Unlockable character){
		if(character == null)
			character = CollectionManager.Instance.FirstCharacter;

		ThemeManager.Instance.LoadCharacterTheme(character);

		_sameDirectionCounter = 1;
		_sameIDCounter = 1;

		for(int i=0,count=_segments.Count;i<count;i++){
			if(_segments[i] != null && PoolManager.Pools["Pool"].IsSpawned(_segments[i].transform)){
				PoolManager.Pools["Pool"].Despawn(_segments[i].transform);
			}
		}
		_segments.Clear();

		_currenSegment = _factory.CreateFirstSegment(character.biome);
		_currenSegment.transform.parent = _transform;
		_currenSegment.name = "Start Segment";
		_nextSocket = _currenSegment.GetUsableSockets().PickRandom();
		_segments.Add(_currenSegment);

		if(TutorialManager.Instance.TutorialOn){
			AddTutorialSegments(character.biome);
		}


		AddRestOfSegments();		
	}

	private void AddTutorialSegments(BiomeType biome){
		SegmentSocket socket = _currenSegment.segmentSockets.Find(s=>s.type == SegmentSocketType.Center);
		if(socket != null){
			_currenSegment = _factory.CreateTutorialSegment(biome,socket.transform.position);
			_currenSegment.transform.parent = _transform;
			_currenSegment.name = "Tutorial Segment";
			_nextSocket = _currenSegment.GetUsableSockets().PickRandom();
			_segments.Add(_currenSegment);

		}
	}

	private void AddRestOfSegments(){
		while(AddSegmentIfNeeded());
	}

	private bool AddSegmentIfNeeded(){
		Transform ch = GameManager.Instance.character.transform;
		if(Vector3.Distance(_nextSocket.transform.position,ch.position)<=minSegSpawnDistance){
			AddNextSegment();
			return true;
		}

		return false;
	}

	public void AddNextSegment(){
		SegmentSocket socket; SegmentDirection direction;SegmentID excludeID;
		DetermineNextSegmentParams(out socket, out direction, out excludeID);
		AddRandomSegment(socket,direction,excludeID);
	}

	private void AddRandomSegment(SegmentSocket socket, SegmentDirection direction, SegmentID exclude = SegmentID.None){
		Segment newSegment;

		if(ScoreManager.Instance.GameScore > 10 && UnityEngine.Random.Range(0f,1f) < bonusSegmentChance){
			newSegment = _factory.CreateBonusSegment(ThemeManager.Instance.CurrentBiome,socket.transform.position,direction);
		}else{
			newSegment = _factory.CreateSegment(socket.transform.position,direction,exclude);
		}

		AfterSegmentAddHousekeeping(newSegment,socket);
	}

	private void AfterSegmentAddHousekeeping(Segment newSegment,SegmentSocket socket){
		newSegment.transform.parent = _transform;
		newSegment.name = "Segment " + (++_segmentId);

		CheckForBridgeSegment(newSegment,socket);

		if(newSegment.Direction == _currenSegment.Direction)
			_sameDirectionCounter++;
		else
			_sameDirectionCounter = 1;

		if(newSegment.id == _currenSegment.id)
			_sameIDCounter++;
		else
			_sameIDCounter = 1;

		_currenSegment = newSegment;

		//get new nextSocket
		_nextSocket = _currenSegment.GetUsableSockets().PickRandom();

		_segments.Add(newSegment);
		if(OnAddSegment != null)
			OnAddSegment(newSegment);
	}

	public void RemoveSegment(Segment segment, float delay = 0f){
		if(segment != null){
			_segments.Remove(segment);
			if(PoolManager.Pools["Pool"].IsSpawned(segment.transform)){
				PoolManager.Pools["Pool"].Despawn(segment.transform,delay);
			}
		}
	}

	public Segment SegmentBehind(Segment segment){
		if(segment == null){
			return null;
		}

		int index = _segments.IndexOf(segment);
		if(index > 0){
			return _segments[index-1];
		}
		return null;
	}

	public IEnumerator CollapseAll(float delay){
		yield return new WaitForSeconds(delay);
		//collapse segments left behind
		List<Segment> temp = _segments.FindAll(s=>!s.Collapsing);

		foreach(Segment seg in temp){
			if(!seg.Collapsing){
				seg.Collapse();
				yield return new WaitForSeconds(0.1f);	
				if(GameManager.Instance.GameReady)
					break;
			}
		}
	}

	private void CheckForBridgeSegment(Segment segment, SegmentSocket socket){
		if(segment.id == SegmentID.Bridge){
			switch(socket.type){
			case SegmentSocketType.Left:
				segment.Direction	= SegmentDirection.Left;
				segment.transform.rotation = Quaternion.Euler(0f,-45f,0f);
				break;
			
			case SegmentSocketType.Right:
				segment.Direction	= SegmentDirection.Right;
				segment.transform.rotation = Quaternion.Euler(0f,45f,0f);
				break;
			
			case SegmentSocketType.Center:
				segment.Direction = CurrentSegment.Direction;
				if(segment.Direction == SegmentDirection.Left){
					segment.transform.rotation = Quaternion.Euler(0f,-45f,0f);
				}else{
					segment.transform.rotation = Quaternion.Euler(0f,45f,0f);					
				}
				break;
			}
		}
	}

	private void DetermineNextSegmentParams(out SegmentSocket socket, out SegmentDirection direction, out SegmentID excludeID){
		socket = _nextSocket;

		if(_sameDirectionCounter >= maxSegmentsOnSameDirection){
			if(_currenSegment.Direction == SegmentDirection.Left){
				direction = SegmentDirection.Right;
			}else{
				direction = SegmentDirection.Left;					
			}
		}else{
			direction = (SegmentDirection)UnityEngine.Random.Range(0,2);
		}
		
		if(_sameIDCounter >= _currenSegment.maxSameConsecutive){
			excludeID = _currenSegment.id;
		}else{
			excludeID = SegmentID.None;				
		}
	}

}
