/*
 * Tracks rev counters for manual and automatic modes. The acceleration methods raise a counter by
 * one step while it stays under a ceiling, and return it. The deceleration methods lower it.
 * RPM_Drop sets the target that Auto_Deacceleration lowers Auto_RPM toward after a gear change.
 */
using UnityEngine;

public class RPM_Calculation {

	public float Manual_RPM;
	public float Auto_RPM;
	public float RPM_drop;
	public float RPM = 1000;

	public float Manual_Acceleration (float change_rate, float limit){
		// A step is added only if it cannot pass the limit, so 9800 with step 300 and limit 10000
		// stays at 9800.
		if (Manual_RPM <= limit - change_rate) {
						Manual_RPM += change_rate;
				}
		return Manual_RPM;
	}
	public float Manual_Acceleration (float change_rate, float limit, float zone_rpm){
		// The check is against zone_rpm alone, so one step may carry the counter past it.
		if (Manual_RPM <= zone_rpm ) {
			Manual_RPM += change_rate;
		}
		return Manual_RPM;
	}


	public float Manual_Deacceleration (float change_rate){
		if (Manual_RPM > 1000) {
			Manual_RPM -= change_rate;
		}
		return Manual_RPM;
	}
	
	/// <summary>
	/// Above overheat, the step becomes overheat_rate. Only the returned value is scaled by frame
	/// time; Auto_RPM is not.
	/// </summary>
	public float Auto_Acceleration (float change_rate, float limit,float overheat, float overheat_rate){
		if (Auto_RPM <= limit - change_rate) {
			if (Auto_RPM < overheat) {
				Auto_RPM += change_rate;
			}
			else{
				Auto_RPM += overheat_rate;
			}
			
		}
		return Auto_RPM*Time.deltaTime;
	}

	public bool Auto_Deacceleration(float change_rate){
		// Returns true while still above the target, so a caller can repeat until false; the last
		// step may end below RPM_drop.
		if (Auto_RPM > RPM_drop) {
			Auto_RPM -= change_rate;
			return true;
		}
		else if(Auto_RPM <= RPM_drop){
			return false;
		}
		return false;
	}

	
	public void RPM_Drop (float previous_gear, float present_gear,float sprocket_ratio, float rpm){


		// Sets the revs to fall to after a shift by the ratio of gears, for example 1.5 to 1.0 at
		// 9000 gives 6000; sprocket_ratio and rpm are not used.
		RPM_drop = present_gear/previous_gear*Auto_RPM;

	}




}
