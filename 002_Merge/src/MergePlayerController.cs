using UnityEngine;
using Merge;

/// <summary>
/// Moves a CharacterController relative to the facing of the child MergeCameraController, from the
/// first gamepad when one is connected and from arrow keys or Merge inputs otherwise.
/// </summary>
public class MergePlayerController : MonoBehaviour {

	public float speed = 1.5f;
	Transform CameraControllerPivot;
	public float jumpSpeed = 10.0f;
	public float gravity = 10.0f;
	public bool allowJump = false;
	private Vector3 moveDirection = Vector3.zero;
	CharacterController character;
	float ydirection=0;
	float xdirection=0;

	void Start () 
	{
		CameraControllerPivot = GetComponentInChildren<MergeCameraController>().gameObject.transform;
		character = transform.GetComponent<CharacterController>();
	}
	
	void Update () 
	{
		if(MSDK.Instance.IsControllerConnected ())
		{
			ydirection = MSDK.Instance.GetController(0).GetAxis("Vertical");
			xdirection = MSDK.Instance.GetController(0).GetAxis("Horizontal");
		}
		else
		{
			// With allowJump off, Merge input 0 walks backward; with it on, the same input jumps
			// instead.
			if(Input.GetKey(KeyCode.UpArrow) || MergeInput.GetInput(1))
				ydirection = 1;
			else if(Input.GetKey(KeyCode.DownArrow) || (!allowJump && MergeInput.GetInput(0)))
				ydirection = -1;
			else
				ydirection =0;
				
			if(Input.GetKey(KeyCode.RightArrow))
				xdirection = 1;
			else if(Input.GetKey(KeyCode.LeftArrow))
				xdirection = -1;
			else
				xdirection=0;
		}
		
		// Only the horizontal parts of the pivot's axes are used, so looking up or down does not
		// change speed. The sum is not normalized, so a diagonal goes about 1.41 times as fast as
		// a straight move.
		// The vertical speed carries over while airborne, so a jump rises and falls over frames.
		moveDirection=new Vector3(CameraControllerPivot.forward.x*ydirection,character.isGrounded ? 0 : moveDirection.y,CameraControllerPivot.forward.z*ydirection);
		moveDirection+=new Vector3(CameraControllerPivot.right.x*xdirection,0,CameraControllerPivot.right.z*xdirection);

		Debug.DrawRay(transform.position,CameraControllerPivot.forward,Color.green);

		character.SimpleMove(moveDirection*speed);
			
		if (allowJump) 
		{
			if(Input.GetKeyDown(KeyCode.Space) || MergeInput.GetInputDown(0))
			{
				if(character.isGrounded)
				moveDirection.y=jumpSpeed;
			}
		}

		moveDirection.y -= gravity * Time.deltaTime;
			
		// SimpleMove has moved it sideways, so Move takes only the vertical part.
		character.Move(new Vector3(0, moveDirection.y, 0) * Time.deltaTime);
	}	
}
