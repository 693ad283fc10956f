using UnityEngine;

/// <summary>
/// Garage indicators that Litatko puts on each aircraft. Engine shows or hides the object and
/// triggers "Schovej" on animator when a run starts.
/// </summary>
[RequireComponent(typeof(Animator))]
public class Ukazatele : MonoBehaviour
{
	[HideInInspector]
	public Animator animator;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}
}
