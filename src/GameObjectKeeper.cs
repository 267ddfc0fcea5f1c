/*
 * Keeps this object across scene loads unless another Immortal-tagged object already has its name.
 * It also destroys the object whenever a newly loaded scene's build index is missing from
 * allowedLevels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameObjectKeeper : MonoBehaviour
{
    public int[] allowedLevels;
    
    private void Awake()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Immortal");
        
        int thisObjInstance = gameObject.GetInstanceID();

        for (int i = 0; i < gameObjects.Length; i++)
        {
            if (gameObjects[i].GetInstanceID() != thisObjInstance && gameObjects[i].name.Equals(gameObject.name))
            {
                // Destroy takes effect at the end of the frame, so the rest of Awake still runs,
                // and OnDestroy then removes the handler.
                Destroy(this.gameObject);
            }
        }
        
        DontDestroyOnLoad(gameObject);

        SceneManager.sceneLoaded += SceneLoaded;
    }

    private void SceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        bool isLevelAllowed = false;
        
        for (int i = 0; i < allowedLevels.Length; i++)
        {
            if (allowedLevels[i] == scene.buildIndex)
            {
                isLevelAllowed = true;
                break;
            }
        }

        // If allowedLevels is empty, the object is destroyed on the first scene load.
        if (!isLevelAllowed)
        {
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }
}
