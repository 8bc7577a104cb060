using UnityEngine;

/// <summary>
/// The start of the game.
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
}
