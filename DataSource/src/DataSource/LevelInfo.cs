/*
 * Tracks the current level name and the list of unlocked level names for the save data. Serialize
 * writes the backing field directly, so loading does not trigger the setter's log.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Serializer;

namespace DataSource {
	[Serializable]
	public class LevelInfo : ISerializeData {
		public string currentLevelName {
			get {
				return currentLevel;
			}
			set {
				if (currentLevel != value) {
					currentLevel = value;
					Debug.Log("场景名改变为:" + value);
				}
			}
		}

		public LevelID currentLevelNameToLevelId {
			get {
				LevelID ret;
				// Enum.Parse throws ArgumentException for an empty or unknown name, and throws
				// ArgumentNullException, a subclass of it, for null, so each of these cases falls
				// back to Level03.
				try {
					ret = (LevelID)System.Enum.Parse(typeof(LevelID), currentLevelName);
				} catch (ArgumentException) {
					ret = LevelID.Level03;
				}
				return ret;
			}
		}

		public List<string> unlockLevel = new List<string>();

		public void Serialize(ISerializer so) {
			so.Convert(ref currentLevel);
			so.Convert(ref unlockLevel);
		}

		public bool DataEquals(object other) {
			LevelInfo right = other as LevelInfo;
			if (currentLevel != right.currentLevel) { return false; }
			if (unlockLevel.Count != right.unlockLevel.Count) { return false; }
			for (var i = 0; i < unlockLevel.Count; ++i)
				if (unlockLevel[i] != right.unlockLevel[i]) { return false; }
			return true;
		}

		public void Unlock(string levelName) {
			// The scan keeps the list free of duplicates, so unlocking a name that is already
			// listed does nothing.
			foreach (var s in unlockLevel) {
				if (s == levelName) {
					return;
				}
			}
			if (string.IsNullOrEmpty(currentLevelName)) {
				Debug.Log(">>>>>>>" + levelName);
			}
			unlockLevel.Add(levelName);
		}

		public bool CheckUnlock(string levelName) {
			if (unlockLevel.Contains(levelName)) {
				return true;
			}
			return false;
		}

		string currentLevel = string.Empty;
	}
}
