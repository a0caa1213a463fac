/*
 * Contract for objects that write and restore their own state through Save and Load.
 */
using UnityEngine;

public interface IPersistable {
	void Save();
	void Load();
}
