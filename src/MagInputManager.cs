/*
 * Creates a separate instance of the generated input actions. Its OnFoot map is enabled and
 * disabled together with this component.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class MagInputManager : MonoBehaviour
{
    private PlayerInput playerInput;
    private PlayerInput.OnFootActions onFoot;

    private PlayerMotor motor;
    private PlayerLook look;

    

    private void Awake()
    {
        // The map is built in Awake so it exists before OnEnable enables it.
        playerInput = new PlayerInput();
        onFoot = playerInput.OnFoot;

        
    }

    private void FixedUpdate()
    {
    }

    private void LateUpdate()
    {
    }

    private void OnEnable()
    {
        onFoot.Enable();
    }
    private void OnDisable()
    {
        onFoot.Disable();
    }

    private void OnHoldPerformed(InputAction.CallbackContext context)
    {
        Debug.Log("Button held");
    }
}
