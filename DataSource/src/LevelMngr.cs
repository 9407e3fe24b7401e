/*
 * Tracks the current level, saves that choice to the user record and has a LevelEntityLoader build
 * it. Start unlocks free levels, turns the saved name into m_levelID and loads it. GotoNextLevel
 * runs a coroutine that disables Cat, sets the new level, waits for the load, restarts the game
 * flow and restores the street and time-scale state captured before the switch. When the loader
 * reports an instance, OnLoaded keeps its Level component, raises onLevelChanged and resets
 * StreetMngr.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LevelMngr : SingleBehaviour<LevelMngr> {
	#region event
public event Action onLevelChanged;
#endregion

LevelEntityLoader m_entityLoader;
//use to do async load level
LevelEntityLoader entityLoader {
	// Created on first use and subscribed to OnLoaded once, so every later Load and Reset reports
	// through the same handler.
	get {
		if (m_entityLoader == null) {
			m_entityLoader = new LevelEntityLoader(this);
			m_entityLoader.onLoaded += OnLoaded;
		}
		return m_entityLoader;
	}
}
public static bool loaded {
	get {
		if (null == main) {
			return false;
		}
		else {
			// Any child under the manager's transform counts as a loaded level; with no manager
			// instance the answer is false.
			return 0 < SingleBehaviour<LevelMngr>.main.transform.childCount;
		}
	}
}
#region entry point to changge level
public static void GotoNextLevel(LevelID levelID) {
	main.StartCoroutine(taskGotoNextLevel(levelID));
}
static IEnumerator taskGotoNextLevel(LevelID levelID) {
	//（必须把以下这两个信息保存在堆栈中）
	//change level以后，要继续执行当前地图的操作
	CityMapCtrl.RunDistance mapCtrlSharedData = StreetMngr.main.sharedData;
	CalcTimeScale.SharedData timeScaleSharedData = CalcTimeScale.sharedData;
	Debug.Log("[Enter Level]" + levelID.ToString());
	main.OnChangeLevelBegin();
	// SetLevelByID ignores an id equal to the current one, so asking for the same level reloads
	// nothing and the wait below ends once the existing level counts as loaded and done.
	main.SetLevelByID(levelID);
	while (!loaded || !main.isDone) yield return new WaitForEndOfFrame();
	// The street resumes only after the game-state restart finishes, so the shared data restored
	// below overwrites whatever the restart set.
	yield return Game.main.StartCoroutine(Game.ctrl.taskStartByGameStateCtrl(false));
	StreetMngr.main.ResumeStart();
	GameEvents.NotifyEnterLevel();
	StreetMngr.main.sharedData = mapCtrlSharedData;
	CalcTimeScale.sharedData = timeScaleSharedData;	
	CalcTimeScale.StartSlowSpeedTween();
	main.OnChangeLevelEnd();
}
#endregion
void OnChangeLevelBegin() {
	Debug.Log(">>>>>>>>>>>>>OnChangeLevelBegin<<<<<<<<<<<<<<");
	Cat.main.enabled = false;
}
void OnChangeLevelEnd() {
	Debug.Log(">>>>>>>>>>>>>OnChangeLevelEnd<<<<<<<<<<<<<<");
	Cat.main.enabled = true;
}
public static string[] GetValidLevelNames() {		
	return User.main.levelData.unlockLevel.ToArray();
}
void Start () {
	AutoUnlockLevel();
	LoadLevelSetting();
	entityLoader.Load(User.main.levelData.currentLevelName);
}
public bool isDone {
	get { return entityLoader.isDone; }
}
public void SetLevelByName(string levelName) {
	try {
		// A name such as "Level02" maps to LevelID.Level02; any name Enum.Parse rejects throws,
		// and the catch loads firstGameLevelId instead.
		SetLevelByID((LevelID)(int)Enum.Parse(typeof(LevelID),levelName));
	}
	catch (Exception e) {
		Debug.LogError("levelmngr SetLevelByName exception:" + e.StackTrace);
		SetLevelByID(firstGameLevelId);
	}
}
public void ReloadLevel() {
	entityLoader.Reset();
}
public LevelID levelID {
	get {
		return m_levelID;
	}
}
public LevelID firstGameLevelId;
[SerializeField][HideInInspector]
public LevelID m_levelID;
public void SetLevelByID(LevelID levelId) {
	if (m_levelID != levelId) {
		m_levelID = levelId;
		// Outside play mode only the field changes; in play the name is saved to the user record
		// before loading, so the next Start reads this level back.
		if (Application.isPlaying) {
			//store
			User.main.SetLevelName(levelID.ToString());
			User.main.Save();
			//reload
			entityLoader.Load(levelId.ToString());
		}
	}
}
public string currentLevelName {
	get {
		return User.main.levelData.currentLevelName;
	}
}
/// <summary>
/// Number keys 1 to 4 jump to the first four levels through the same coroutine as regular level
/// changes.
/// </summary>
void Update() {
	if (Input.GetKeyDown(KeyCode.Alpha1)) {
		GotoNextLevel(LevelID.Level01);
	}
	if (Input.GetKeyDown(KeyCode.Alpha2)) {
		GotoNextLevel(LevelID.Level02);
	}
	if (Input.GetKeyDown(KeyCode.Alpha3)) {
		GotoNextLevel(LevelID.Level03);
	}
	if (Input.GetKeyDown(KeyCode.Alpha4)) {
		GotoNextLevel(LevelID.Level04);
	}
}
Level m_levelInstance;
public Level currentLevel {
	get {
		return m_levelInstance;
	}
}
void OnLoaded(GameObject ins) {
	m_levelInstance = ins.GetComponent<Level>();
	Debug.Log("OnLoaded():" + m_levelInstance);
	if (onLevelChanged != null) {
		onLevelChanged();
	}
	StreetMngr.Reset();
}
void LoadLevelSetting() {
	if (string.IsNullOrEmpty(User.main.levelData.currentLevelName)) {
		User.main.SetLevelName(firstGameLevelId.ToString());
		m_levelID = firstGameLevelId;
	}
	else {
		// Falls back to firstGameLevelId if the saved name is not a LevelID member.
		try {
			m_levelID = (LevelID)(int)Enum.Parse(typeof(LevelID),User.main.levelData.currentLevelName);
		}
		catch (Exception e) {
			Debug.LogError("levelmngr LoadLevelSetting exception:" + e.StackTrace);
			User.main.SetLevelName(firstGameLevelId.ToString());
			m_levelID = firstGameLevelId;
		}
	}
}
static void AutoUnlockLevel() {
	for (int i = 0; i < DataSource.CDataMngr.levelDataCount; i++) {
		DataSource.LevelData ld = DataSource.CDataMngr.GetLevelDataByIndex(i);
		if (ld.unlockConsume.IsEmpty) {
			Debug.Log("auto unlock:" + ld.name);
			User.main.levelData.Unlock(ld.name);
		}
	}
}
}
