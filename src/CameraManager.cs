/*
 * Drives the main camera each frame from the player's current state. Each state picks a target
 * local position, Euler angles and field of view from one of the CameraAttributes markers, and the
 * camera's local transform eases toward that target with per-axis SmoothDamp. Start places the
 * camera at the start marker. In START the camera eases toward the normal pose and starts the
 * countdown once it is close. The speed effect is shown only in TURBO while turbo gauge remains,
 * and the field of view moves by the vertical input, not by time.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	#region VARIABLES
	public GameObject speedEffect;
	
	public CameraAttributes CameraNormal;
	public CameraAttributes CameraNormalTurnLeft;
	public CameraAttributes CameraNormalTurnRight;
	public CameraAttributes CameraAccel;
	public CameraAttributes CameraAccelTurnLeft;
	public CameraAttributes CameraAccelTurnRight;
	public CameraAttributes CameraTurbo;
	public CameraAttributes CameraTurboTurnLeft;
	public CameraAttributes CameraTurboTurnRight;
	public CameraAttributes CameraJump;
	public CameraAttributes CameraKnocked;
	public CameraAttributes CameraStart;
	
	Transform normalPosTransform;
	Transform normalTurnLeftTransform;
	Transform normalTurnRightTransform;
	Transform accelPosTransform;
	Transform accelTurnLeftTransform;
	Transform accelTurnRightTransform;
	Transform turboPosTransform;
	Transform turboTurnLeftTransform;
	Transform turboTurnRightTransform;
	Transform jumpTransform;
	Transform knockedTransform;
	
	Transform currentTransform;	
	
	Camera mainCamera;
	SpeedStats playerSpeedStats;
	PlayerStateMaster playerStateMaster;
	
	BaseState state;
	
	public CountdownManager countdownManager;
	
	GameObject player;
	
	/// <summary>
	/// These are smoothing times in seconds for SmoothDamp; larger values give slower easing.
	/// </summary>
	public float smoothSpeed = 0.3f;
	public float smoothRotSpeed = 0.8f;
	
	/// <summary>
	/// Read each frame: hx is the raw horizontal axis, vx the smoothed vertical axis and tx the
	/// turbo axis.
	/// </summary>
	float hx;
	float vx;
	float tx;
	
	/// <summary>
	/// The targets persist across frames, so a branch that sets none of them keeps the previous
	/// target. For example, TURBO with tx at 0 sets none.
	/// </summary>
	Vector3 nextPos;
	Vector3 nextRot;
	
	float lerpForce;
	
	float currentSmoothPos;
	float currentSmoothRot;
	
	public float startSmoothPos;
	public float startSmoothRot;
	
	bool startCountdown;
	
	float nextFOV;
	
	#region INTERPOLATION
	public float time;
	/// <summary>
	/// Each of the six SmoothDamp calls keeps its own velocity between frames; sharing one variable
	/// would mix the axes.
	/// </summary>
	float vel;
	float vel2;
	float vel3;
	float vel4;
	float vel5;
	float vel6;
	#endregion
	
	#endregion
	#region INIT
	// Use this for initialization
	void Start () {
		AssignTransforms();
		GetPlayerComponents();
		
		mainCamera = Camera.mainCamera;
		currentTransform = Camera.mainCamera.transform;
		speedEffect.SetActiveRecursively(false);
		
		// Seeds the target from the camera's current pose before any state branch has set one.
		nextPos = currentTransform.localPosition;
		
		// Only the position comes from the start marker; the rotation is left as it was.
		mainCamera.transform.localPosition = CameraStart.transform.localPosition;
		
		startCountdown = true;
	}
	
	/// <summary>
	/// Caches every marker's transform except CameraStart's, which is read directly.
	/// </summary>
	void AssignTransforms()
	{
		normalPosTransform = CameraNormal.transform;
		normalTurnLeftTransform = CameraNormalTurnLeft.transform;
		normalTurnRightTransform = CameraNormalTurnRight.transform;
		
		accelPosTransform = CameraAccel.transform;
		accelTurnLeftTransform = CameraAccelTurnLeft.transform;
		accelTurnRightTransform = CameraAccelTurnRight.transform;
		
		turboPosTransform = CameraTurbo.transform;
		turboTurnLeftTransform = CameraTurboTurnLeft.transform;
		turboTurnRightTransform = CameraTurboTurnRight.transform;
		
		jumpTransform = CameraJump.transform;
		
		knockedTransform = CameraKnocked.transform;
	}
	
	void GetPlayerComponents()
	{
		// Needs an object tagged MainCharacter carrying SpeedStats and PlayerStateMaster;
		// UpdateCamera reads both every frame.
		player = GameObject.FindGameObjectWithTag("MainCharacter");
		playerSpeedStats = (SpeedStats)player.GetComponent(typeof(SpeedStats));
		playerStateMaster = (PlayerStateMaster)player.GetComponent(typeof(PlayerStateMaster));
	}
	#endregion
	#region UPDATES
	// Update is called once per frame
	void Update () {
		UpdateCamera();
	}
	
	
	void UpdateCamera()
	{
		state = playerStateMaster.currentState;

		// RACEOVER freezes the camera pose and leaves the speed effect as it was.
		if(state.Name == BaseState.RACEOVER)
		{
			return;
		}
		
		if(state.Name == BaseState.TURBO && playerSpeedStats.turboGauge > 0)
		{
			// Checking active first keeps the recursive toggle from running every frame.
			if(!speedEffect.active)
			{
				speedEffect.SetActiveRecursively(true);
			}
		}
		else
		{
			if(speedEffect.active)
			{
				speedEffect.SetActiveRecursively(false);
			}
		}
		
		hx = Input.GetAxisRaw("MorphHorizontal");
		vx = Input.GetAxis("MorphVertical");
		tx = Input.GetAxis("MorphTurbo");
		
		// Every state except START uses the default smoothing. START swaps in the start
		// values.
		currentSmoothPos = smoothSpeed;
		currentSmoothRot = smoothRotSpeed;
		
		

		// For states not listed here, the targets from the last listed state stay in place.
		switch(state.Name)
		{
			case BaseState.START:
				nextPos = normalPosTransform.localPosition;
				nextRot = normalPosTransform.localEulerAngles;
				nextFOV = CameraStart.FieldOfView;
				
				currentSmoothPos = startSmoothPos;
				currentSmoothRot = startSmoothRot;
				
				// The countdown starts once the camera has come to the normal pose. startCountdown
				// makes the countdown start only once.
				if(Vector3.Distance(nextPos,currentTransform.localPosition) < 0.1f && startCountdown)
				{
					startCountdown = false;
					countdownManager.play321GO(null);
				}
				
				break;
			case BaseState.IDLE:
				// The sign of hx picks the right, left or centre marker. GetAxisRaw gives the
				// unsmoothed value.
				if(hx > 0)
				{
					nextPos = normalTurnRightTransform.localPosition;
					nextRot = normalTurnRightTransform.localEulerAngles;
					nextFOV = CameraNormalTurnRight.FieldOfView;
				}
				else if(hx < 0)
				{
					nextPos = normalTurnLeftTransform.localPosition;
					nextRot = normalTurnLeftTransform.localEulerAngles;
					nextFOV = CameraNormalTurnLeft.FieldOfView;
				}
				else
				{
					nextPos = normalPosTransform.localPosition;
					nextRot = normalPosTransform.localEulerAngles;
					nextFOV = CameraNormal.FieldOfView;
				}
				lerpForce = Mathf.Abs(hx);
				break;
			// ACCEL and DECEL use the same accel markers.
			case BaseState.ACCEL:
				if(hx > 0)
				{
					nextPos = accelTurnRightTransform.localPosition;
					nextRot = accelTurnRightTransform.localEulerAngles;
					lerpForce = hx;
					nextFOV = CameraAccelTurnRight.FieldOfView;
				}
				else if(hx < 0)
				{
					nextPos = accelTurnLeftTransform.localPosition;
					nextRot = accelTurnLeftTransform.localEulerAngles;
					lerpForce = Mathf.Abs (hx);
					nextFOV = CameraAccelTurnLeft.FieldOfView;
				}
				else
				{
					nextPos = accelPosTransform.localPosition;
					nextRot = accelPosTransform.localEulerAngles;
					nextFOV = CameraAccel.FieldOfView;
				}
				break;
			case BaseState.DECEL:
				if(hx > 0)
				{
					nextPos = accelTurnRightTransform.localPosition;
					nextRot = accelTurnRightTransform.localEulerAngles;
					nextFOV = CameraAccelTurnRight.FieldOfView;
					lerpForce = hx;
				}
				else if(hx < 0)
				{
					nextPos = accelTurnLeftTransform.localPosition;
					nextRot = accelTurnLeftTransform.localEulerAngles;
					nextFOV = CameraAccelTurnLeft.FieldOfView;
					lerpForce = Mathf.Abs (hx);
				}
				else
				{
					nextPos = accelPosTransform.localPosition;
					nextRot = accelPosTransform.localEulerAngles;
					nextFOV = CameraAccel.FieldOfView;
				}
				break;
			case BaseState.TURBO:
				// With tx at 0, the previous targets stay. Entering TURBO from ACCEL without turbo
				// input therefore keeps the accel pose.
				if(tx > 0)
				{
					nextPos = turboPosTransform.localPosition;
					nextRot = turboPosTransform.localEulerAngles;
					nextFOV = CameraTurbo.FieldOfView;
				}
				lerpForce = tx;
				break;
			case BaseState.JUMP:
				nextPos = jumpTransform.localPosition;
				nextRot = jumpTransform.localEulerAngles;
				nextFOV = CameraJump.FieldOfView;
				// Forcing vx to 0 holds the field of view during JUMP.
				vx = 0;
				break;
			case BaseState.KNOCKED_L:
				nextPos = knockedTransform.localPosition;
				nextRot = knockedTransform.localEulerAngles;
				nextFOV = CameraKnocked.FieldOfView;
				break;
			case BaseState.KNOCKED_R:
				nextPos = knockedTransform.localPosition;
				nextRot = knockedTransform.localEulerAngles;
				nextFOV = CameraKnocked.FieldOfView;
				break;

		}
		
		
		// Each axis eases separately from the current local value toward the target.
		Vector3 nextTransformPos = currentTransform.localPosition;
		nextTransformPos.x = Mathf.SmoothDamp(nextTransformPos.x,nextPos.x,ref vel,currentSmoothPos);
		nextTransformPos.y = Mathf.SmoothDamp(nextTransformPos.y,nextPos.y,ref vel2,currentSmoothPos);
		nextTransformPos.z = Mathf.SmoothDamp(nextTransformPos.z,nextPos.z,ref vel3,currentSmoothPos);
		
		Vector3 nextTransformRot = currentTransform.localEulerAngles;
		// SmoothDampAngle takes the short way round 360: easing from 350 to 10 moves +20 degrees,
		// not -340.
		nextTransformRot.x = Mathf.SmoothDampAngle(nextTransformRot.x,nextRot.x,ref vel4,currentSmoothRot);
		nextTransformRot.y = Mathf.SmoothDampAngle(nextTransformRot.y,nextRot.y,ref vel5,currentSmoothRot);
		nextTransformRot.z = Mathf.SmoothDampAngle(nextTransformRot.z,nextRot.z,ref vel6,currentSmoothRot);
		
		time += Time.deltaTime * 10f;
		
		currentTransform.localPosition = nextTransformPos;
		currentTransform.localEulerAngles = nextTransformRot;
		
		// vx is the blend fraction. At 0 the field of view holds, at 1 it snaps to the target, and
		// negative values clamp to 0. For example, FOV 60, target 80 and vx 0.5 give 70.
		mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView,nextFOV,vx);
		
	}
	#endregion
	
	/// <summary>
	/// Blends the local pose of t1 toward t2 by value and writes it to final. Vector3.Slerp blends
	/// direction and length separately rather than along a straight line.
	/// </summary>
	void Interpolate(Transform t1, Transform t2, Transform final, float value)
	{
		final.localPosition = Vector3.Slerp(t1.localPosition,t2.localPosition,value);
		final.localRotation = Quaternion.Slerp(t1.localRotation,t2.localRotation,value);
	}
}
