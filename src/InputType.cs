using UnityEngine;

public class InputType : MonoBehaviour {
	/*
	 * This is used to detect the input from the player.
	 * USAGE:
	 * int inputList = 0;					This can be only used for inputs that don't require priority. This will catch all inputs. (e.g. TurnLeft and TurnRight can occur in the same frame)
	 * inputList |= (int)InputType.Type.TURN_LEFT 	This is used to add inputs to be caught.
	 * 										Alternatively, if the inputs are conflicting. Ex: BOOST and BRAKE, use this:
	 * 											
	 * if(InputType.Type.BOOST) 			This is used when Input priority must be used.
	 * else if(InputType.Type.BRAKE)		You need to but this after the BOOST part to ensure that if the player is boosting, BRAKE won't be catched.
	 * 
	 * (int)InputType.Type.JUMP				This returns the (int) number of the input.
	 */
	
	public enum Type {
		/// <summary>
		/// The flags are powers of two so they can be ORed. The value 1 is not used.
		/// </summary>
		NONE = 0,
		TURN_LEFT = 2,
		TURN_RIGHT = 4,
		BOOST = 8,
		BRAKE = 16,
		PUNCH = 32,
		JUMP = 64};
}
