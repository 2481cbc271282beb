/*
 * Writes a fixed campaign table into PlayerPrefs each time the component is enabled. OnEnable
 * stores integer keys: an enemy count for four endless maps, and for each mission from 1 to 47 two
 * objectives plus an enemy count. Each objective is a pair of keys: "Mission N.k.Name" holds a
 * Mission enum value cast to int, and "Mission N.k.Value" holds that objective's number. Code that
 * reads the table must build the same key strings and cast the Name back to Mission. Every enable
 * rewrites every key, so values changed elsewhere under these keys are replaced the next time the
 * component is enabled.
 */
using UnityEngine;

public class MissionController : MonoBehaviour {
	/// <summary>
	/// The explicit numbers are what get saved, so renumbering or reordering members changes the
	/// meaning of every Name key already stored. In the table below, members 1 to 6 are only used
	/// as first objectives and members 7 to 11 only as second objectives.
	/// </summary>
	public enum Mission
	{	
		Kill_With_Pistol = 1,
		Kill_With_Shotgun = 2,
		Kill_With_Sniper = 3,
		Kill_With_AssaultRifle = 4,
		Kill_With_Grenade = 5,
		Kill_With_Knife = 6,
		Kill_With_NumberAmmo = 7,
		Complete_With_TimeLeft = 8,
		Complete_Full_Health   = 9,
		Number_HeadShot        = 10,
		Fire_Acctually         = 11


	};

	/// <summary>
	/// Unity calls this on the first activation and on every later enable, so the whole table is
	/// written again each time. SetInt replaces any existing value under the same key, so when a
	/// key is written twice the later write wins.
	/// </summary>
	void OnEnable()
	{
		// All four endless map counts are 6, while every numbered mission below gets 5.
		PlayerPrefs.SetInt ("Number Enemy Endless Map 1", 6);
		PlayerPrefs.SetInt ("Number Enemy Endless Map 2", 6);
		PlayerPrefs.SetInt ("Number Enemy Endless Map 3", 6);
		PlayerPrefs.SetInt ("Number Enemy Endless Map 4", 6);
		// Mission 1 shows the layout used throughout. Objective 1 stores Kill_With_Knife as 6 with
		// value 2, objective 2 stores Fire_Acctually as 11 with value 50, and the enemy count
		// follows. A reader of mission N, objective k needs exactly "Mission " + N + "." + k +
		// ".Name", and any change in spacing or punctuation produces a different key.
		PlayerPrefs.SetInt ("Mission 1.1.Name", (int)Mission.Kill_With_Knife);
		PlayerPrefs.SetInt ("Mission 1.1.Value", 2);

		PlayerPrefs.SetInt ("Mission 1.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 1.2.Value", 50);

		// Each mission has its own enemy count key, so changing one mission's count means editing
		// only that line.
		PlayerPrefs.SetInt ("Number Enemy Mission 1", 5);



		// Kill_With_NumberAmmo starts at 100 here and in mission 6. Later missions use 150, 200
		// and 250, with mission 40's final write back at 200.
		PlayerPrefs.SetInt ("Mission 2.1.Name", (int)Mission.Kill_With_AssaultRifle);
		PlayerPrefs.SetInt ("Mission 2.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 2.2.Name", (int)Mission.Kill_With_NumberAmmo);
		PlayerPrefs.SetInt ("Mission 2.2.Value", 100);

		PlayerPrefs.SetInt ("Number Enemy Mission 2", 5);


		PlayerPrefs.SetInt ("Mission 3.1.Name", (int)Mission.Kill_With_Shotgun);
		PlayerPrefs.SetInt ("Mission 3.1.Value", 3);

		// Every Complete_Full_Health objective in this table is given 0. It appears in missions 3,
		// 10, 15, 16, 23, 30, 35, 41 and 46.
		PlayerPrefs.SetInt ("Mission 3.2.Name", (int)Mission.Complete_Full_Health);
		PlayerPrefs.SetInt ("Mission 3.2.Value", 0);
		PlayerPrefs.SetInt ("Number Enemy Mission 3", 5);

		PlayerPrefs.SetInt ("Mission 4.1.Name", (int)Mission.Kill_With_Sniper);
		PlayerPrefs.SetInt ("Mission 4.1.Value", 3);

		// Complete_With_TimeLeft gets 180 here and in mission 8, then 240, 300 and 360 in later
		// missions. The unit is whatever the reader of this key applies.
		PlayerPrefs.SetInt ("Mission 4.2.Name", (int)Mission.Complete_With_TimeLeft);
		PlayerPrefs.SetInt ("Mission 4.2.Value", 180);

		PlayerPrefs.SetInt ("Number Enemy Mission 4", 5);

		PlayerPrefs.SetInt ("Mission 5.1.Name", (int)Mission.Kill_With_Grenade);
		PlayerPrefs.SetInt ("Mission 5.1.Value", 2);

		// Number_HeadShot values run from 2 in the early missions up to 5 in missions 32 and 43.
		PlayerPrefs.SetInt ("Mission 5.2.Name",(int)Mission.Number_HeadShot);
		PlayerPrefs.SetInt ("Mission 5.2.Value", 2);

		PlayerPrefs.SetInt ("Number Enemy Mission 5", 5);

		PlayerPrefs.SetInt ("Mission 6.1.Name", (int)Mission.Kill_With_Pistol);
		PlayerPrefs.SetInt ("Mission 6.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 6.2.Name", (int)Mission.Kill_With_NumberAmmo);
		PlayerPrefs.SetInt ("Mission 6.2.Value", 100);

		PlayerPrefs.SetInt ("Number Enemy Mission 6", 5);



		// Mission 7 reuses mission 1's second objective and value, paired with a pistol objective
		// instead of a knife one.
		PlayerPrefs.SetInt ("Mission 7.1.Name", (int)Mission.Kill_With_Pistol);
		PlayerPrefs.SetInt ("Mission 7.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 7.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 7.2.Value", 50);

		PlayerPrefs.SetInt ("Number Enemy Mission 7", 5);

		PlayerPrefs.SetInt ("Mission 8.1.Name", (int)Mission.Kill_With_Shotgun);
		PlayerPrefs.SetInt ("Mission 8.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 8.2.Name", (int)Mission.Complete_With_TimeLeft);
		PlayerPrefs.SetInt ("Mission 8.2.Value", 180);

		PlayerPrefs.SetInt ("Number Enemy Mission 8", 5);


		PlayerPrefs.SetInt ("Mission 9.1.Name", (int)Mission.Kill_With_Sniper);
		// A repeated first-objective type usually gets a higher value later on. For example,
		// Kill_With_Sniper is 3 in mission 4, 4 here, 5 in mission 16 and 7 in mission 30.
		PlayerPrefs.SetInt ("Mission 9.1.Value", 4);

		PlayerPrefs.SetInt ("Mission 9.2.Name", (int)Mission.Number_HeadShot);
		PlayerPrefs.SetInt ("Mission 9.2.Value", 2);

		PlayerPrefs.SetInt ("Number Enemy Mission 9", 5);


		PlayerPrefs.SetInt ("Mission 10.1.Name", (int)Mission.Kill_With_AssaultRifle);
		PlayerPrefs.SetInt ("Mission 10.1.Value", 4);

		PlayerPrefs.SetInt ("Mission 10.2.Name", (int)Mission.Complete_Full_Health);
		PlayerPrefs.SetInt ("Mission 10.2.Value", 0);

		PlayerPrefs.SetInt ("Number Enemy Mission 10", 5);


		PlayerPrefs.SetInt ("Mission 11.1.Name", (int)Mission.Kill_With_Grenade);
		PlayerPrefs.SetInt ("Mission 11.1.Value", 2);

		// Fire_Acctually values rise from 50 in missions 1 and 7 to 60 here and in mission 18,
		// then 70 and 75 in later missions.
		PlayerPrefs.SetInt ("Mission 11.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 11.2.Value", 60);

		PlayerPrefs.SetInt ("Number Enemy Mission 11", 5);

		PlayerPrefs.SetInt ("Mission 12.1.Name", (int)Mission.Kill_With_Knife);
		PlayerPrefs.SetInt ("Mission 12.1.Value", 2);

		PlayerPrefs.SetInt ("Mission 12.2.Name", (int)Mission.Number_HeadShot);
		PlayerPrefs.SetInt ("Mission 12.2.Value", 3);

		PlayerPrefs.SetInt ("Number Enemy Mission 12", 5);


		PlayerPrefs.SetInt ("Mission 13.1.Name", (int)Mission.Kill_With_AssaultRifle);
		PlayerPrefs.SetInt ("Mission 13.1.Value", 4);

		PlayerPrefs.SetInt ("Mission 13.2.Name", (int)Mission.Kill_With_NumberAmmo);
		PlayerPrefs.SetInt ("Mission 13.2.Value", 150);

		PlayerPrefs.SetInt ("Number Enemy Mission 13", 5);

		PlayerPrefs.SetInt ("Mission 14.1.Name", (int)Mission.Kill_With_Pistol);
		PlayerPrefs.SetInt ("Mission 14.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 14.2.Name", (int)Mission.Complete_With_TimeLeft);
		// This is the first 240 for Complete_With_TimeLeft; missions 19 and 21 repeat it.
		PlayerPrefs.SetInt ("Mission 14.2.Value", 240);

		PlayerPrefs.SetInt ("Number Enemy Mission 14", 5);


		PlayerPrefs.SetInt ("Mission 15.1.Name", (int)Mission.Kill_With_Shotgun);
		PlayerPrefs.SetInt ("Mission 15.1.Value", 4);

		PlayerPrefs.SetInt ("Mission 15.2.Name", (int)Mission.Complete_Full_Health);
		PlayerPrefs.SetInt ("Mission 15.2.Value", 0);

		PlayerPrefs.SetInt ("Number Enemy Mission 15", 5);

		PlayerPrefs.SetInt ("Mission 16.1.Name", (int)Mission.Kill_With_Sniper);
		PlayerPrefs.SetInt ("Mission 16.1.Value", 5);

		// Missions 15 and 16 both end with Complete_Full_Health at 0, so two missions in a row
		// share the same second objective.
		PlayerPrefs.SetInt ("Mission 16.2.Name", (int)Mission.Complete_Full_Health);
		PlayerPrefs.SetInt ("Mission 16.2.Value", 0);

		PlayerPrefs.SetInt ("Number Enemy Mission 16", 5);

		PlayerPrefs.SetInt ("Mission 17.1.Name", (int)Mission.Kill_With_Knife);
		PlayerPrefs.SetInt ("Mission 17.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 17.2.Name", (int)Mission.Kill_With_NumberAmmo);
		PlayerPrefs.SetInt ("Mission 17.2.Value", 150);

		PlayerPrefs.SetInt ("Number Enemy Mission 17", 5);

		PlayerPrefs.SetInt ("Mission 18.1.Name", (int)Mission.Kill_With_Grenade);
		PlayerPrefs.SetInt ("Mission 18.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 18.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 18.2.Value", 60);

		PlayerPrefs.SetInt ("Number Enemy Mission 18", 5);


		PlayerPrefs.SetInt ("Mission 19.1.Name", (int)Mission.Kill_With_AssaultRifle);
		// Kill_With_AssaultRifle is 6 here, after 3 and 4 in earlier missions; from mission 27
		// onward it stays at 7.
		PlayerPrefs.SetInt ("Mission 19.1.Value", 6);

		PlayerPrefs.SetInt ("Mission 19.2.Name", (int)Mission.Complete_With_TimeLeft);
		PlayerPrefs.SetInt ("Mission 19.2.Value", 240);

		PlayerPrefs.SetInt ("Number Enemy Mission 19", 5);

		PlayerPrefs.SetInt ("Mission 20.1.Name", (int)Mission.Kill_With_Shotgun);
		PlayerPrefs.SetInt ("Mission 20.1.Value", 4);

		PlayerPrefs.SetInt ("Mission 20.2.Name", (int)Mission.Number_HeadShot);
		PlayerPrefs.SetInt ("Mission 20.2.Value", 3);

		PlayerPrefs.SetInt ("Number Enemy Mission 20", 5);



		PlayerPrefs.SetInt ("Mission 21.1.Name", (int)Mission.Kill_With_Sniper);
		PlayerPrefs.SetInt ("Mission 21.1.Value", 6);

		PlayerPrefs.SetInt ("Mission 21.2.Name", (int)Mission.Complete_With_TimeLeft);
		PlayerPrefs.SetInt ("Mission 21.2.Value", 240);

		PlayerPrefs.SetInt ("Number Enemy Mission 21", 5);

		PlayerPrefs.SetInt ("Mission 22.1.Name", (int)Mission.Kill_With_Grenade);
		PlayerPrefs.SetInt ("Mission 22.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 22.2.Name", (int)Mission.Kill_With_NumberAmmo);
		// Kill_With_NumberAmmo reaches 200 here, the same value mission 29 uses later.
		PlayerPrefs.SetInt ("Mission 22.2.Value", 200);

		PlayerPrefs.SetInt ("Number Enemy Mission 22", 5);

		PlayerPrefs.SetInt ("Mission 23.1.Name", (int)Mission.Kill_With_Pistol);
		PlayerPrefs.SetInt ("Mission 23.1.Value", 4);

		PlayerPrefs.SetInt ("Mission 23.2.Name", (int)Mission.Complete_Full_Health);
		PlayerPrefs.SetInt ("Mission 23.2.Value", 0);

		PlayerPrefs.SetInt ("Number Enemy Mission 23", 5);

		PlayerPrefs.SetInt ("Mission 24.1.Name", (int)Mission.Kill_With_Knife);
		PlayerPrefs.SetInt ("Mission 24.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 24.2.Name", (int)Mission.Number_HeadShot);
		PlayerPrefs.SetInt ("Mission 24.2.Value", 4);

		PlayerPrefs.SetInt ("Number Enemy Mission 24", 5);

		PlayerPrefs.SetInt ("Mission 25.1.Name", (int)Mission.Kill_With_Grenade);
		PlayerPrefs.SetInt ("Mission 25.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 25.2.Name", (int)Mission.Fire_Acctually);
		// Mission 25's objectives, Kill_With_Grenade 3 and Fire_Acctually 70, are written again
		// for mission 37.
		PlayerPrefs.SetInt ("Mission 25.2.Value", 70);

		PlayerPrefs.SetInt ("Number Enemy Mission 25", 5);


		PlayerPrefs.SetInt ("Mission 26.1.Name", (int)Mission.Kill_With_Shotgun);
		PlayerPrefs.SetInt ("Mission 26.1.Value", 5);

		PlayerPrefs.SetInt ("Mission 26.2.Name", (int)Mission.Number_HeadShot);
		PlayerPrefs.SetInt ("Mission 26.2.Value", 4);

		PlayerPrefs.SetInt ("Number Enemy Mission 26", 5);

		PlayerPrefs.SetInt ("Mission 27.1.Name", (int)Mission.Kill_With_AssaultRifle);
		// Mission 27's objectives, Kill_With_AssaultRifle 7 and Fire_Acctually 70, are written
		// again for mission 39.
		PlayerPrefs.SetInt ("Mission 27.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 27.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 27.2.Value", 70);

		PlayerPrefs.SetInt ("Number Enemy Mission 27", 5);

		PlayerPrefs.SetInt ("Mission 28.1.Name", (int)Mission.Kill_With_Knife);
		PlayerPrefs.SetInt ("Mission 28.1.Value", 4);

		PlayerPrefs.SetInt ("Mission 28.2.Name", (int)Mission.Complete_With_TimeLeft);
		// Complete_With_TimeLeft reaches 300 here; mission 40's first block uses the same value
		// before it is replaced.
		PlayerPrefs.SetInt ("Mission 28.2.Value", 300);

		PlayerPrefs.SetInt ("Number Enemy Mission 28", 5);



		PlayerPrefs.SetInt ("Mission 29.1.Name", (int)Mission.Kill_With_Pistol);
		PlayerPrefs.SetInt ("Mission 29.1.Value", 5);

		PlayerPrefs.SetInt ("Mission 29.2.Name", (int)Mission.Kill_With_NumberAmmo);
		PlayerPrefs.SetInt ("Mission 29.2.Value", 200);

		PlayerPrefs.SetInt ("Number Enemy Mission 29", 5);


		PlayerPrefs.SetInt ("Mission 30.1.Name", (int)Mission.Kill_With_Sniper);
		PlayerPrefs.SetInt ("Mission 30.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 30.2.Name", (int)Mission.Complete_Full_Health);
		PlayerPrefs.SetInt ("Mission 30.2.Value", 0);

		PlayerPrefs.SetInt ("Number Enemy Mission 30", 5);

		PlayerPrefs.SetInt ("Mission 31.1.Name", (int)Mission.Kill_With_AssaultRifle);
		PlayerPrefs.SetInt ("Mission 31.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 31.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 31.2.Value", 75);

		PlayerPrefs.SetInt ("Number Enemy Mission 31", 5);

		PlayerPrefs.SetInt ("Mission 32.1.Name", (int)Mission.Kill_With_Pistol);
		PlayerPrefs.SetInt ("Mission 32.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 32.2.Name", (int)Mission.Number_HeadShot);
		PlayerPrefs.SetInt ("Mission 32.2.Value", 5);

		PlayerPrefs.SetInt ("Number Enemy Mission 32", 5);

		PlayerPrefs.SetInt ("Mission 33.1.Name", (int)Mission.Kill_With_Knife);
		PlayerPrefs.SetInt ("Mission 33.1.Value", 5);

		PlayerPrefs.SetInt ("Mission 33.2.Name", (int)Mission.Kill_With_NumberAmmo);
		// Kill_With_NumberAmmo reaches its largest value, 250, here and in mission 44.
		PlayerPrefs.SetInt ("Mission 33.2.Value", 250);

		PlayerPrefs.SetInt ("Number Enemy Mission 33", 5);


		PlayerPrefs.SetInt ("Mission 34.1.Name", (int)Mission.Kill_With_Shotgun);
		PlayerPrefs.SetInt ("Mission 34.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 34.2.Name", (int)Mission.Complete_With_TimeLeft);
		PlayerPrefs.SetInt ("Mission 34.2.Value", 360);

		PlayerPrefs.SetInt ("Number Enemy Mission 34", 5);

		PlayerPrefs.SetInt ("Mission 35.1.Name", (int)Mission.Kill_With_Sniper);
		// Eleven is the largest first-objective value in the table. Only this mission and mission
		// 46 use it; all other first objectives stay between 2 and 7.
		PlayerPrefs.SetInt ("Mission 35.1.Value", 11);

		PlayerPrefs.SetInt ("Mission 35.2.Name", (int)Mission.Complete_Full_Health);
		PlayerPrefs.SetInt ("Mission 35.2.Value", 0);

		PlayerPrefs.SetInt ("Number Enemy Mission 35", 5);

		PlayerPrefs.SetInt ("Mission 36.1.Name", (int)Mission.Kill_With_Grenade);
		PlayerPrefs.SetInt ("Mission 36.1.Value", 6);

		PlayerPrefs.SetInt ("Mission 36.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 36.2.Value", 75);

		PlayerPrefs.SetInt ("Number Enemy Mission 36", 5);

		PlayerPrefs.SetInt ("Mission 37.1.Name", (int)Mission.Kill_With_Grenade);
		// Mission 37 matches mission 25 key for key except for its mission number.
		PlayerPrefs.SetInt ("Mission 37.1.Value", 3);

		PlayerPrefs.SetInt ("Mission 37.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 37.2.Value", 70);

		PlayerPrefs.SetInt ("Number Enemy Mission 37", 5);

		PlayerPrefs.SetInt ("Mission 38.1.Name", (int)Mission.Kill_With_Shotgun);
		PlayerPrefs.SetInt ("Mission 38.1.Value", 5);

		PlayerPrefs.SetInt ("Mission 38.2.Name", (int)Mission.Number_HeadShot);
		PlayerPrefs.SetInt ("Mission 38.2.Value", 4);

		PlayerPrefs.SetInt ("Number Enemy Mission 38", 5);

		PlayerPrefs.SetInt ("Mission 39.1.Name", (int)Mission.Kill_With_AssaultRifle);
		// Mission 39 matches mission 27 key for key except for its mission number.
		PlayerPrefs.SetInt ("Mission 39.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 39.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 39.2.Value", 70);

		PlayerPrefs.SetInt ("Number Enemy Mission 39", 5);


		// The mission 40 Name and Value keys written in this block are overwritten by the next
		// block, which uses the same key strings.
		PlayerPrefs.SetInt ("Mission 40.1.Name", (int)Mission.Kill_With_Knife);
		PlayerPrefs.SetInt ("Mission 40.1.Value", 4);

		PlayerPrefs.SetInt ("Mission 40.2.Name", (int)Mission.Complete_With_TimeLeft);
		PlayerPrefs.SetInt ("Mission 40.2.Value", 300);

		PlayerPrefs.SetInt ("Number Enemy Mission 40", 5);


		// SetInt overwrites, so after OnEnable mission 40 holds Kill_With_Pistol (1) with 5 and
		// Kill_With_NumberAmmo (7) with 200. The knife and time-left pair written just above is no
		// longer stored, and the enemy count is 5 either way.
		PlayerPrefs.SetInt ("Mission 40.1.Name", (int)Mission.Kill_With_Pistol);
		PlayerPrefs.SetInt ("Mission 40.1.Value", 5);

		PlayerPrefs.SetInt ("Mission 40.2.Name", (int)Mission.Kill_With_NumberAmmo);
		PlayerPrefs.SetInt ("Mission 40.2.Value", 200);

		PlayerPrefs.SetInt ("Number Enemy Mission 40", 5);

		// Missions 41 to 47 repeat, in order, the objectives and values of missions 30 to 36. For
		// example, mission 41 is Kill_With_Sniper 7 with Complete_Full_Health 0, the same as
		// mission 30.
		PlayerPrefs.SetInt ("Mission 41.1.Name", (int)Mission.Kill_With_Sniper);
		PlayerPrefs.SetInt ("Mission 41.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 41.2.Name", (int)Mission.Complete_Full_Health);
		PlayerPrefs.SetInt ("Mission 41.2.Value", 0);

		PlayerPrefs.SetInt ("Number Enemy Mission 41", 5);

		PlayerPrefs.SetInt ("Mission 42.1.Name", (int)Mission.Kill_With_AssaultRifle);
		PlayerPrefs.SetInt ("Mission 42.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 42.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 42.2.Value", 75);

		PlayerPrefs.SetInt ("Number Enemy Mission 42", 5);

		PlayerPrefs.SetInt ("Mission 43.1.Name", (int)Mission.Kill_With_Pistol);
		PlayerPrefs.SetInt ("Mission 43.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 43.2.Name", (int)Mission.Number_HeadShot);
		PlayerPrefs.SetInt ("Mission 43.2.Value", 5);

		PlayerPrefs.SetInt ("Number Enemy Mission 43", 5);

		PlayerPrefs.SetInt ("Mission 44.1.Name", (int)Mission.Kill_With_Knife);
		PlayerPrefs.SetInt ("Mission 44.1.Value", 5);

		PlayerPrefs.SetInt ("Mission 44.2.Name", (int)Mission.Kill_With_NumberAmmo);
		PlayerPrefs.SetInt ("Mission 44.2.Value", 250);

		PlayerPrefs.SetInt ("Number Enemy Mission 44", 5);


		PlayerPrefs.SetInt ("Mission 45.1.Name", (int)Mission.Kill_With_Shotgun);
		PlayerPrefs.SetInt ("Mission 45.1.Value", 7);

		PlayerPrefs.SetInt ("Mission 45.2.Name", (int)Mission.Complete_With_TimeLeft);
		PlayerPrefs.SetInt ("Mission 45.2.Value", 360);

		PlayerPrefs.SetInt ("Number Enemy Mission 45", 5);

		PlayerPrefs.SetInt ("Mission 46.1.Name", (int)Mission.Kill_With_Sniper);
		PlayerPrefs.SetInt ("Mission 46.1.Value", 11);

		PlayerPrefs.SetInt ("Mission 46.2.Name", (int)Mission.Complete_Full_Health);
		PlayerPrefs.SetInt ("Mission 46.2.Value", 0);

		PlayerPrefs.SetInt ("Number Enemy Mission 46", 5);


		// Mission 47 is the highest mission number this method writes, so keys for mission 48 or
		// later are never set here.
		PlayerPrefs.SetInt ("Mission 47.1.Name", (int)Mission.Kill_With_Grenade);
		PlayerPrefs.SetInt ("Mission 47.1.Value", 6);

		PlayerPrefs.SetInt ("Mission 47.2.Name", (int)Mission.Fire_Acctually);
		PlayerPrefs.SetInt ("Mission 47.2.Value", 75);

		PlayerPrefs.SetInt ("Number Enemy Mission 47", 5);
	}
}
