using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jogo.Tests
{
    /// <summary>
    /// Uma execucao do jogo como um processo novo: o estado estatico do motor, do jogo e do inicio volta ao
    /// de partida, as configuracoes vem do teste, e os comandos sao os do inicio.
    /// </summary>
    public sealed class Sessao : IDisposable
    {
        /// <summary>A porta do servidor da hora (http_proxy), fixa para o processo de testes.</summary>
        public static readonly int PortaHora = PortaLivre();
        readonly StringWriter saida = new StringWriter();
        readonly TextWriter original = Console.Out;
        public readonly string Dados;

        static int PortaLivre()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + porta);
            return porta;
        }

        public Sessao(string dados = null, string loja = null, string modelo = null, string controle = null,
            bool offline = false, string lang = "en_US.UTF-8", Action antes = null)
        {
            Dados = dados ?? Path.Combine(Path.GetTempPath(), "jogo-testes", Guid.NewGuid().ToString("N"));
            Reiniciar();
            Environment.SetEnvironmentVariable("JOGO_DADOS", Dados);
            Environment.SetEnvironmentVariable("JOGO_LOJA", loja);
            Environment.SetEnvironmentVariable("JOGO_MODELO", modelo);
            Environment.SetEnvironmentVariable("JOGO_CONTROLE", controle);
            Environment.SetEnvironmentVariable("JOGO_OFFLINE", offline ? "1" : null);
            Environment.SetEnvironmentVariable("LANG", lang);
            Console.SetOut(saida);
            antes?.Invoke();
            Programa.Iniciar();
        }

        static Dictionary<FieldInfo, object> inicial;

        /// <summary>
        /// Os campos estaticos voltam ao valor de um processo novo, guardado antes de o jogo rodar; uma colecao
        /// que comecava vazia volta nova e vazia.
        /// </summary>
        static void Reiniciar()
        {
            if (inicial == null)
            {
                inicial = new Dictionary<FieldInfo, object>();
                foreach (var a in new[] { typeof(Motor).Assembly, typeof(GameManager).Assembly, typeof(Programa).Assembly })
                    foreach (var t in a.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<")))
                        foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsLiteral && !f.IsInitOnly) inicial[f] = f.GetValue(null);
            }
            foreach (var (f, v) in inicial)
                f.SetValue(null, v is System.Collections.IEnumerable e && !(v is string) && !(v is Array) && !e.GetEnumerator().MoveNext()
                    ? Activator.CreateInstance(v.GetType()) : v);
        }

        /// <summary>Roda os comandos e devolve o que foi impresso por eles.</summary>
        public string Executar(params string[] comandos)
        {
            var s = saida.GetStringBuilder();
            int inicio = s.Length;
            foreach (var c in comandos) Programa.Executar(c);
            return s.ToString(inicio, s.Length - inicio);
        }

        public string Tela => Jogo.Tela.Montar();
        public string Saida => saida.ToString();
        public string Cena => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        /// <summary>Do splash ao menu, respondendo ao convite do Play Games quando ele aparece.</summary>
        public Sessao NoMenu()
        {
            Executar("segundos 5");
            if (Tela.Contains("[btAgoraNao]")) Executar("clicar btAgoraNao");
            Assert.Equal("Menu", Cena);
            return this;
        }

        /// <summary>Do menu para a fase escolhida.</summary>
        public Sessao NaFase()
        {
            Executar("clicar btConfirmar", "segundos 1.5");
            return this;
        }

        /// <summary>O proximo veiculo ou item: o lado da tela e, num item, o tipo.</summary>
        public string ProximoCompleto => Tela.Split('\n').First(l => l.Contains("proximos:")).Split(':')[1].Split(',')[0].Trim();

        /// <summary>O lado da tela do proximo veiculo.</summary>
        public string Proximo => ProximoCompleto.Split(' ')[0];

        /// <summary>Aperta o lado certo n vezes.</summary>
        public void Acertar(int n)
        {
            for (int i = 0; i < n; i++) Executar("clicar " + (Proximo == "direita" ? "btDireita" : "btEsquerda"));
        }

        /// <summary>O numero na linha "rotulo: N" da tela, ou -1 se ela nao esta na tela.</summary>
        public int Numero(string rotulo)
        {
            string linha = Tela.Split('\n').FirstOrDefault(l => l.StartsWith("  " + rotulo + ": "));
            return linha == null ? -1 : int.Parse(linha.Substring(rotulo.Length + 4).Split(' ', '%')[0]);
        }

        /// <summary>Joga certo ate a pontuacao; no modo automatico de um item, deixa o jogo jogar.</summary>
        public void AcertarAte(int alvo)
        {
            for (int i = 0; Numero("acertos") < alvo; i++)
            {
                Assert.True(i < 5000 && Numero("acertos") >= 0, "a partida acabou antes de " + alvo);
                if (Tela.Contains("[btDireita]")) Acertar(1);
                else Executar("quadros 6");
            }
        }

        /// <summary>Aperta o lado errado, esperando o fim do modo automatico de um item.</summary>
        public void Errar()
        {
            for (int i = 0; i < 200 && !Tela.Contains("[btDireita]"); i++) Executar("quadros 6");
            Executar("clicar " + (Proximo == "direita" ? "btEsquerda" : "btDireita"));
        }


        public void Dispose()
        {
            Motor.Encerrar();
            Console.SetOut(original);
        }
    }
}
