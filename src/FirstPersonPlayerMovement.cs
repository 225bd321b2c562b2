using System.Collections;
using UnityEngine;

/// <summary>
/// Requires a CharacterController because every frame moves the player through it, both for input
/// and for gravity.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class FirstPersonPlayerMovement : MonoBehaviour
{
    private MasterManager _masterManager;
    private UI_Manager _UI_Manager;

    [Header("Camera Movement")]
    [SerializeField][Range(1, 500)] float _mouseSensitivityX = 100f;
    [SerializeField][Range(1, 500)] float _mouseSensitivityY = 100f;
    [SerializeField] private Transform _playerCamera; // Reference to the player's camera
    [SerializeField] float _rotationSmoothing = 10f; // Smoothing factor for camera rotation

    [SerializeField] bool _enableHeadBobbing = true; // Toggle head bobbing
    [SerializeField] float _bobFrequency = 2f;  // Controls the speed of the head bobbing for the players view
    [SerializeField] float _bobMagnitude = 0.05f; // Controls the magnitude of the head bobbing for the players view

    public Vector3 _originalCameraPosition { get; private set; }
    private float _currentXRotation, _currentYRotation;

    [Header("Player Movement")]
    [SerializeField] private float _baseSpeed = 6f; // Set player walk speed
    /// <summary>
    /// This stays 0 until the first CheckSprinting call, which sets it to either the walk speed or
    /// the sprint speed.
    /// </summary>
    [SerializeField] private float _finalSpeed; // Final players speed which will be changed through sprinting
    [SerializeField] private float _gravity = -9.81f;

    [Header("Sprint Controls")]
    [SerializeField] private float _sprintSpeedIncrease = 1.5f; // Increase speed while player is sprinting
    /// <summary>
    /// Inspector values that are copied into the private multipliers below only while sprinting
    /// with head bob on. When not sprinting, both multipliers go back to 1.
    /// </summary>
    [SerializeField] float _BobFrequencyMultiplyer = 1.5f; // NOTE: this is a multiplyer not a soley increasment method
    private float _bobFrequencyMultiplyer = 1.5f; // NOTE: this is a multiplyer not a soley increasment method
    [SerializeField] float _BobMagnitudeMultiplyer = 1.5f; // NOTE: this is a multiplyer not a soley increasment method
    private float _bobMagnitudeMultiplyer = 1.5f; // NOTE: this is a multiplyer not a soley increasment method

    [Header("Stamina Stats")]
    [SerializeField] private int _maxStamina = 100;         // Maximum stamina
    /// <summary>
    /// Set to _maxStamina in Start, so the Inspector value only shows the live amount.
    /// </summary>
    [SerializeField] private float _currentStamina;         // set to max stamina - thats all this feild is for xD
    [SerializeField] private float _staminaRegenRate = 10f;  // How fast stamina regenerates per second
    [SerializeField] private float _staminaDepletionRate = 20f;  // How fast stamina depletes per second
    private bool _canSprint = true;

    /// <summary>
    /// Reports stamina for saving. Current stamina is rounded to two decimal places, and
    /// _masterManager must be set by Start before this is called.
    /// </summary>
    public void GetPlayerStaminaStats(out float maxStamina, out float currentStamina)
    {
        maxStamina = _maxStamina;
        currentStamina = _masterManager.RoundTo2DP(_currentStamina);
    }

    // Movement Info
    private CharacterController _controller;

    // Declaring variables used to help with movment controls
    private float _xRotation; // Tracks vertical camera rotation
    private Vector3 _velocity; // Velicty of the player    
    /// <summary>
    /// Becomes true only when both movement axes are exactly 0. The animation speed and the arm
    /// state are driven from this flag.
    /// </summary>
    public bool IsIdle { get; private set; } // If FALSE - aka Moving
    public bool IsSprinting { get; private set; }

    // Used for sprinting controls 
    private bool _sprintOnCooldown = false; // Checks if player can sprint OR is on sprint cooldown



    public Vector3 GetPlayerVelocity()
    {
        return _velocity;
    }

    private void Start()
    {
        _masterManager = MasterManager.Instance;
        _UI_Manager = UI_Manager.Instance;

        // Starts full, so sprinting is possible at once.
        _currentStamina = _maxStamina;

        _controller = GetComponent<CharacterController>();
        // Records the camera rest position that head bob moves around and returns to.
        _originalCameraPosition = _playerCamera.localPosition;

        Cursor.lockState = CursorLockMode.Locked; // Lock the cursor
        Cursor.visible = false; // Hide the cursor
    }

    private void Update()
    {

        float mouseX = Input.GetAxis("Mouse X") * _mouseSensitivityX * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * _mouseSensitivityY * Time.deltaTime;

        // Mouse Y is subtracted so that moving the mouse up pitches the view up. Pitch is clamped
        // between -80 looking up and 60 looking down.
        _xRotation -= mouseY;
        _xRotation = Mathf.Clamp(_xRotation, -80f, 60f); // Limits vertical movement

        // The pitch is smoothed toward the target, but yaw below is applied directly with no
        // smoothing.
        _currentXRotation = Mathf.Lerp(_currentXRotation, _xRotation, _rotationSmoothing * Time.deltaTime); // Smooth camera rotation
        _playerCamera.localRotation = Quaternion.Euler(_currentXRotation, 0, 0);

        // Rotate the player horizontally
        _currentYRotation += mouseX;
        transform.rotation = Quaternion.Euler(0, _currentYRotation, 0);

        // Handles camera head bobbing
        if (_enableHeadBobbing)
            HandleCameraHeadBob();


        // Momvement controls for player
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        // Checks if the player is idling
        // If this is true the movement speed used by the arms animation lowers to 0
        //    - If false :- will either face the player walk speed by default
        //    - OR the sprint speed if sprint key is being pressed
        if (x == 0 && z == 0) { IsIdle = true; } else { IsIdle = false; }

        // Runs before the move so that _finalSpeed for this frame reflects the sprint state.
        CheckSprinting();

        Vector3 move = transform.right * x + transform.forward * z;

        _controller.Move(move * _finalSpeed * Time.deltaTime);


        // Gravity
        if (_controller.isGrounded && _velocity.y < 0)
        {
            // A small downward pull is used instead of 0 so that isGrounded stays true on the next
            // frame.
            _velocity.y = -2f; // Keeps player grounded
        }

        _velocity.y += _gravity * Time.deltaTime;
        // Velocity is multiplied by deltaTime twice in total, once when gravity is added and once
        // here, so the fall accelerates.
        _controller.Move(_velocity * Time.deltaTime);
    }

    private void CheckSprinting()
    {
        // While the cooldown coroutine runs, sprint state and stamina regeneration are not touched
        // here. The coroutine drives both.
        if (_sprintOnCooldown) // 'If true'  (aka. - On sprint cooldown)
            return;

        if (Input.GetKey(KeyCode.LeftShift) && _currentStamina > 0 && _canSprint)  { IsSprinting = true; } // If player presses Left Shift - aka sprint key
        else { IsSprinting = false; }

        if (IsSprinting) // Sprinting = True
        {
            // Example: 6 * 1.5 gives a sprint speed of 9.
            _finalSpeed = _baseSpeed * _sprintSpeedIncrease; // Update speed value
            if (_enableHeadBobbing) // If Head bobbing is enabled
            {
                _bobFrequencyMultiplyer = _BobFrequencyMultiplyer;   // Update bob frequency
                _bobMagnitudeMultiplyer = _BobMagnitudeMultiplyer;   // Update head bobbing magnitude
            }

            DepleateStamina();  // Call Depleate Stamina
        }

        
        else // Sprinting = False
        {
            StopSprinting(); // Player is stopping sprint - Update values to match 

            _bobFrequencyMultiplyer = 1f;
            _bobMagnitudeMultiplyer = 1f;

            RegenerateStamina();  // Call Regenerate Stamina
        }
    }

    private void StopSprinting()
    {
        IsSprinting = false; // Sprinting is now false
        _finalSpeed = _baseSpeed; // Reset base speed
        _bobFrequencyMultiplyer = 1f;
        _bobMagnitudeMultiplyer = 1f;
    }

    private void DepleateStamina()
    {
        _currentStamina -= _staminaDepletionRate * Time.deltaTime;
        // Clamps at 0 so the UI never shows negative stamina.
        if (_currentStamina <= 0)
        {
            _currentStamina = 0;
        }
        UpdateUI();
        // Empty stamina locks sprinting and starts the cooldown. Since _sprintOnCooldown is then
        // set, this branch is not reached again until the cooldown ends.
        if (_currentStamina <= 0)
        {
            _canSprint = false;
            StartCoroutine(StartStaminaCooldown());
        }
    }

    private void RegenerateStamina()
    {
        _currentStamina += _staminaRegenRate * Time.deltaTime;
        if (_currentStamina > _maxStamina)
        {
            _currentStamina = _maxStamina;
        }
        UpdateUI();
    }

    /// <summary>
    /// Blocks sprinting until the realtime wait and the regeneration up to 10% are both finished,
    /// then unlocks it.
    /// </summary>
    IEnumerator StartStaminaCooldown() //used to pause all sprit/restoring actions during a cool down period
    {
        _sprintOnCooldown = true;
        StopSprinting();
        yield return StartCoroutine(StaminaCooldown());
        _canSprint = true;
        _sprintOnCooldown = false;
    }
    IEnumerator StaminaCooldown()
    {
        // Uses realtime, so the 2 second pause runs even when timeScale is 0.
        yield return new WaitForSecondsRealtime(2f);
        // Regenerates each frame until stamina rises above 10% of the maximum, which is 10 for a
        // maximum of 100.
        while (_currentStamina <= _maxStamina * 0.1f)
        {
            RegenerateStamina();
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// The amount is added or subtracted with no limit, and current stamina is not clamped to the
    /// new maximum here.
    /// </summary>
    public void ChangeMaxStamina(int amount, bool isDecrease = false)
    {
        if (isDecrease)
        {
            _maxStamina -= amount;
        }
        else
        {
            _maxStamina += amount;
        }
        UpdateUI();
    }

    private void UpdateUI()
    {
        if (_UI_Manager != null)
        {
            _UI_Manager.SetStamina(_currentStamina, _maxStamina);
        }
    }

    // Head Bobbing
    private void HandleCameraHeadBob()
    {
        Vector3 movement = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        // The 0.1 dead zone keeps small leftover axis values from starting the bob.
        if (movement.magnitude > 0.1f) // Player movement producing head bobbing
        {
            // A sine wave over Time.time. With the defaults, sprinting gives a frequency of 2*1.5
            // = 3 and an amplitude of 0.05*1.5 = 0.075.
            float bobOffset = Mathf.Sin(Time.time * (_bobFrequency * _bobFrequencyMultiplyer)) * (_bobMagnitude * _bobMagnitudeMultiplyer);
            _playerCamera.localPosition = Vector3.Lerp(_playerCamera.localPosition, _originalCameraPosition + new Vector3(0, bobOffset, 0), _rotationSmoothing * Time.deltaTime);
        } // If player is not moving - interpolate camera position back to original position
        else
        {
            _playerCamera.localPosition = Vector3.Lerp(_playerCamera.localPosition, _originalCameraPosition, _rotationSmoothing * Time.deltaTime);
        }
    }


}
