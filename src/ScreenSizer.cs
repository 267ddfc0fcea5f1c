/*
 * Singleton that measures the main camera's visible area in world units, on Awake or from the
 * context menu.
 */
using UnityEngine;

public class ScreenSizer : MonoBehaviour
{
    public Vector2 screenSizeInWorld;
    
    [HideInInspector]
    public Camera mainCamera;

    public static ScreenSizer instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        
        // This also runs on a duplicate, because Destroy is deferred.
        CalculateSize();
    }


    [ContextMenu("Calculate size")]
    void CalculateSize()
    {
        mainCamera = Camera.main;
        
        Vector2 minVect = mainCamera.ViewportToWorldPoint(new Vector3(0,0,0));
        Vector2 maxVect = mainCamera.ViewportToWorldPoint(new Vector3(1,1,0));

        // Difference between the viewport corners. An orthographic camera with size 5 at a 16:9
        // aspect gives about 17.78 by 10.
        screenSizeInWorld = new Vector2(maxVect.x - minVect.x, maxVect.y - minVect.y);
    }
}
