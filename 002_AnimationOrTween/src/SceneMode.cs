/*
 * Declares eleven scene modes numbered 0 (Splash) through 10 (HomePage).
 */
using UnityEngine;

public enum SceneMode
{
	Splash,
	MainMenu,
	LevelDetails,
	PersonConfig,
	MotoConfig,
	Statistics,
	Setting,
	Store,
	Quest,
	Challenge,
	HomePage
}
