/*
 * Drives the game from the console: Iniciar registers the scenes, starts "Splash" and prints the
 * help line and the first screen. Main then passes each input line to Executar until input ends or
 * Motor reports that it has ended, and calls Motor.Encerrar at the end. Executar turns one command
 * into input or messages, advances frames and prints Tela's text, except for commands that return
 * early.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Jogo
{
    /// <summary>O inicio: comeca no "Splash", le um comando por linha e imprime a tela depois de cada um.</summary>
    public static class Programa
    {
        const string Ajuda = "comandos: quadros N | segundos S | clicar NOME | tecla NOME | eixo -1|1 | fundo | frente | memoria | tela | sair";

        public static void Main()
        {
            Iniciar();
            string linha;
            // The loop ends either at end of input (ReadLine returns null) or when Motor.Encerrado
            // becomes true.
            while (!Motor.Encerrado && (linha = Console.ReadLine()) != null)
                Executar(linha);
            Motor.Encerrar();
        }

        public static void Iniciar()
        {
            // Scenes must be registered before Motor.Iniciar, which starts the scene by its name.
            Cenas.Registrar();
            Motor.Iniciar("Splash");
            Console.WriteLine(Ajuda);
            Console.Write(Tela.Montar());
        }

        static void Quadros(int n)
        {
            // Runs up to n frames, stopping early if Motor ends partway through.
            for (int i = 0; i < n && !Motor.Encerrado; i++) Motor.Quadro();
        }

        public static void Executar(string linha)
        {
            // The line splits into at most two parts, the command and the rest, so "clicar  btMenu
            // " gives the command "clicar" with argument "btMenu".
            string[] p = linha.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) return;
            string arg = p.Length > 1 ? p[1].Trim() : "";
            switch (p[0])
            {
                case "quadros": Quadros(int.Parse(arg)); break;
                case "segundos":
                    // Seconds are converted using targetFrameRate, or 60 when it is not set:
                    // "segundos 1.5" at 60 runs 90 frames; invariant culture requires a dot as the
                    // decimal separator.
                    int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                    Quadros((int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) * fps));
                    break;
                // Clicking and key presses each run one frame, so the screen printed afterwards
                // already reflects the change.
                case "clicar": Clicar(arg); Quadros(1); break;
                case "tecla":
                    // An unknown key name prints a message and returns without running a frame or
                    // printing the screen.
                    if (!Enum.TryParse(arg, out KeyCode tecla)) { Console.WriteLine("tecla desconhecida: " + arg); return; }
                    Input.Pressionar(tecla);
                    Quadros(1);
                    break;
                case "eixo": Input.MoverEixo(float.Parse(arg, CultureInfo.InvariantCulture)); Quadros(1); break;
                // "fundo" and "frente" send OnApplicationPause with true and false respectively.
                case "fundo": Motor.EnviarMensagem("OnApplicationPause", true); Quadros(1); break;
                case "frente": Motor.EnviarMensagem("OnApplicationPause", false); Quadros(1); break;
                case "memoria": Application.AvisarPoucaMemoria(); Quadros(1); break;
                case "tela": break;
                // "sair" returns without printing the screen.
                case "sair": Application.Quit(); return;
                default: Console.WriteLine(Ajuda); return;
            }
            Console.Write(Tela.Montar());
        }

        /// <summary>Um toque no botao ou na caixa ativa com esse nome.</summary>
        static void Clicar(string nome)
        {
            // Takes the first active object with that name that has a Button or a Toggle; among
            // duplicates, the order of Motor.Objetos decides which one is used.
            var go = Motor.Objetos.FirstOrDefault(o => o.name == nome && o.activeInHierarchy &&
                (o.GetComponent<Button>() != null || o.GetComponent<Toggle>() != null));
            if (go == null) { Console.WriteLine("nao ha na tela: " + nome); return; }
            try
            {
                var bt = go.GetComponent<Button>();
                var cx = go.GetComponent<Toggle>();
                // Since && binds tighter than ||, a non-interactable button or toggle is only
                // reported, and when an object has both components, the button takes precedence.
                if (bt != null && !bt.interactable || cx != null && !cx.interactable) Console.WriteLine(nome + " esta inativo");
                else if (bt != null) bt.onClick.Invoke();
                else cx.isOn = !cx.isOn;
            }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
