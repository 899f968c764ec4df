/*
 * An asset that defines one achievement by its type, its identifier and a target value.
 */
using UnityEngine;

namespace PlatformIntegration
{
	[CreateAssetMenu(fileName = "Achievement", menuName="Platform Integration/Achievement", order=0)]
	public class PlatformAchievements : ScriptableObject 
	{
		public AchievementType type;
		public string identifier;
		public int targetValue;
	}
}
