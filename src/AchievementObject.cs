/*
 * Holds one achievement's progress, target and coin reward, and is marked complete when the given
 * progress already reaches the target.
 */
using UnityEngine;

public class AchievementObject
{
	//成就类型,成就名,成就描述,目前进度,完成进度,可领取的奖励;
	public int type;
	public string namee;
	public string info;
  	public float process;
  	public float target;
  	public int coin;
  	public bool complete;
  	public bool getPrize;
  
  public AchievementObject(int type,string name,string info,float process,float target,int coin,bool getPrize)
  {
  	this.type = type;
  	this.namee = name;
  	this.info  = info;
  	this.process = process;//显示数据
  	this.target = target;//目标数据
  	this.coin = coin;
  	this.getPrize  = getPrize;
  	// For example, process 12 with target 10 sets complete and stores 10, so progress never shows
  	// past the target; otherwise complete stays false.
  	if(process >= target)
  	{
  		this.complete = true;//可以领取奖励
  		this.process = target;
  	}
  }
}
