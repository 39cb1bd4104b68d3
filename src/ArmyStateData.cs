/*
 * Holds shared static tuning values for army state timing, fight spacing, scale, charge strength
 * and supply cost; every field is a mutable public static, so a change at runtime is seen by every
 * reader.
 */
using UnityEngine;

// 军队中的静态数据都存储于此
// 状态机 &数据相关
public class ArmyStateData {

	// 每个状态停留的时间
	public static float[][] StateTimeLimit = {
		new float[]{5, 10}, // 守望和巡逻
		new float[]{1.5f, 3f}, // 冲锋入侵
		new float[]{3f, 6f}, // 战争开始
		new float[]{2, 4}} ;// 战争进行中

	// 距离
	public static float fightSpace = 1.98f;

	public static Vector3 SkeletionScale = new Vector3(0.9f,0.9f,0.9f);

	// 切换状态的速率（超过一定速率状态就会发生改变）
	public static float ChangePosStrength = 5f;

	// 冲锋强度
	public static float ChargeStrength = 3f;

	// 英雄在接近敌人后必然发动攻击的时间
	public static float HeroChargeTime = 0.95f;

	public static int BaseSupplyCost = 2;
	public static float AttriChangeSupplyCostRate = 0.25f;
}
