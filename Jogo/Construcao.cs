/*
 * Provides the building blocks the scene and prefab code uses: named objects, UI panels, texts,
 * images, buttons and toggles, plus assets identified only by a name. Objeto picks a UI or plain
 * transform from its parent, while Painel always makes a UI object. Texto, Imagem, Botao and Caixa
 * all build on Painel.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Jogo
{
    /// <summary>Pecas para montar as cenas e os prefabs: objetos com nome, textos, botoes e arte em branco.</summary>
    static class Construcao
    {
        /// <summary>Um objeto de cena; sob um painel de interface, tambem de interface.</summary>
        public static GameObject Objeto(string nome, GameObject pai = null, bool ativo = true) =>
            Criar(nome, pai, ativo, pai != null && pai.transform is RectTransform);

        /// <summary>Um objeto de interface (RectTransform).</summary>
        public static GameObject Painel(string nome, GameObject pai = null, bool ativo = true) => Criar(nome, pai, ativo, true);

        static GameObject Criar(string nome, GameObject pai, bool ativo, bool deInterface)
        {
            // Listing RectTransform among the constructor's components gives the new object a
            // RectTransform in place of a plain Transform.
            var go = new GameObject(nome, deInterface ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            // With pai null, pai?.transform is null, so the object becomes a scene root.
            go.transform.parent = pai?.transform;
            // Activation is set last; an inactive object also makes its children report
            // activeInHierarchy as false.
            go.SetActive(ativo);
            return go;
        }

        public static T Componente<T>(string nome, GameObject pai = null, bool ativo = true) where T : Component =>
            Objeto(nome, pai, ativo).AddComponent<T>();

        public static Text Texto(string nome, GameObject pai, string texto = "", bool ativo = true)
        {
            // Because Texto goes through Painel, a text is always a UI object, whatever its
            // parent.
            var t = Painel(nome, pai, ativo).AddComponent<Text>();
            t.text = texto;
            return t;
        }

        public static Image Imagem(string nome, GameObject pai, bool ativo = true, string figura = null)
        {
            var i = Painel(nome, pai, ativo).AddComponent<Image>();
            // A sprite is assigned only when a name is given; Tela prints an image's sprite name
            // only when it has one.
            if (figura != null) i.sprite = Figura(figura);
            return i;
        }

        /// <summary>Um botao com a sua chamada persistente, como no inspetor.</summary>
        public static Button Botao(string nome, GameObject pai, UnityAction acao = null, bool ativo = true)
        {
            var b = Painel(nome, pai, ativo).AddComponent<Button>();
            // With acao null, the button has no listener, and clicking it does nothing.
            if (acao != null) b.onClick.AddListener(acao);
            return b;
        }

        public static Toggle Caixa(string nome, GameObject pai) => Painel(nome, pai).AddComponent<Toggle>();

        public static AudioClip Som(string nome) => new AudioClip { name = nome };
        public static Sprite Figura(string nome) => new Sprite { name = nome };
        public static Texture2D Textura(string nome) => new Texture2D { name = nome };
        public static Material Material(string nome) => new Material { name = nome };

        public static AudioSource FonteDeSom(GameObject go, string clipe)
        {
            var a = go.AddComponent<AudioSource>();
            a.clip = Som(clipe);
            return a;
        }

        public static Renderer Malha(string nome, GameObject pai, string material)
        {
            // The material is created from the name it is given, as in Malha("aura", go, "aura").
            var r = Componente<Renderer>(nome, pai);
            r.material = Material(material);
            return r;
        }

        /// <summary>
        /// y and z default to 0, so Em(90) gives (90, 0, 0).
        /// </summary>
        public static Vector3 Em(float x, float y = 0, float z = 0) => new Vector3(x, y, z);
    }
}
