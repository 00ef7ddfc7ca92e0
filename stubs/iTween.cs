// Stand-in for iTween: MoveTo puts the object at "position" at once and sends "oncomplete" to
// "oncompletetarget"; ShakePosition leaves the object where it is.
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { easeInOutQuint }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.transform.position = (Vector3)args["position"];
		if (args.ContainsKey("oncomplete"))
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? target;
			receiver.SendMessage((string)args["oncomplete"]);
		}
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
	}
}
