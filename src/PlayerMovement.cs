using UnityEngine;

public class PlayerMovement : MonoBehaviour {
    public float speed = 6f;            // The speed that the player will move at.
    public bool canMove = true;
	private bool moving;
    private Vector3 movement;           // The vector to store the direction of the player's movement.
    private Animator anim;              // Reference to the animator component.
    private Rigidbody playerRigidbody;  // Reference to the player's rigidbody.
    private int floorMask;              // A layer mask so that a ray can be cast just at gameobjects on the floor layer.

    private float camRayLength = 100f;  // The length of the ray from the camera into the scene.


    private void Awake()
    {
        floorMask = LayerMask.GetMask("Terrain");
        anim = GetComponent<Animator>();
        playerRigidbody = GetComponent<Rigidbody>();
    }

    void Update() {
        if (moving && Time.timeScale != 0 && !SoundController.Instance.IsPlayingByIndex((int) SoundController.Sound.FOOTSTEP)) {
            SoundController.Instance.PlaySoundByIndex((int) SoundController.Sound.FOOTSTEP);
        }
    }

    private void FixedUpdate()
    {
        // Create a ray from the mouse cursor on screen in the direction of the camera.
        Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Create a RaycastHit variable to store information about what was hit by the ray.
        RaycastHit floorHit;

        // Perform the raycast and if it hits something on the floor layer...
        if (Physics.Raycast(camRay, out floorHit, camRayLength, floorMask))
        {
            // Create a vector from the player to the point on the floor the raycast from the mouse hit.
            Vector3 playerToMouse = floorHit.point - transform.position;

            // Ensure the vector is entirely along the floor plane.
            playerToMouse.y = 0f;

            // Create a quaternion (rotation) based on looking down the vector from the player to the mouse.
            Quaternion newRotation = Quaternion.LookRotation(playerToMouse);

            float h = playerToMouse.x;
            float v = playerToMouse.z;

            // Set the player's rotation to this new rotation.
            if (Input.GetKey(KeyCode.Mouse0) && canMove)
            {
                playerRigidbody.MoveRotation(newRotation);
                Move(h, v);
				moving = true;
                Animating(h, v);
            }
            else {
                Animating(0, 0);
				moving = false;
			}
            
        }
        else {
            Animating(0, 0);
			moving = false;
		}
    }

    private void Move(float h, float v)
    {
        // Set the movement vector based on the axis input.
        movement.Set(h, 0f, v);

        // Normalise the movement vector and make it proportional to the speed per second.
        movement = movement.normalized * speed * Time.deltaTime;

        // Move the player to it's current position plus the movement.
        playerRigidbody.MovePosition(transform.position + movement);
    }

    private void Animating(float h, float v)
    {
        // Create a boolean that is true if either of the input axes is non-zero.
        bool walking = h != 0f || v != 0f;

        // Tell the animator whether or not the player is walking.
        anim.SetBool("walk", walking);
    }

    private void freezeConstraints() {
        playerRigidbody.constraints = RigidbodyConstraints.FreezePositionX |
            RigidbodyConstraints.FreezePositionZ |
            RigidbodyConstraints.FreezeRotationX |
            RigidbodyConstraints.FreezeRotationY |
            RigidbodyConstraints.FreezeRotationZ;
    }
}
