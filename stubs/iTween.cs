// Stand-in for iTween (not served), the tweening library: ScaleTo sets the target's scale to the x and y it
// is given at once; time and delay are not played out.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Vector3 scale = target.transform.localScale;
		target.transform.localScale = new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), scale.z);
	}
}
