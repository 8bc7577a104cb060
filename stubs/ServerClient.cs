// Stand-in for the game server and its client library (one library; the game's code names it under
// JALNEDOR). What the client sends is kept as the server's side, one JSON record a call, in
// server.jsonl under persistentDataPath, so that a run can read what was sent. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace JALNEDOR
{
    /// <summary>The server's side: the records it was sent.</summary>
    public static class Server
    {
        public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "server.jsonl"); } }

        internal static void Keep(string call, Dictionary<string, object> values)
        {
            var record = new Dictionary<string, object> { ["call"] = call, ["time"] = DateTime.Now.ToString("s") };
            foreach (var v in values) record[v.Key] = v.Value;
            File.AppendAllText(FilePath, JsonSerializer.Serialize(record) + "\n");
        }

        /// <summary>The records kept, oldest first.</summary>
        public static List<Dictionary<string, JsonElement>> Records()
        {
            if (!File.Exists(FilePath)) return new List<Dictionary<string, JsonElement>>();
            return File.ReadAllLines(FilePath).Where(l => l.Length > 0)
                .Select(l => JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(l)).ToList();
        }
    }

    public static class GameHistory
    {
        public static void InsertDiamondUse(string itemName, int itemSubType, int price, int resultDiamonds, int resultServCount,
            string errorMessage = "", Action onSuccess = null, Action onError = null)
        {
            Server.Keep("InsertDiamondUse", new Dictionary<string, object> { ["itemName"] = itemName, ["itemSubType"] = itemSubType,
                ["price"] = price, ["resultDiamonds"] = resultDiamonds, ["resultServCount"] = resultServCount, ["errorMessage"] = errorMessage });
            onSuccess?.Invoke();
        }

        public static void InsertGameNormal(int enemyId, int playerRacketId, string setPoint, int result, int playTime,
            string errorMessage = "", Action onSuccess = null, Action onError = null)
        {
            Server.Keep("InsertGameNormal", new Dictionary<string, object> { ["enemyId"] = enemyId, ["playerRacketId"] = playerRacketId,
                ["setPoint"] = setPoint, ["result"] = result, ["playTime"] = playTime });
            onSuccess?.Invoke();
        }

        public static void InsertGameFree(int enemyId, int playerRacketId, string setPoint, int result, int playTime, int difficulty, int pointsSetNumber,
            string errorMessage = "", Action onSuccess = null, Action onError = null)
        {
            Server.Keep("InsertGameFree", new Dictionary<string, object> { ["enemyId"] = enemyId, ["playerRacketId"] = playerRacketId,
                ["setPoint"] = setPoint, ["result"] = result, ["playTime"] = playTime, ["difficulty"] = difficulty, ["pointsSetNumber"] = pointsSetNumber });
            onSuccess?.Invoke();
        }

        public static void InsertGameChallenge(int gimmickNumber, int gimmickLevel, int playerRacketId, string setPoint, int result, int playTime,
            string errorMessage = "", Action onSuccess = null, Action onError = null)
        {
            Server.Keep("InsertGameChallenge", new Dictionary<string, object> { ["gimmickNumber"] = gimmickNumber, ["gimmickLevel"] = gimmickLevel,
                ["playerRacketId"] = playerRacketId, ["setPoint"] = setPoint, ["result"] = result, ["playTime"] = playTime });
            onSuccess?.Invoke();
        }

        public static void InsertGameStage(int stageNumber, int continueCount, int playerRacketId, string setPoint, int result, int playTime, int error,
            string errorMessage = "", Action onSuccess = null, Action onError = null)
        {
            Server.Keep("InsertGameStage", new Dictionary<string, object> { ["stageNumber"] = stageNumber, ["continueCount"] = continueCount,
                ["playerRacketId"] = playerRacketId, ["setPoint"] = setPoint, ["result"] = result, ["playTime"] = playTime, ["error"] = error });
            onSuccess?.Invoke();
        }

        public static void InsertGameTraining(int trainingId, int playerRacketId, int score, int result, int continueCount, int power, int spin, int control, int stamina, int error,
            string errorMessage = "", Action onSuccess = null, Action onError = null)
        {
            Server.Keep("InsertGameTraining", new Dictionary<string, object> { ["trainingId"] = trainingId, ["playerRacketId"] = playerRacketId,
                ["score"] = score, ["result"] = result, ["continueCount"] = continueCount, ["power"] = power, ["spin"] = spin,
                ["control"] = control, ["stamina"] = stamina, ["error"] = error });
            onSuccess?.Invoke();
        }
    }

    public static class UserDataManager
    {
        public class LoginUser
        {
            public string generateId;
        }

        public class LoginResponse
        {
            public string serverDateTime;
            public LoginUser user;
        }

        /// <summary>Answers with the server's time, and with the user record only while today's login bonus has not been taken.</summary>
        public static void Login(Action<LoginResponse> onSuccess, Action onError)
        {
            var records = Server.Records();
            string id = records.Where(r => r["call"].GetString() == "Login").Select(r => r["generateId"].GetString()).FirstOrDefault()
                ?? Guid.NewGuid().ToString("N");
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            bool taken = records.Any(r => r["call"].GetString() == "LoginGetSend" && r["time"].GetString().StartsWith(today));
            Server.Keep("Login", new Dictionary<string, object> { ["generateId"] = id });
            onSuccess?.Invoke(new LoginResponse
            {
                serverDateTime = DateTime.Now.ToString("s"),
                user = taken ? null : new LoginUser { generateId = id }
            });
        }

        /// <summary>Takes today's login bonus.</summary>
        public static void LoginGetSend(Action onSuccess, Action onError)
        {
            Server.Keep("LoginGetSend", new Dictionary<string, object>());
            onSuccess?.Invoke();
        }
    }
}

namespace JALNEDOR.TableTennis3DUser
{
    public static class TableTennis3DUserManager
    {
        public static void Send(Action onSuccess = null, Action onError = null)
        {
            Server.Keep("Send", new Dictionary<string, object>());
            onSuccess?.Invoke();
        }
    }
}
