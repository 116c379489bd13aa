/*
 * Plain data for one day-labour job, with defaults of 5 wages, 50 chance and 3 hours.
 */
using UnityEngine;

public class DayLabourJob
{
	public DayLabourManager.JOB_TYPES jobType;
	public DayLabourManager.LABOUR_EVENTS theBadEvent;
	public DayLabourManager.COMPETITORS theCompetitor;
	public float wages = 5;
	public float badEventChance = 50;

	public float workHours = 3;
}
