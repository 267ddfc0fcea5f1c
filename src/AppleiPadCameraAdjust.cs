/*
 * On start, if the width-to-height ratio is below 1.4, applies the configured orthographic size
 * and framing screen X. A 4:3 screen (1.33) qualifies and a 16:9 screen (1.78) does not; the float
 * cast avoids integer division.
 */
using Cinemachine;
using UnityEngine;

public class AppleiPadCameraAdjust : MonoBehaviour {
    public CinemachineVirtualCamera virtualCamera;
    public float size = 10.5f, screenX = 0.2f;

    void Start() {
        if((float)Screen.width / Screen.height < 1.4f) {
            virtualCamera.m_Lens.OrthographicSize = size;
            virtualCamera.GetCinemachineComponent<CinemachineFramingTransposer>().m_ScreenX = screenX;
        }
    }
}
