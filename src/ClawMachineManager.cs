using UnityEngine;
using System.Collections.Generic;

public class ClawMachineManager : MonoSingleton<ClawMachineManager> {
	public int costToPlay = 100;

	public Unlockable Pick(bool isRare){
		List<Unlockable> list;
		if(isRare){
			list = CollectionManager.Instance.RareCollection;
		}else{
			list = CollectionManager.Instance.CommonCollection;
		}

		list = list.FindAll(u=>u.unlockRequirement == UnlockRequirement.GambleOrPayToUnlock);

		return list.PickRandom();
	}

	public bool CanAffordToPlay(){
		return GemManager.Instance.Gems >= costToPlay;
	}

	public int CoinsToGo(){
		return Mathf.Max(costToPlay - GemManager.Instance.Gems,0);
	}


}
