/*
 * Exposes the play screen's UI_ToolInPlay through a static instance set in Awake.
 */
using UnityEngine;

public class GameUIManager : MonoBehaviour
{
    public static GameUIManager instance;
    public UI_ToolInPlay toolInPlay;

    void Awake()
    {
        instance = this;
    }
}
