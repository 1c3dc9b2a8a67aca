using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;
using UnityEngine.SocialPlatforms;

public class ConquistasManager
{
    private static ConquistasManager instance;

    private Conquista[] listaConquistas;

    private bool pronto;

    private ConquistasManager()
    {
        pronto = false;
        //Esta classe sera responsavel por gerenciar o acesso as conquistas
        //E tem tambem como obj ler o arquivo conquistas.xml de forma a habilitar 
        //Estas conquistas para o jogador.
        //Tambem implementa o conceito de singleton.
        TextAsset ta = Resources.Load("XML/conquistas") as TextAsset;
        if (ta != null)
        {
            // The XML is parsed from the loaded asset text, not from a file path; a null
            // XmlResolver stops the reader from fetching any external entity or DTD it references.
            XmlTextReader reader = new XmlTextReader(new StringReader(ta.text));
            reader.XmlResolver = null;
            const int TAMANHO_MAXIMO_DESTA_LISTA_DE_CONQUISTAS = 15;
            // Fixed capacity: a sixteenth Conquista element overflows the array and throws, and
            // fewer than fifteen leave null entries that the loops below dereference.
            listaConquistas = new Conquista[TAMANHO_MAXIMO_DESTA_LISTA_DE_CONQUISTAS];
            int count = 0;
            while (reader.Read())
            {
                // Read() visits every node, so a self-closing Conquista element is matched once;
                // an open/close pair would also match its end tag, where every attribute is null.
                if (reader.Name == "Conquista")
                {
                    Conquista c = new Conquista();
                    c.codigo = reader.GetAttribute("codigo");
                    c.nomeNivel = reader.GetAttribute("nivel");
                    // int.Parse throws when "valor" is missing or not a number, which aborts the
                    // constructor with pronto still false.
                    c.valor = int.Parse(reader.GetAttribute("valor"));
                    c.codigoGameCenter = reader.GetAttribute("codigoGameCenter");
                    c.codigoGoogleGames = reader.GetAttribute("codigoGoogleGames");
                    string tipo = reader.GetAttribute("tipo");
                    // A missing "tipo" attribute throws here; an unrecognised value leaves the
                    // enum's default in c.tipo.
                    if (tipo.Equals("estrelas"))
                    {
                        c.tipo = TipoConquista.ESTRELAS;
                    }
                    else if (tipo.Equals("noturno"))
                    {
                        c.tipo = TipoConquista.NOTURNO;
                    }
                    listaConquistas[count] = c;
                    count++;
                }
            }
            // Set only after the whole file has parsed; if the asset is missing, listaConquistas
            // stays null and the checks below return early.
            pronto = true;
        }
    }

    //implementacao do padrao singleton.
    public static ConquistasManager GetInstance()
    {
        // Lazy and not thread-safe; intended for calls from Unity's main thread.
        if (instance == null)
        {
            instance = new ConquistasManager();
        }
        return instance;
    }

    //Este metodo eh bem simples, verifica se as condicoes 
    //Para ganhar alguma conquista foram alcancadas, e
    //caso isso tenha acontecido, desbloqueia a conquista
    //Normalmente este metodo eh chamado pelo GameManager
    //No termino de cada nivel/partida
    public void VerificarDesempenho(string nivel, bool deNoite, int pontos, int estrelasConquistadas)
    {
        // Also covers the case where the asset was missing and nothing was loaded.
        if (!pronto || listaConquistas == null) { return; }
        if (!Social.localUser.authenticated) { return; }

        // Walks the full fixed-size array, so an unfilled slot makes c null and c.nomeNivel
        // throws.
        for (int i = 0; i < listaConquistas.Length; i++)
        {
            Conquista c = listaConquistas[i];
            if (c.nomeNivel.Equals(nivel))
            {
                if (c.tipo == TipoConquista.ESTRELAS)
                {
                    // Star goals are cumulative: with 3 stars earned, goals with valor 1, 2 and 3
                    // for this level all unlock.
                    if (estrelasConquistadas >= c.valor)
                    {
                        DesbloquearConquista(c);
                    }
                }
                else if (c.tipo == TipoConquista.NOTURNO)
                {
                    // Night goals count only in night matches and compare raw points, not stars.
                    if (deNoite)
                    {
                        if (pontos >= c.valor)
                        {
                            DesbloquearConquista(c);
                        }
                    }
                }

            }
        }
    }

    //Este metodo recebe uma conquista como parametro e utiliza o send analytics helper pra
    //envisr ao servico o codigo da conquista desbloqueada, depois disso tenta
    //desbloquear a conquista na plataforma social vigente (GameCenter ou GoogleGames)
    private void DesbloquearConquista(Conquista conquista)
    {
        // Checked again because this method may be called apart from VerificarDesempenho.
        if (Social.localUser.authenticated)
        {
            AnalyticsHelper.DesbloqueouConquista(conquista.codigo);

            //Reporta o progresso na plataforma social que etsah sendo jogada
            Social.ReportProgress(conquista.GetCodigoDaPlataformaSocial(), 100.0f, (bool result) => {});
        }
    }

    //Este metodo sincroniza os niveis desbloqueados com a conquista identificada por idSocial
    //na plataforma social (GameCenter ou GoogleGames), atualizando as estrelas do nivel
    //caso a conquista tenha mais estrelas que o nivel.
    public void SincronizarConquistas(string idSocial)
    {
        // Unlike VerificarDesempenho this does not look at pronto or authentication, only at
        // whether the list exists.
        if (listaConquistas != null)
        {
            PlayerInfo pInfo = PlayerInfo.GetInstance();
            List<NivelInfo> niveisDesbloqueados = pInfo.GetNiveisDesbloqueados();
            foreach (Conquista c in listaConquistas)
            {
                if (c.GetCodigoDaPlataformaSocial().Equals(idSocial))
                {
                    if (c.tipo == TipoConquista.ESTRELAS)
                    {
                        foreach (NivelInfo n in niveisDesbloqueados)
                        {
                            if (c.nomeNivel.Equals(n.nome))
                            {
                                // Only raises stars, never lowers them; the break stops after the
                                // first matching level that gets updated.
                                if (c.valor > n.estrelas)
                                {
                                    // Changes the NivelInfo in memory only; nothing here saves it.
                                    n.estrelas = c.valor;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
