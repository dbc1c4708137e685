using UnityEngine;

public class PlayerSpawnPoint : MonoBehaviour
{
	/// <summary>
	/// Runs in Awake so the main character is moved before any Start reads its position.
	/// </summary>
	private void Awake()
	{
        // Only the first object tagged MainCharacter is moved.
        GameObject mainCharacter = GameObject.FindGameObjectWithTag("MainCharacter");
		if (mainCharacter)
		{
			mainCharacter.transform.position = gameObject.transform.position;
		}
        else
        {
            Debug.LogWarning("Spawn Point can't find player (@Awake)");
        }
	}
}
