/*
 * Creates the generated input actions and binds OnFoot button events to the player's other
 * components. It also polls the movement and look axes every frame. The map's enabled state
 * follows this component's enabled state.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class InputManager : MonoBehaviour
{
    private PlayerInput playerInput;
    private PlayerInput.OnFootActions onFoot;

    private PlayerMotor motor;
    private PlayerLook look;

    private Camswap ads;

    private WeaponSwap WS;

    private GunCheck GC;

    

    

    
    /// <summary>
    /// Awake runs before OnEnable, so onFoot is assigned before Enable is called on it. Every
    /// target component is looked up on this same GameObject.
    /// </summary>
    private void Awake()
    {
        playerInput = new PlayerInput();
        onFoot = playerInput.OnFoot;
        motor = GetComponent<PlayerMotor>();
        look = GetComponent<PlayerLook>();
        ads = GetComponent<Camswap>();
        WS = GetComponent<WeaponSwap>();
        GC = GetComponent<GunCheck>();
        // Press and release each call Camswap, and each call flips its onoff flag once.
        onFoot.ADS.performed += ctx => ads.functOnoffADS();
        onFoot.ADS.canceled += ctx => ads.functOnoffNoADS();

        onFoot.FIRE.performed += ctx => GC._GunCheck();
        onFoot.FIRE.canceled += ctx => GC.StopFire();

        onFoot.Jump.performed += ctx => motor.Jump();

        onFoot.Weapon1.performed += ctx => WS.InputWeapon1();
        onFoot.Weapon2.performed += ctx => WS.InputWeapon2();
        onFoot.Weapon3.performed += ctx => WS.InputWeapon3();
    }

    /// <summary>
    /// Movement is read in FixedUpdate, while look is read in LateUpdate, after the frame's other
    /// Update calls.
    /// </summary>
    private void FixedUpdate()
    {
        motor.ProcessMove((onFoot.Movement.ReadValue<Vector2>()));
    }

    private void LateUpdate()
    {
        look.ProcessLook(onFoot.Look.ReadValue<Vector2>());
    }

    private void OnEnable()
    {
        onFoot.Enable();
    }
    private void OnDisable()
    {
        onFoot.Disable();
    }




}
