/*
 * Follows the controlled character each frame, easing the camera toward a point offset by -15 on z
 * using SmoothDamp with a very short smoothing time.
 */
using UnityEngine;
public class CameraContorl : MonoBehaviour
{
    private Camera mainCamera;
    public float smoothTime = 0.01f;
    private Vector3 cameraVelocity = Vector3.zero;
    void Start()
    {
        mainCamera = Camera.main;
    }

    
    void Update()
    {
        if(GameManager.manager.charactor!=null)
        {
            transform.position = Vector3.SmoothDamp(transform.position ,GameManager.manager.charactor.transform.position + new Vector3(0, 0, -15), ref cameraVelocity, smoothTime);
        }
    }
}
