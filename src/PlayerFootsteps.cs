/*
 * Plays footstep sounds and pushes light rigidbodies from CharacterController hits: each
 * floor-like hit while grounded picks clips by the surface tag and a speed band, and the step flag
 * allows one step sound per clip-length interval.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Player))]
public class PlayerFootsteps : MonoBehaviour
{
	[SerializeField]
	private AudioSource audioSource;

	private PlayerMovement movement;
	private FootStepsData data;

	private void Start()
	{
		movement = GetComponent<Player>().Movement;
		data = GetComponent<Player>().GetPlayerData().stepsData;
		step = true;
    }

    void StartAudioCoroutine(float speed, AudioClip[] clips)
    {
		FootStepsWalkSpeed walkSpeed = data.walkSpeed;
		FootStepsAudioVolume volume = data.audioVolume;
		FootStepsAudioLength length = data.audioLength;
		
		// Bands: at least minRun is run, minWalk up to minRun is walk, and minCrouch up to minWalk
		// is crouch; below minCrouch nothing plays and step stays true.
		if (speed >= walkSpeed.minRun)
		{
			StartCoroutine(Step(clips, volume.run, length.run));
		}
		else if (speed >= walkSpeed.minWalk && speed < walkSpeed.minRun)
		{
			StartCoroutine(Step(clips, volume.walk, length.walk));
		}
		else if (speed >= walkSpeed.minCrouch && speed < walkSpeed.minWalk)
		{
			StartCoroutine(Step(clips, volume.crouch, length.crouch));
		}
	}

	IEnumerator Step(AudioClip[] clips, float audioVolume, float audioStepLength)
	{
		step = false;

		audioSource.PlayOneShot(clips[Random.Range(0, clips.Length)], audioVolume);

		yield return new WaitForSeconds(audioStepLength);

		step = true;
	}
	
	private bool step = true;
	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
        float speed = movement.GetVelocity().magnitude;

		Rigidbody body = hit.collider.attachedRigidbody;
		// Only non-kinematic bodies under mass 10 are pushed, horizontally, by five times the move
		// direction on each hit.
		if (body != null && !body.isKinematic && body.mass < 10)
		{
			Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
			body.velocity += pushDir * 5;
		}

		if (!step)
			return;

		// A normal y above 0.3 excludes walls and steep slopes.
		if (movement.IsGrounded() && hit.normal.y > 0.3f)
		{
			string surface = hit.collider.gameObject.tag;
			StartAudioCoroutine(speed, data.GetClipsByTag(surface));
		}
	}
}
