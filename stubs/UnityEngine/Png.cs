// Parte do substituto de ScreenCapture: um PNG em branco (a arte que falta e um espaco vazio).
using System;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Makes a blank white PNG of the given size, where Unity's ScreenCapture would save the
    /// rendered frame.
    /// </summary>
    internal static class Png
    {
        /// <summary>Tons de cinza de 1 bit, todos brancos.</summary>
        internal static byte[] Branco(int largura, int altura)
        {
            var saida = new MemoryStream();
            saida.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var cabecalho = new byte[13];
            EscreverInt(cabecalho, 0, largura);
            EscreverInt(cabecalho, 4, altura);
            cabecalho[8] = 1;
            Bloco(saida, "IHDR", cabecalho);
            var linha = new byte[1 + (largura + 7) / 8];
            Array.Fill(linha, (byte)0xFF, 1, linha.Length - 1);
            var dados = new MemoryStream();
            using (var z = new ZLibStream(dados, CompressionLevel.Fastest, true))
                for (int y = 0; y < altura; y++) z.Write(linha);
            Bloco(saida, "IDAT", dados.ToArray());
            Bloco(saida, "IEND", new byte[0]);
            return saida.ToArray();
        }

        static void Bloco(Stream s, string tipo, byte[] dados)
        {
            var tamanho = new byte[4];
            EscreverInt(tamanho, 0, dados.Length);
            s.Write(tamanho);
            byte[] corpo = new byte[4 + dados.Length];
            Encoding.ASCII.GetBytes(tipo).CopyTo(corpo, 0);
            dados.CopyTo(corpo, 4);
            s.Write(corpo);
            var crc = new byte[4];
            EscreverInt(crc, 0, (int)Crc32.HashToUInt32(corpo));
            s.Write(crc);
        }

        static void EscreverInt(byte[] b, int i, int v)
        {
            b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v;
        }
    }
}
