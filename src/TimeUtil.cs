/*
 * Formats a seconds count as zero-padded MM:SS; hours are split off and dropped, so 3725 seconds
 * gives "02:05".
 */
using UnityEngine;

public class TimeUtil
{

	public static string FormatTime(float val){
		int hours = Mathf.FloorToInt(val / 60 / 60);
		
		val-=  hours*60*60;
		
		int minutes = Mathf.FloorToInt(val / 60);
		val -= minutes *60;
		
		int seconds = Mathf.FloorToInt(val);

		return pad(minutes)+":"+pad(seconds);
	}
	
	private static string pad(int val){
		if(val == 0) {
			return "00";
		} else if (val <10) {
			return "0"+val;
		}
		return val.ToString();
	}
	
	
}
