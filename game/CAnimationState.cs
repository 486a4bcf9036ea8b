/*
 * Builds a table that gives each monkey Idle or Throw for every combination of monkeys. It then
 * steps through those combinations once per interval and pushes each monkey's mode onto the
 * matching NPC. PrepareAnimationState must run before LoopState is called each frame.
 */
using UnityEngine;


public class CAnimationState
{

	public  enum State
	{
		Idle,
		Kidding,
		HideNSeek,
		Throw,
		Generic,
		Undefined
	}


    State[][] Monkies;
	public State[] CurrentState;
  
	
	
	int NumberOfMonkies = 4;
	int MaxBitShift = 3;
	int MaxState = 8;
	
	float StateInterval = 1; // every second the state will be changed
	float StateTime = 5;
	int CurrentWorkingState;
	int PrevWorkingState;

    public CAnimationState()
    {
		
    }
	
	


    public void PrepareAnimationState(int NumberMonkies)
    {
		NumberOfMonkies = NumberMonkies;
		MaxBitShift = NumberOfMonkies;
		
		// 2^NumberOfMonkies
		MaxState = Mathf.FloorToInt(Mathf.Pow(2,NumberOfMonkies));
		
		CurrentState = new State[NumberOfMonkies];
		
        Monkies = new State[NumberOfMonkies][];
		
		NumberOfMonkies = Monkies.Length;

        for (int i = 0; i < NumberOfMonkies; i++)
        {
			Monkies[i] = new State[MaxState];
        }

        // Monkey j throws in state i when bit j of i is set; with 4 monkeys, state 5 (0101) makes
        // monkeys 0 and 2 throw and the others idle.
        for (int i = 0; i < MaxState; i++)
        {
            byte p = (byte)i;

            for (int j = 0; j < NumberOfMonkies; j++)
            {
                int t = Mathf.FloorToInt(Mathf.Pow(2, j));
                byte DotP = (byte)t;
				
				
                byte R = (byte)(p & DotP);  // R = 0101 & 0001 -> 0001 = 1
				
				if (R > 0)
					Monkies[j][i] = State.Throw; 
				else
					Monkies[j][i] = State.Idle;
			}

        }
		
		StateTime = StateInterval;

    }
	
	public void LoopState(CMonkey[] NPCs){
		
		
		if (StateTime < 0) 
		{
			CurrentWorkingState++;
			
			if (CurrentWorkingState != PrevWorkingState)
			{				
				for (int j = 0; j < NPCs.Length; j++)
	            {		
					// The cast relies on State and CObj.CharacterModeType listing their values in
					// the same order. The index wraps, so with 16 states, working state 17 reuses
					// state 1. NPCs must not outnumber the monkeys prepared, since NPC j reads row
					// j.
					if (NPCs[j].CharacterRole != CObj.CharacterRoleType.RolePorter)						
						NPCs[j].CharacterMode = (CObj.CharacterModeType)Monkies[j][CurrentWorkingState % MaxState];
							
	            }
				
				
				
				PrevWorkingState = CurrentWorkingState;
			}
					
			
			StateTime = StateInterval;
		} 
		else 
		{
			StateTime -= Time.deltaTime;
		}
		
	}

}
