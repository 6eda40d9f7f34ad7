/*
 * Moves a CharacterController from axis input, with Shift to run, jumping from the ground and
 * gravity, and turns the body toward the input direction. Each frame a sphere check at groundCheck
 * sets isGrounded. Then the horizontal move is applied, the vertical velocity is added to and
 * applied in a second Move, the body is rotated, the run speed is chosen and the animator receives
 * the input amount.
 */
using UnityEngine;
using System;

public class playerMovement : MonoBehaviour
{
    public float speed = 12f;
    public float jumpHeight = 3f;
    public float runMultiplier = 2f;

    public Animator animator;

    public CharacterController controller;
    public Transform groundCheck;
    public float gravity = -9.81f;
    public float groundDistance = 0.1f;
    public LayerMask groundMask;
    Vector3 velocity;
    bool isGrounded;
    bool jump;

    /// <summary>
    /// realSpeed is the speed actually used. It is set at the end of Update, so pressing Shift
    /// takes effect from the next frame.
    /// </summary>
    float realSpeed;

    void Start()
    {
        realSpeed = speed;
    }
    // Update is called once per frame
    void Update()
    {

        // get input
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
        // The jump flag skips this reset on the frame after a jump, while the ground sphere may
        // still touch the ground, so the jump velocity is not lost.
        if (isGrounded && !jump)
        {
            // A small downward value keeps the controller pressed to the ground instead of
            // building up falling speed while standing.
            velocity.y = -0.01f;
        }

        jump = false;

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        // Movement is along world axes, not the body's facing. GetAxis gives -1 to 1 on each axis,
        // so a diagonal can have a length of up to about 1.41.
        Vector3 move = new Vector3(x, 0, z);

        controller.Move(move * realSpeed * Time.deltaTime);

        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            // With jumpHeight 3 and gravity -9.81, this gives sqrt(73.575) ≈ 8.58 units/s, which
            // peaks at about 8.58² / 19.62 ≈ 3.75 units.
            velocity.y = Mathf.Sqrt(jumpHeight * -2.5f * gravity);
            jump = true;
        }

        // The velocity gains gravity over time and is then moved by velocity × deltaTime, which
        // gives a curved rise and fall.
        velocity.y += gravity * Time.deltaTime;

        controller.Move(velocity * Time.deltaTime);

        RotatePlayer(x, z);

        if (Input.GetKey(KeyCode.LeftShift))
        {
            realSpeed = speed * runMultiplier;
        }
        else
        {
            realSpeed = speed;
        }
        // Speed is |x| + |z|, which ranges from 0 to 2 and does not change when running.
        animator.SetFloat("Speed", Math.Abs(x) + Math.Abs(z));
    }

    /// <summary>
    /// Each of the eight input directions has a target yaw: 0 for +z, 90 for +x, 180 for -z, 270
    /// for -x, and the diagonals halfway between. No input keeps the current yaw. Any nonzero axis
    /// value counts as a direction, even a small one while the axis eases back to zero.
    /// </summary>
    private void RotatePlayer(float x, float z)
    {
        // This is the fraction of the remaining angle covered per frame, so turn speed depends on
        // frame rate. From 0 with right held, the yaw goes to 22.5, then 39.375.
        float rotationSmooth = 0.25f;
        float angle = transform.eulerAngles.y;

        if (x > 0)
        {
            if (z == 0)
            {
                angle = Mathf.LerpAngle(
                    transform.eulerAngles.y,
                    90,
                    rotationSmooth
                );
            }
            else if (z > 0)
            {
                angle = Mathf.LerpAngle(
                    transform.eulerAngles.y,
                    45,
                    rotationSmooth
                );
            }
            else if (z < 0)
            {
                angle = Mathf.LerpAngle(
                    transform.eulerAngles.y,
                    135,
                    rotationSmooth
                );
            }
        }
        else if (x < 0)
        {
            if (z == 0)
            {
                angle = Mathf.LerpAngle(
                    transform.eulerAngles.y,
                    270,
                    rotationSmooth
                );
            }
            else if (z > 0)
            {
                angle = Mathf.LerpAngle(
                    transform.eulerAngles.y,
                    315,
                    rotationSmooth
                );
            }
            else if (z < 0)
            {
                angle = Mathf.LerpAngle(
                    transform.eulerAngles.y,
                    225,
                    rotationSmooth
                );
            }
        }
        else if (x == 0)
        {
            if (z > 0)
            {
                // LerpAngle takes the shorter way around, so from 350 it turns up through 360
                // rather than down through 180.
                angle = Mathf.LerpAngle(
                    transform.eulerAngles.y,
                    0,
                    rotationSmooth
                );
            }
            else if (z < 0)
            {
                angle = Mathf.LerpAngle(
                    transform.eulerAngles.y,
                    180,
                    rotationSmooth
                );
            }
        }
        // Pitch and roll are forced to 0, so only the yaw is kept.
        transform.eulerAngles = new Vector3(
            0,
            angle,
            0
        );
    }
}
