using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start of the game. It sits in the first scene and stays across scenes.
/// </summary>
public class MainManager : MonoBehaviour
{
    /// <summary>
    /// The user as the server knows it.
    /// </summary>
    public class UserData
    {
        public string GenerateId;
    }

    public static UserData User = new UserData();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // A new player gets an id of its own.
        if (string.IsNullOrEmpty(SaveData.GenerateId))
        {
            SaveData.GenerateId = Guid.NewGuid().ToString("N");
            PlayerPrefs.Save();
        }
        User.GenerateId = SaveData.GenerateId;

        Language.SetLanguage();
    }

    void Start()
    {
        SceneManager.LoadScene(SceneName.Title.ToString());
    }
}
