// Substituto de UnityEngine.Social / UnityEngine.SocialPlatforms e do plug-in Play Games
// (GooglePlayGames.PlayGamesPlatform). Social.Active comeca numa plataforma que nao conecta
// ninguem; PlayGamesPlatform.Activate poe o Play Games: o login funciona (com rede), e os placares
// e conquistas enviados ficam em PlayGames.json na pasta de dados e voltam ao carregar.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { AllTime }

    public interface ILocalUser
    {
        bool authenticated { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        bool completed { get; }
    }

    public interface IScore
    {
        long value { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        TimeScope timeScope { get; set; }
        IScore localUserScore { get; }
        void SetUserFilter(string[] userIDs);
        void LoadScores(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadAchievements(Action<IAchievement[]> callback);
        ILeaderboard CreateLeaderboard();
        void ReportProgress(string id, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
    }

    /// <summary>A plataforma padrao: ninguem conecta, nada e enviado.</summary>
    internal class PlataformaLocal : ISocialPlatform, ILocalUser, ILeaderboard, IScore
    {
        public ILocalUser localUser => this;
        public bool authenticated => false;
        public string id { get; set; } = "";
        public TimeScope timeScope { get; set; }
        public IScore localUserScore => this;
        public long value => 0;
        public void Authenticate(Action<bool> callback) => callback(false);
        public void LoadAchievements(Action<IAchievement[]> callback) => callback(new IAchievement[0]);
        public ILeaderboard CreateLeaderboard() => new PlataformaLocal();
        public void SetUserFilter(string[] userIDs) { }
        public void LoadScores(Action<bool> callback) => callback(false);
        public void ReportProgress(string id, double progress, Action<bool> callback) => callback(false);
        public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
        public void ShowAchievementsUI() => Console.WriteLine("[social] nenhum usuario conectado");
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active = new PlataformaLocal();
        public static ILocalUser localUser => Active.localUser;
        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
        public static ILeaderboard CreateLeaderboard() => Active.CreateLeaderboard();
        public static void ReportProgress(string id, double progress, Action<bool> callback) => Active.ReportProgress(id, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        class Dados
        {
            public HashSet<string> conquistas = new HashSet<string>();
            public Dictionary<string, long> placares = new Dictionary<string, long>();
        }

        class Conquista : IAchievement
        {
            public string id { get; set; }
            public bool completed => true;
        }

        class Placar : ILeaderboard, IScore
        {
            public string id { get; set; }
            public TimeScope timeScope { get; set; }
            public IScore localUserScore => this;
            public long value { get; set; }
            public void SetUserFilter(string[] userIDs) { }

            /// <summary>
            /// Fills only the local user's score from PlayGames.json, 0 when none was sent;
            /// timeScope and the user filter are ignored, and no other players' scores are loaded,
            /// unlike a real leaderboard.
            /// </summary>
            public void LoadScores(Action<bool> callback)
            {
                if (!Instance.authenticated) { callback(false); return; }
                value = Instance.Carregar().placares.TryGetValue(id, out long v) ? v : 0;
                callback(true);
            }
        }

        static PlayGamesPlatform instancia;
        public static PlayGamesPlatform Instance => instancia ??= new PlayGamesPlatform();

        public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);

        public bool authenticated { get; private set; }
        public string id => authenticated ? "jogador-local" : "";
        public ILocalUser localUser => this;

        static string Arquivo => Path.Combine(Motor.PastaDeDados, "PlayGames.json");

        Dados Carregar() => File.Exists(Arquivo) ? JsonConvert.DeserializeObject<Dados>(File.ReadAllText(Arquivo)) : new Dados();

        void Gravar(Action<Dados> mudar, Action<bool> callback)
        {
            if (!authenticated) { callback(false); return; }
            var d = Carregar();
            mudar(d);
            File.WriteAllText(Arquivo, JsonConvert.SerializeObject(d));
            callback(true);
        }

        /// <summary>Precisa de rede.</summary>
        public void Authenticate(Action<bool> callback)
        {
            // Succeeds whenever the network is reachable, with no sign-in dialog, unlike the Play
            // Games plug-in, which signs in a Google account; the player id is then the fixed
            // jogador-local.
            authenticated = Application.internetReachability != NetworkReachability.NotReachable;
            Console.WriteLine(authenticated ? "[Play Games] conectado" : "[Play Games] sem rede");
            callback(authenticated);
        }

        public void SignOut()
        {
            authenticated = false;
            Console.WriteLine("[Play Games] desconectado");
        }

        /// <summary>
        /// Returns only unlocked achievements, each one completed, while Play Games lists every
        /// achievement of the game with its state.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback) =>
            callback(authenticated ? Carregar().conquistas.Select(c => (IAchievement)new Conquista { id = c }).ToArray() : new IAchievement[0]);

        public ILeaderboard CreateLeaderboard() => new Placar();

        /// <summary>Com 100% a conquista fica desbloqueada.</summary>
        public void ReportProgress(string id, double progress, Action<bool> callback) =>
            Gravar(d => { if (progress >= 100) d.conquistas.Add(id); }, callback);

        /// <summary>O placar guarda o melhor resultado.</summary>
        public void ReportScore(long score, string board, Action<bool> callback) =>
            Gravar(d => d.placares[board] = Math.Max(score, d.placares.TryGetValue(board, out long v) ? v : 0), callback);

        /// <summary>
        /// Prints the unlocked ids instead of opening the Play Games achievements screen.
        /// </summary>
        public void ShowAchievementsUI() =>
            Console.WriteLine("[Play Games] conquistas: " + string.Join(", ", Carregar().conquistas));

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine("[Play Games] placar " + board + ": " + (Carregar().placares.TryGetValue(board, out long v) ? v : 0));
    }
}
