// Substituto do servidor time.php que MainMenuManager consulta: um servidor HTTP pequeno em
// 127.0.0.1 que responde a qualquer caminho com a data de hoje, '/', e a hora (2026-12-14/05:36:43),
// pelo relogio desta maquina. O jogo chega a ele pela configuracao http_proxy; a URL do codigo fica.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class ServidorHora : IDisposable
{
    readonly TcpListener ouvinte;

    public int Porta => ((IPEndPoint)ouvinte.LocalEndpoint).Port;

    /// <summary>Porta 0: o sistema escolhe uma livre.</summary>
    public ServidorHora(int porta)
    {
        ouvinte = new TcpListener(IPAddress.Loopback, porta);
        ouvinte.Start();
        _ = Atender();
    }

    async Task Atender()
    {
        while (true)
        {
            TcpClient cliente;
            try { cliente = await ouvinte.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Responder(cliente);
        }
    }

    static async Task Responder(TcpClient cliente)
    {
        using (cliente)
        {
            var rede = cliente.GetStream();
            var pedido = new StringBuilder();
            var buffer = new byte[1024];
            while (!pedido.ToString().Contains("\r\n\r\n"))
            {
                int n = await rede.ReadAsync(buffer, 0, buffer.Length);
                if (n == 0) return;
                pedido.Append(Encoding.ASCII.GetString(buffer, 0, n));
            }
            string corpo = DateTime.Now.ToString("yyyy-MM-dd/HH:mm:ss");
            byte[] resposta = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: "
                + corpo.Length + "\r\nConnection: close\r\n\r\n" + corpo);
            await rede.WriteAsync(resposta, 0, resposta.Length);
        }
    }

    public void Dispose() => ouvinte.Stop();

    /// <summary>HORA_PORTA ou o primeiro argumento: a porta (8089 por padrao).</summary>
    public static void Main(string[] args)
    {
        string porta = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("HORA_PORTA") ?? "8089";
        using var servidor = new ServidorHora(int.Parse(porta));
        Console.WriteLine("servidor da hora em 127.0.0.1:" + servidor.Porta);
        Task.Delay(-1).Wait();
    }
}
