/*
 * Map entry stages: All is 0, then Left, Center and Right are 1 to 3.
 */
using UnityEngine;

public enum MapEnterStage 
{
	All = 0,	//默认,刚开始游戏默认打开的是这个.
	Left = 1,
	Center = 2,
	Right = 3,
}
