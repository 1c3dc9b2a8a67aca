// Substituto do motor (UnityEngine): Time, Input, KeyCode, Application, SystemLanguage,
// NetworkReachability, Screen, SystemInfo, Handheld, Debug, PlayerPrefs, JsonUtility, Resources,
// TextAsset, WWW e ScreenCapture. As configuracoes sao variaveis de ambiente lidas onde servem.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double tempo;
        public static float deltaTime { get; private set; }
        public static float time => (float)tempo;
        public static float timeScale = 1;

        /// <summary>Um quadro fixo de 1/targetFrameRate segundos (60 por padrao), escalado por timeScale.</summary>
        internal static void Avancar()
        {
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            deltaTime = timeScale / fps;
            tempo += deltaTime;
        }
    }

    public enum KeyCode { Escape, Pause, H, Joystick1Button0 }

    /// <summary>O hospedeiro aperta teclas e o botao Horizontal para um quadro.</summary>
    public static class Input
    {
        static HashSet<KeyCode> teclas = new HashSet<KeyCode>();
        static float eixo;

        public static void Pressionar(KeyCode tecla) => teclas.Add(tecla);
        public static void MoverEixo(float valor) => eixo = valor;
        internal static void Limpar() { teclas.Clear(); eixo = 0; }

        public static bool GetKeyDown(KeyCode tecla) => teclas.Contains(tecla);
        /// <summary>
        /// Unlike Unity, this stub returns false for any name other than "Horizontal" instead of
        /// throwing for an undefined button, and it returns true on every frame the axis is nonzero
        /// rather than only on the frame the button goes down.
        /// </summary>
        public static bool GetButtonDown(string nome) => nome == "Horizontal" && eixo != 0;
        public static float GetAxis(string nome) => nome == "Horizontal" ? eixo : 0;

        /// <summary>JOGO_CONTROLE: o nome do controle conectado, se houver.</summary>
        public static string[] GetJoystickNames()
        {
            string nome = Environment.GetEnvironmentVariable("JOGO_CONTROLE");
            return string.IsNullOrEmpty(nome) ? new string[0] : new[] { nome };
        }
    }

    public enum SystemLanguage { English, Portuguese, Spanish, Japanese, Unknown }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LowMemoryCallback();
        public static event LowMemoryCallback lowMemory;
        public static int targetFrameRate = -1;

        /// <summary>Segue LANG (pt_BR.UTF-8, es_ES, ja_JP...).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = (Environment.GetEnvironmentVariable("LANG") ?? "") + "  ";
                switch (lang.Substring(0, 2))
                {
                    case "pt": return SystemLanguage.Portuguese;
                    case "es": return SystemLanguage.Spanish;
                    case "ja": return SystemLanguage.Japanese;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>JOGO_OFFLINE=1 tira o aparelho da rede.</summary>
        public static NetworkReachability internetReachability =>
            Environment.GetEnvironmentVariable("JOGO_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Console.WriteLine("[abrir] " + url);

        public static void Quit() { Console.WriteLine("[aplicativo encerrado]"); Motor.Encerrado = true; }

        /// <summary>O aparelho avisa que falta memoria.</summary>
        public static void AvisarPoucaMemoria() => lowMemory?.Invoke();
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed at 1920x1080 in this stub, while Unity reports the real window
        /// size. CaptureScreenshot multiplies these values.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class SystemInfo
    {
        /// <summary>JOGO_MODELO: o modelo do aparelho.</summary>
        public static string deviceModel => Environment.GetEnvironmentVariable("JOGO_MODELO") ?? "PC";
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[vibra]");
    }

    public static class Debug
    {
        public static void Log(object msg) => Console.WriteLine("[log] " + msg);
        public static void LogError(object msg) => Console.WriteLine("[erro] " + msg);
        public static void LogException(Exception e) => Console.WriteLine("[excecao] " + e);
    }

    /// <summary>Guardadas em PlayerPrefs.json na pasta de dados, gravado em Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> valores;

        static string Arquivo => Path.Combine(Motor.PastaDeDados, "PlayerPrefs.json");

        static Dictionary<string, object> Valores
        {
            get
            {
                if (valores == null)
                    valores = File.Exists(Arquivo)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(Arquivo))
                        : new Dictionary<string, object>();
                return valores;
            }
        }

        public static bool HasKey(string chave) => Valores.ContainsKey(chave);
        public static int GetInt(string chave) => Valores.TryGetValue(chave, out var v) && !(v is string) ? Convert.ToInt32(v) : 0;
        public static string GetString(string chave) => Valores.TryGetValue(chave, out var v) ? v as string ?? "" : "";
        public static void SetInt(string chave, int valor) => Valores[chave] = valor;
        public static void SetString(string chave, string valor) => Valores[chave] = valor;
        public static void Save() => File.WriteAllText(Arquivo, JsonConvert.SerializeObject(Valores));
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Um prefab registrado pelo hospedeiro, senao um texto em Resources/caminho.* ao lado do programa.</summary>
        public static Object Load(string caminho)
        {
            if (Motor.recursos.TryGetValue(caminho, out var obj)) return obj;
            string pasta = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(caminho));
            string arquivo = Directory.Exists(pasta)
                ? Directory.GetFiles(pasta, Path.GetFileName(caminho) + ".*").FirstOrDefault() : null;
            return arquivo == null ? null : new TextAsset { name = Path.GetFileName(caminho), text = File.ReadAllText(arquivo) };
        }

        /// <summary>
        /// The body is empty and it returns nothing. Unity unloads unused assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Um GET HTTP de verdade; HttpClient segue a configuracao http_proxy. Texto vazio se falhar.</summary>
    public class WWW
    {
        static HttpClient cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> pedido;

        public WWW(string url)
        {
            pedido = Application.internetReachability == NetworkReachability.NotReachable
                ? Task.FromException<string>(new HttpRequestException("offline")) : cliente.GetStringAsync(url);
        }

        /// <summary>O quadro espera a resposta, como uma rede rapida frente ao relogio do jogo.</summary>
        public bool isDone
        {
            get { try { pedido.Wait(); } catch (Exception) { } return true; }
        }

        public string text => isDone && pedido.IsCompletedSuccessfully ? pedido.Result : "";

        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
    }

    public static class ScreenCapture
    {
        /// <summary>Grava na pasta de dados um PNG em branco do tamanho da tela vezes superSize.</summary>
        public static void CaptureScreenshot(string arquivo, int superSize)
        {
            int w = Screen.width * superSize, h = Screen.height * superSize;
            string caminho = Path.Combine(Motor.PastaDeDados, arquivo);
            File.WriteAllBytes(caminho, Png.Branco(w, h));
            Console.WriteLine($"[captura] {caminho} ({w}x{h})");
        }
    }
}
