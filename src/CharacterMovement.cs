using UnityEngine;

public class CharacterMovement : MonoBehaviour {

	private CharacterController controller;
	private Vector3 temp = Vector3.zero;
	private Vector3 forward;
	public float speed = 10.0f;
	
	private float currentSpeed;
	
	public float rotateSpeed = 2.0f;
	
	public float jumpSpeed = 5.0f;
	
	// SimpleMove drops any upward speed, so Move is given it, lowered by gravity until the ground is met
	private float verticalSpeed;
	// a press shows in one rendered frame only, which a physics step may not fall in
	private bool jumpPressed;
	
	public float val;
	
	private InputType.Type inputType;

	// Use this for initialization
	void Start () {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}
	
	public InputType.Type GetInput()
	{
		return inputType;
	}

	void Update () {
		if(Input.GetButtonDown("Jump"))
			jumpPressed = true;
	}

	void FixedUpdate () {
		forward = transform.TransformDirection(Vector3.forward);
		
		if(controller.isGrounded)
			verticalSpeed = 0;
		
		if(jumpPressed){
			jumpPressed = false;
			verticalSpeed = jumpSpeed;
		}
		verticalSpeed -= 9.8f * Time.deltaTime;
		
		currentSpeed = speed;
		
		forward = forward * currentSpeed;
		forward.y = verticalSpeed;
		controller.Move(forward * Time.deltaTime);
		
		temp.x = 0;
		temp.y = Input.GetAxis("Horizontal") * rotateSpeed;
		temp.z = 0;
		
		transform.Rotate(temp);
		
		inputType = DetectInput();
	}
	
	private InputType.Type DetectInput()
	{
		int inputList = 0;
		
		if(Input.GetAxis("Horizontal") > 0)
		{
			// Left and right are exclusive here, and at most one of boost, brake and jump is set,
			// in that order of priority.
			inputList |= (int)InputType.Type.TURN_RIGHT;
		}
		else if(Input.GetAxis("Horizontal") < 0)
		{
			inputList |= (int)InputType.Type.TURN_LEFT;
		}
		
		if(Input.GetButton("Fire1"))
		{
			inputList |= (int)InputType.Type.BOOST;
		}
		else if(Input.GetButton("Fire2"))
		{
			inputList |= (int)InputType.Type.BRAKE;
		}
		else if(Input.GetButton("Jump"))
		{
			inputList |= (int)InputType.Type.JUMP;
		}

		// The combined bits are cast back to Type, so the value may not match any named member.
		return (InputType.Type)inputList;
	}
}
