/*
 * Picks an index with probability proportional to its weight by drawing a value between 0 and the
 * total and walking the running sum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomUtil {
    public RandomUtil() {
    }

	public static int RandomIndexByWeight( List<float> weights )
	{
		float total = 0;
		foreach( float weight in weights )
			total += weight;
			
		float result = UnityEngine.Random.Range(0,total);
		float checkval = 0;
		for (int i = 0; i < weights.Count; i++) {
			checkval += weights[i];
			if(result <= checkval) {	
				return i;
			}
		}
		
		// Reached when no running sum covers the draw, e.g. for an empty list.
		return 0;
	}
}
