/*
 * Checks the Play Games login, achievements and leaderboard through the game's console log, and
 * the restoring of the record from the leaderboard. The restore uses a save folder whose
 * PlayerPrefs.json has been deleted.
 */
using System.IO;
using Xunit;

namespace Jogo.Tests
{
    public class SocialTests
    {
        [Fact]
        public void PlayGamesConectaRecebeConquistaEPlacarESincronizaDepoisDeApagarOSave()
        {
            string dados;
            int pontos;
            using (var s = new Sessao())
            {
                dados = s.Dados;
                // The splash is waited out by hand, so that the connect button can be pressed
                // instead of the dismissal that NoMenu does.
                s.Executar("segundos 5", "clicar btConectarSocial");
                Assert.Contains("msgConectandoSocial: Connecting to Google Games", s.Tela);
                s.Executar("segundos 1");
                Assert.Contains("msgConectandoSocial: Connected", s.Tela);
                s.Executar("segundos 3");
                Assert.DoesNotContain("msgConectandoSocial", s.Tela);
                s.NaFase().AcertarAte(100);
                s.Errar();
                pontos = s.Numero("pontosFinal");
                s.Executar("clicar btConquistas");
                Assert.Contains("[Play Games] conquistas: ACHIEVEMENT_LOGISTICS_INTERN_ID", s.Saida);
                s.Executar("clicar btPlacares");
                // The leaderboard entry carries the exact final score of the match.
                Assert.Contains("[Play Games] placar GOOGLE_PLAY_LEADERBOARD_ID_PORTO: " + pontos, s.Saida);
            }
            // Deleting this file wipes the local record but keeps the folder, so the next session
            // starts with a record of 0.
            File.Delete(Path.Combine(dados, "PlayerPrefs.json"));
            using (var s = new Sessao(dados).NoMenu())
            {
                Assert.Equal(0, s.Numero("recordeNivel"));
                // Turning social on again and waiting 3 seconds brings the leaderboard score back
                // as the map record, along with its first star.
                s.Executar("clicar btOpcoes", "clicar checkboxSocial", "segundos 3", "clicar btFecharOpcoes");
                Assert.Equal(pontos, s.Numero("recordeNivel"));
                Assert.Contains("estrela1: (estrela)", s.Tela);
                s.Executar("clicar btOpcoes", "clicar checkboxSocial");
                Assert.Contains("[Play Games] desconectado", s.Saida);
                Assert.False(UnityEngine.Social.localUser.authenticated);
            }
        }

        [Fact]
        public void SemLoginNenhumaConquistaEOsBotoesSociaisSomem()
        {
            // This session dismisses the login invite in NoMenu, so no sign-in ever happens.
            using var s = new Sessao().NoMenu().NaFase();
            s.AcertarAte(100);
            s.Errar();
            Assert.DoesNotContain("btConquistas", s.Tela);
            Assert.DoesNotContain("[Play Games]", s.Saida);
        }
    }
}
