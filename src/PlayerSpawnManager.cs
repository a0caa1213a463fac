/*
 * Spawns the player prefab at spawnPoint and attaches the chosen character's model, falling back
 * to the first collection character when none is given. It returns the Character component of the
 * spawned object.
 */
using UnityEngine;

public class PlayerSpawnManager : MonoSingleton<PlayerSpawnManager>
{
	public GameObject playerPrefab;
	public Transform spawnPoint;

	public Character SpawnPlayer(Unlockable character)
	{
		if (character == null)
		{
			character = CollectionManager.Instance.FirstCharacter;
		}

		GameObject _playerObject = Instantiate(playerPrefab, spawnPoint.position, Quaternion.identity);
		_playerObject.AddChild(character.modelPrefab);

		return _playerObject.GetComponent<Character>();
	}
}
