using UnityEngine;

public class SceneManager : MonoBehaviour
{
    public static SceneManager instance;
    public SceneType nowScene;

    void Awake()
    {
        instance = this;
    }
}
