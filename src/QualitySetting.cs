using UnityEngine;

public class QualitySetting : MonoBehaviour
{
    /// <summary>
    /// Applies the saved quality level, the middle one until another is saved.
    /// </summary>
    public void Start()
    {
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualityLevel", 2));
    }
}
