/*
 * Plain data holder pairing a job event reward type with its amount and icon.
 */
using UnityEngine;

public class JobEventReward{

	public JOB_EVENT_REWARDS rewardType;

	public float amount;

	public Sprite theIcon;
}
