/*
 * Sets a 60 fps target and turns off vSync, which Unity otherwise lets override targetFrameRate.
 */
using UnityEngine;

public class ConfigManager : MonoBehaviour
{
    private void Awake()
    {
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;
    }
}
