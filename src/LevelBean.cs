/*
 * Holds one level's id, unlock flag and ball lists, and keeps the highest level reached in
 * PlayerPrefs under "MaxLevel", showing a popup and logging analytics the first time a higher
 * level is saved.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LevelBean  {

	//第几关
	private int levelid;

	//是否解锁
	private bool unlock;

	//关卡共有多少球
	private int levelCountBall;

	//自己普通球
	public List<BallBean> listBall;

	//自动球
	public  List<BallBean> listAutoBall;

	
	public LevelBean(int level){
		
		setLevel(level);
	}
	public void SaveLevelMax(int level){
		// Only a higher level is saved: with 4 stored, saving 5 stores 5 and, since 5%5==0, also
		// logs USER_ADS_COUNT_5 before FIRST_CROSS_LEVEL5.
		if (PlayerPrefs.GetInt("MaxLevel",0)  <level) {
			PlayerPrefs.SetInt("MaxLevel", level);

			GameUtils.Instance().showGetNewPopWindow(GameUtils.TYPE_CROSS_NEW_LEVEL, 0);
			if (level !=0 && level%5 ==0){
				Dictionary<string, object> kvs1 = new Dictionary<string, object>();
				kvs1.Add("DEVICE_ID",TalkingDataGA.GetDeviceId());
				TalkingDataGA.OnEvent("USER_ADS_COUNT_"+level, kvs1);
			}

			Dictionary<string, object> kvs = new Dictionary<string, object>();
			kvs.Add("DEVICE_ID",TalkingDataGA.GetDeviceId());
			TalkingDataGA.OnEvent("FIRST_CROSS_LEVEL"+level, kvs);
		}

	}

	public static int GetLevelMax(){

		// Returns 1 when nothing is stored.
		return PlayerPrefs.GetInt("MaxLevel", 1);
	}



	public bool Unlock
	{
		get
		{
			return unlock;
		}
		set
		{
			unlock = value;
		}			
	}
	
	public int Levelid
	{
		get
		{
			return levelid;
		}
		set
		{
			levelid = value;
		}
	}


	public int getBallCount(){
		// Counts only the player's normal balls, not listAutoBall or levelCountBall.
		return listBall.Count;
	}


	public void setCountBall(int count)
	{
		levelCountBall=count;
	}

	
	
}
