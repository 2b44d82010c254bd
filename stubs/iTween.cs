// Stand-in for the iTween animation library. No frames are drawn here, and a punch ends at the
// original scale, so PunchScale changes nothing.
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void PunchScale(GameObject target, Hashtable args) { }
}
