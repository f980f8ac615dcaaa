/*
 * Returns true only for a carrier-data or local-network route; Unity's reachability describes the
 * route, not whether a server answers.
 */
using UnityEngine;

public class Internal : MonoBehaviour {
	public static bool isConnectInternal()
	{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				return false;
			}
			
			if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				return true;
			}
		
		return false;
	}
}
