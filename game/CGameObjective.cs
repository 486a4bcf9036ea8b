/*
 * Holds one level objective chosen in serialized data and checks it against the list of fired
 * objects or the score. Init must run first: it turns the specific objective into a general kind,
 * hit count, message and reward, and fixes the score scale. Each Calculate method acts only for
 * its own general kind. On success it sets ObjectiveCompleted and clears Enabled, and only Init
 * resets them.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class CGameObjective  {
	
	public enum Objective{
		HitAny40,
		StoneInHand03,
		StoneInHand07,
		StoneInHand08,
		DoNotMissFirst10,
		DoNotMissFirst20,
		DoNotMissFirstTargetFruit15,
		DoNotMissFirstTargetFruit20,
		HitBehive,
		SliceFruitBasket,	
		AchivePointPercent70,
		AchivePointPercent80,
		AchivePointPercent90,
	
        Undefined
	}
	
	public enum GenaralObjective{
		HitAny,
		StoneInHand,
		AchivePoint,
		DoNotMissFirst,
		DoNotMissFirstTargetFruit,
		HitBehive,
		SliceFruitBasket,
		AchivePointPercent,
		
        Undefined
	}
	
	public enum HitState{
		HIT,
		MISS,
		TRY
	}
	
	public enum TargetHitState{
		TargetHIT,
		TargetMISS,
		TargetTRY
	}
	
	int SequentialHit;
	int SequentialTargetHit;
	int AnyHit;
	
	int StoneCount;
	int PointCount;
	bool HitBehive;
	bool SliceFruitBasket;
	
	public Objective ObjectiveType;
	public GenaralObjective CommonObjectiveType;
	
	public bool ObjectiveCompleted = false;
	
	public bool Enabled = true;
	public int AchivePoints;
	public string DisplayMessage = " ";
	public string Message = " ";
	public string SuccessMessage = " ";
	public string FailMessage = " ";
	
	public int StoneNeedsInHand;
	public int HitNeeds;
	HitState ExpectHit = HitState.HIT;
	TargetHitState ExpectTargetHit = TargetHitState.TargetHIT;
	public int TargetScoreToAchive;
	float POINT_TO_PERCENT;
	public float PercentPointNeeds = 80;
	
	public AudioClip SuccessSFX;
	public AudioClip FailSFX;
	
	public void Init(float TotalPointsInLevel) {
		// POINT_TO_PERCENT turns score into percent of the level total: a total of 500 gives 0.2,
		// and a target score of 400 at 80 percent. A zero total makes the scale infinite.
		POINT_TO_PERCENT = 100 / TotalPointsInLevel;
		// The target score is truncated to an integer: 80 percent of 333 gives 266.
		TargetScoreToAchive = (int)(PercentPointNeeds/ 100.0f * TotalPointsInLevel);
		// Objectives without a case here, such as AchivePointPercent70 and AchivePointPercent90,
		// fall to the default: hit any 40, with Message and AchivePoints left as serialized.
		switch (ObjectiveType) { 
		case Objective.HitAny40: 
			HitNeeds = 20;
			CommonObjectiveType = GenaralObjective.HitAny;
			Message = "Splash any 20 fruits";
			AchivePoints = 25;
			break; 
		case Objective.DoNotMissFirst10: 
			HitNeeds = 4;
			CommonObjectiveType = GenaralObjective.DoNotMissFirst;
			Message = "Splash first 4 fruits";
			AchivePoints = 25;
			break; 
		case Objective.DoNotMissFirst20: 
			HitNeeds = 5;
			CommonObjectiveType = GenaralObjective.DoNotMissFirst;
			Message = "Splash First 5 fruits";
			AchivePoints = 25;
			break; 
		
		
		case Objective.DoNotMissFirstTargetFruit15: 
			HitNeeds = 4;
			CommonObjectiveType = GenaralObjective.DoNotMissFirstTargetFruit;
			Message = "Splash First 4 Mangoes";
			AchivePoints = 25;
			break;
		case Objective.DoNotMissFirstTargetFruit20: 
			HitNeeds = 5;
			CommonObjectiveType = GenaralObjective.DoNotMissFirstTargetFruit;
			Message = "Splash First 5 Oranges";
			AchivePoints = 25;
			break;
		
		// This case leaves AchivePoints at its serialized value.
		case Objective.StoneInHand03: 
			StoneNeedsInHand = 3;
			CommonObjectiveType = GenaralObjective.StoneInHand;
			Message = "3 stones need to be kept in hand to reach next level";
			break;
		case Objective.StoneInHand07: 
			StoneNeedsInHand = 3;
			CommonObjectiveType = GenaralObjective.StoneInHand;
			Message = "3 stones need to be kept in hand to reach next level";
			AchivePoints = 25;
			break;
		case Objective.StoneInHand08: 
			StoneNeedsInHand = 3;
			CommonObjectiveType = GenaralObjective.StoneInHand;
			Message = "3 stones need to be kept in hand to reach next level";
			AchivePoints = 25;
			break;		
		
			
			
		case Objective.SliceFruitBasket: 
			HitNeeds = 1;
			CommonObjectiveType = GenaralObjective.SliceFruitBasket;
			
			Message = "Splash fruit busket and achieve 5 stones";
			AchivePoints = 25;
			break;
		case Objective.HitBehive: 
			HitNeeds = 1;
			CommonObjectiveType = GenaralObjective.HitBehive;			
			Message = "Discoverable objective for the true explorars";
			AchivePoints = 25;
			break;			
			
		case Objective.AchivePointPercent80: 
			CommonObjectiveType = GenaralObjective.AchivePointPercent;
			// Uses the target score computed above, so it must stay after that step.
			Message = "Achieved score " + TargetScoreToAchive;
			AchivePoints = 25;
			break;
		
		
			
		default:
			HitNeeds = 40;
			CommonObjectiveType = GenaralObjective.HitAny;
			break; 
		}
		
		// Clearing both flags lets Init re-arm an objective that was completed before.
		ObjectiveCompleted = false;
		Enabled = true;
	}
	
	public bool CalculateHitBehiveObjective(List<CObj> Objs){
		
		bool ret = false;
		
		// Any object in the list that has collided completes this objective.
		if (CommonObjectiveType == GenaralObjective.HitBehive)
		{		
			for(int i = 0; i <Objs.Count; i++)
			{
				if (Objs[i].HasCollision)
				{
					ObjectiveCompleted = true;
					ret = true;
					Enabled = false;
					break;
				}
				
			}
		}
		
		return ret;
	}
	
	public bool CalculateFruitBusketObjective(List<CObj> Objs){
		
		bool ret = false;
		
		// Same rule as the beehive check, for the fruit basket kind.
		if (CommonObjectiveType == GenaralObjective.SliceFruitBasket)
		{		
			for(int i = 0; i <Objs.Count; i++)
			{
				if (Objs[i].HasCollision)
				{
					ObjectiveCompleted = true;
					ret = true;
					Enabled = false;
					break;
				}
				
			}
		}
		
		return ret;
	}
	
	public bool CalculateAchivePercentPointObjective(float AchivedPointsInLevel, float TotalPointsInLevel){			
		bool ret = false;
		
		if (CommonObjectiveType == GenaralObjective.AchivePointPercent)
		{
			// With a scale of 0.2, a score of 410 is 82 percent and passes the default 80.
			float PercentPointAchived = AchivedPointsInLevel * POINT_TO_PERCENT;
			if (PercentPointAchived >= PercentPointNeeds)
			{
				ObjectiveCompleted = true;
				ret = true;
				Enabled = false;
			}
		}
		
		
		return ret;
	}
	
	public bool CalculateRapidHitObjective(List<CObj> Objs){			
		return false;
	}
	
	public bool CalculateTargetObjective(List<CObj> Objs){
		
		int i = 0;
		int FruitHit = 0;
		int SequentialFruitsHit = 0;
		bool AllFruitHit = true;
		
		// The check waits until at least HitNeeds objects exist.
		if (Objs.Count < HitNeeds) return false;
		
		for(i = 0; i <Objs.Count; i++)
		{			
			
			bool fruit_hit = Objs[i].HasCollision;						
			
			if (fruit_hit) FruitHit++;
			
			if (SequentialFruitsHit < HitNeeds)
			{
				// AllFruitHit stays true only while every object so far has collided; one miss
				// keeps it false for the rest of the walk.
				AllFruitHit = AllFruitHit?fruit_hit:false;
				SequentialFruitsHit++;
			}
			else
			{
				// Objects past the first HitNeeds clear the flag, so only the break below keeps a
				// full run counted.
				AllFruitHit = false;
			}
			
			// Stops at the first miss, or once HitNeeds objects were all hits. With HitNeeds 4,
			// hits on the first four complete the objective, while a miss on the third ends the
			// check unfinished.
			if (CommonObjectiveType == GenaralObjective.DoNotMissFirstTargetFruit)
			{
				if (AllFruitHit == false || SequentialFruitsHit == HitNeeds)
				{					
					break;
				}
			}
		}
		
		if (CommonObjectiveType == GenaralObjective.DoNotMissFirstTargetFruit)
		{
			if (AllFruitHit)
			{
				ObjectiveCompleted = true;
				Enabled = false;
			}
		}
		
		if (ObjectiveCompleted) Debug.Log("Completed Objective :" + ObjectiveType);
		
		
		// Returns the stored flag, so an objective completed earlier keeps reporting true until
		// Init.
		return ObjectiveCompleted;
	}
	
	public bool CalculateObjective(List<CObj> Objs){
		
		int i = 0;
		int FruitHit = 0;
		int SequentialFruitsHit = 0;
		bool AllFruitHit = true;
		
		if (Objs.Count < HitNeeds) return false;
		
		for(i = 0; i <Objs.Count; i++)
		{			
			
			bool fruit_hit = Objs[i].HasCollision;						
			
			if (fruit_hit) FruitHit++;
			
			if (SequentialFruitsHit < HitNeeds)
			{
				AllFruitHit = AllFruitHit?fruit_hit:false;
				SequentialFruitsHit++;
			}
			else
			{
				AllFruitHit = false;
			}
			
			if (CommonObjectiveType == GenaralObjective.DoNotMissFirst)
			{
				// Same run check as CalculateTargetObjective, for the DoNotMissFirst kind.
				if (AllFruitHit == false || SequentialFruitsHit == HitNeeds)
				{					
					break;
				}
			}
			else
			if (CommonObjectiveType == GenaralObjective.HitAny)
			{
				// Counts collided objects anywhere in the list and stops at the HitNeeds-th one.
				// With HitNeeds 20, a list holding 22 hits completes and one holding 19 does not.
				if (FruitHit == HitNeeds)
				{
					
					break;
				}
			}
		}
		
		if (CommonObjectiveType == GenaralObjective.DoNotMissFirst)
		{
			if (AllFruitHit)
			{
				ObjectiveCompleted = true;
				Enabled = false;
			}
		}
		
		else
		if (CommonObjectiveType == GenaralObjective.HitAny)
		{
			if (FruitHit == HitNeeds)
			{
				ObjectiveCompleted = true;
				Enabled = false;
			}
		}
		
		if (ObjectiveCompleted) Debug.Log("Completed Objective :" + ObjectiveType);
		
		
		return ObjectiveCompleted;
	}
}
