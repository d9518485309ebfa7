using UnityEngine;

public class LevelButtonManager : MonoBehaviour
{
    // three map pieces of 43 buttons
    public const int levelCount = 129;
}
