/*
 * Turns the current screen into text: a header with the scene name, then a depth-first walk of
 * every root object that prints the enabled texts, buttons, toggles, bars and sprites of active
 * objects. At night it adds the lit projectors, and during a level it adds the sides of the next
 * vehicles. Programa prints this after most commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Jogo
{
    /// <summary>A tela como texto: a cena, os textos, botoes, caixas e barras ativos, e numa fase as faixas dos proximos veiculos.</summary>
    public static class Tela
    {
        public static string Montar()
        {
            var s = new StringBuilder("=== " + SceneManager.GetActiveScene().name + " ===\n");
            // Roots are objects without a parent; ToList takes a snapshot before the walk starts.
            foreach (var raiz in Motor.Objetos.Where(o => o.transform.parent == null).ToList()) Descrever(raiz, s);
            // The night line lists the active children of the object that carries PiscaProjector,
            // for example ", projetorA, projetorC".
            if (LevelManager.EstaNoite()) s.Append("  noite: luzes acesas" + string.Concat(Motor.Objetos.Where(o => o.activeInHierarchy
                && o.transform.parent && o.transform.parent.GetComponent<PiscaProjector>()).Select(o => ", " + o.name)) + "\n");
            string faixas = Faixas();
            // Faixas returns null when there is no game manager, player or main camera; when no
            // slot is ahead it returns an empty string, and the line is printed with nothing after
            // it.
            if (faixas != null) s.Append("  proximos: " + faixas + "\n");
            return s.ToString();
        }

        static void Descrever(GameObject go, StringBuilder s)
        {
            // Skipping an inactive object also skips its whole subtree.
            if (!go.activeInHierarchy) return;
            bool selecionado = EventSystem.current && EventSystem.current.currentSelectedGameObject == go;
            string marca = selecionado ? "» " : "  ";
            foreach (var c in go.GetComponents<Component>())
            {
                // Disabled behaviours are skipped, such as the beacon's disabled Animation in the
                // levels.
                if (c is Behaviour b && !b.enabled) continue;
                // Each component matches only the first branch that applies; for a partial bar the
                // percentage is truncated, so a fill of 0.999 prints as 99%.
                if (c is Text t && t.text != "") s.Append($"  {go.name}: {t.text.Replace("\n", " ")}\n");
                else if (c is Button bt) s.Append($"{marca}[{go.name}]{(bt.interactable ? "" : " (inativo)")}\n");
                else if (c is Toggle cx) s.Append($"{marca}[{go.name}: {(cx.isOn ? "ligada" : "desligada")}]\n");
                else if (c is Image im && im.fillAmount < 1 && go.name != "fade") s.Append($"  {go.name}: {(int)(im.fillAmount * 100)}%\n");
                else if (c is Image fig && fig.sprite) s.Append($"  {go.name}: ({fig.sprite.name})\n");
            }
            // Children are printed after their parent, in hierarchy order.
            foreach (Transform f in go.transform) Descrever(f.gameObject, s);
        }

        /// <summary>
        /// Os veiculos que ainda vem, do mais proximo ao mais distante, no lado da tela em que a
        /// camera (espelhada ou nao) os mostra; a faixa de z positivo fica a direita da imagem.
        /// </summary>
        static string Faixas()
        {
            var gm = GameManager.GetInstance();
            if (!gm || !gm.jogador || !Camera.main) return null;
            // A negative x scale in the projection matrix means the image is flipped horizontally.
            bool espelhada = Camera.main.projectionMatrix[0, 0] < 0;
            float x0 = gm.jogador.transform.position.x;
            var vem = new List<(float distancia, string lado)>();
            foreach (var go in Motor.Objetos.Where(o => o.activeInHierarchy))
            {
                var slot = go.GetComponent<Slot>();
                if (!slot) continue;
                // dx is the x distance from the player to the slot's destination position.
                float dx = slot.GetPosicaoDestino().x - x0;
                bool direita = slot.transform.position.z > 0;
                // A slot on the right lane is still coming while dx > 0.5, and one on the left
                // while dx < -0.5; a right-lane slot at dx = 0.3 has already arrived and is
                // skipped.
                if (direita ? dx <= 0.5f : dx >= -0.5f) continue;
                // A mirrored camera swaps the sides, so a right-lane slot is printed as
                // "esquerda".
                string lado = direita != espelhada ? "direita" : "esquerda";
                if (slot is Item item) lado += " (item " + item.tipoDoItem + ")";
                vem.Add((System.Math.Abs(dx), lado));
            }
            // Sorted by absolute distance, only the five nearest are kept.
            return string.Join(", ", vem.OrderBy(v => v.distancia).Take(5).Select(v => v.lado));
        }
    }
}
