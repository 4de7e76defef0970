/*
 * Type test on a Component: true if it is T or derives from T.
 */
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTweenAnimationExtensions
	{
		public static bool IsSameOrSubclassOf<T>(this Component t)
		{
			return t is T;
		}
	}
}
