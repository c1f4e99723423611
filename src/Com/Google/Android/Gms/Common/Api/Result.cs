/*
 * Common result type whose only member returns its Status.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result 
	{
		Status getStatus ();
	}
}
