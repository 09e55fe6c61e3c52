/*
 * Lets DestroyAPS, PlayEffect and PlaySound be called directly on a GameObject. Each call is
 * forwarded unchanged to the matching static PoolingSystem method.
 */
using UnityEngine;

public static class PoolingSystemExtensions
{
	public static void DestroyAPS(this GameObject myobject)
	{
		PoolingSystem.DestroyAPS(myobject);
	}

	public static void PlayEffect(this GameObject particleEffect, int particlesAmount)
	{
		PoolingSystem.PlayEffect(particleEffect, particlesAmount);
	}

	public static void PlaySound(this GameObject soundSource)
	{
		PoolingSystem.PlaySound(soundSource);
	}
}
