/*
 * Builds one action map holding eight actions: a WASD composite for movement, the mouse delta for
 * looking, and six buttons. OnFoot hands out a small view whose properties find each action by
 * name in that map, and whose Enable and Disable switch the whole map.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The player's input actions, as Unity's generated wrapper holds them: the OnFoot action map, made
/// in code with its bindings.
/// </summary>
public class PlayerInput
{
    private readonly InputActionMap m_OnFoot = new InputActionMap("OnFoot");

    public PlayerInput()
    {
        // The composite's Up and Down parts give the y value, and Left and Right give the x value.
        m_OnFoot.AddAction("Movement").AddCompositeBinding("2DVector")
            .With("Up", "<Keyboard>/w")
            .With("Down", "<Keyboard>/s")
            .With("Left", "<Keyboard>/a")
            .With("Right", "<Keyboard>/d");
        m_OnFoot.AddAction("Look", binding: "<Mouse>/delta");
        m_OnFoot.AddAction("Jump", binding: "<Keyboard>/space");
        m_OnFoot.AddAction("ADS", binding: "<Mouse>/rightButton");
        m_OnFoot.AddAction("FIRE", binding: "<Mouse>/leftButton");
        m_OnFoot.AddAction("Weapon1", binding: "<Keyboard>/1");
        m_OnFoot.AddAction("Weapon2", binding: "<Keyboard>/2");
        m_OnFoot.AddAction("Weapon3", binding: "<Keyboard>/3");
    }

    /// <summary>
    /// A new view on each access; every view wraps the same map, so enabling through one enables
    /// them all.
    /// </summary>
    public OnFootActions OnFoot => new OnFootActions(this);

    public struct OnFootActions
    {
        private PlayerInput m_Wrapper;
        public OnFootActions(PlayerInput wrapper) { m_Wrapper = wrapper; }
        public InputAction Movement => m_Wrapper.m_OnFoot["Movement"];
        public InputAction Look => m_Wrapper.m_OnFoot["Look"];
        public InputAction Jump => m_Wrapper.m_OnFoot["Jump"];
        public InputAction ADS => m_Wrapper.m_OnFoot["ADS"];
        public InputAction FIRE => m_Wrapper.m_OnFoot["FIRE"];
        public InputAction Weapon1 => m_Wrapper.m_OnFoot["Weapon1"];
        public InputAction Weapon2 => m_Wrapper.m_OnFoot["Weapon2"];
        public InputAction Weapon3 => m_Wrapper.m_OnFoot["Weapon3"];
        public void Enable() { m_Wrapper.m_OnFoot.Enable(); }
        public void Disable() { m_Wrapper.m_OnFoot.Disable(); }
    }
}
