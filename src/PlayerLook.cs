using UnityEngine;
using Cinemachine;
using TMPro;
using UnityEngine.UI;

public class PlayerLook : MonoBehaviour
{
    public CinemachineVirtualCamera cam;
    float xRotation = 0f;
    public float xSensitivity;
    public float ySensitivity;
    public float lookSensitivity;

    private void Start()
    {
        Cursor.visible = false; //hides the cursor.
        Cursor.lockState = CursorLockMode.Locked;//locks the mouse cursor with the center of the screen
    }
    public void ProcessLook(Vector2 input)
    {
        float mouseX = input.x;
        float mouseY = input.y;

        //Calculate camera rotation for looking up and down
        xRotation -= (mouseY * Time.deltaTime) * ySensitivity;
        xRotation = Mathf.Clamp(xRotation, -80f, 80f);
        cam.transform.localRotation = Quaternion.Euler(xRotation, 0f, 0);


        //Rotate Player to look left and right
        transform.Rotate(Vector3.up * (mouseX * Time.deltaTime) * xSensitivity);
    }
}
